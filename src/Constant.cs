/// <summary>
/// Notification names of the menu scene, handled by UIMediator. The values share no number with
/// NotificationHelper or with the raw ints that the mediators list.
/// </summary>
public sealed class Constant
{
    public const int SHOW_BACKGROUND_MUSIC = 100;
    public const int HIDE_BACKGROUND_MUSIC = 101;
    public const int MAINDLG_SHOW = 102;
    public const int MAINDLG_HIDE = 103;
    public const int HELPDLG_SHOW = 104;
    public const int HELPDLG_HIDE = 105;
    public const int SELECTCAR_SHOW = 106;
    public const int SELECTCAR_HIDE = 107;
    public const int NOT_ENOUGH_GOLD = 108;
    public const int GAME_START = 109;
    public const int SOUND_BUTTON_CLICKED = 110;
    public const int PLAY_WITH_SELECTED_CAR = 111;
    public const int APPLICATION_QUIT = 112;
    public const int RANK_CLICKED = 113;
    public const int RATE_CLICKED = 114;
    public const int CAR_NOT_PURCHASED = 115;
    public const int COIN_PICKED = 116;
    public const int FREECOIN_SHOW = 117;
    public const int SHOW_ACHIEVEMENT = 118;
    // Sent, but no mediator listens to the names below.
    public const int SHOW_OPTION_DLG = 119;
    public const int HAS_NEW_ACHI = 120;
    public const int SHOW_HAND = 121;
    public const int UPDATE_ICON = 122;
}
