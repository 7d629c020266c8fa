/// <summary>
/// Notification names of the race scene, handled by GameMediator. The values share no number with
/// Constant or with the raw ints that the mediators list.
/// </summary>
public sealed class NotificationHelper
{
    public const int PLAY_ATTACKED = 200;
    public const int PLAY_HEAL_SOUND = 201;
    public const int PLAY_SOUND = 202;
    public const int RESUME_MUSIC = 203;
    public const int START_GAME = 204;
    public const int RESTART_GAME = 205;
    public const int TOUCH_TO_GO_IN = 206;
    public const int SHOW_PAUSE = 207;
    public const int SHOW_OVER = 208;
    public const int GAME_RESUME = 209;
    public const int GOTO_MAIN_SCENE = 210;
    public const int TOUCH_TO_GO_GAME_START = 211;
    public const int TOUCH_TO_GO_ON_TOUCH = 212;
    public const int UPDATE_SOUND_TOGGLE = 213;
    public const int PLAY_INGAME_COIN = 214;
    public const int DISPLAY14 = 215;
    public const int DISPLAY15 = 216;
    public const int ADD_AD = 217;
    // Sent, but no mediator listens to the names below.
    public const int SCREEN_SHOCK = 218;
    public const int SHOW_GAMEUI = 219;
}
