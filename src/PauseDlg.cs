using UnityEngine;
using NorvaDex.Patterns;

/// <summary>
/// Pause menu of the race; while it shows, the game stands still and the pause button is hidden.
/// </summary>
public class PauseDlg : BasePopupUI
{
    public override void Show()
    {
        base.Show();
        Game.Instance.Pause();
        GameUI.instance.pause.active = false;
    }

    /// <summary>
    /// Brings the pause button back, also when the race restarts instead of resuming.
    /// </summary>
    public override void Hide()
    {
        base.Hide();
        GameUI.instance.pause.active = true;
    }

    void OnClick()
    {
        switch (UICamera.lastHit.collider.gameObject.name)
        {
            case "Resume":
                Hide();
                Facade.Instance.SendNotification(NotificationHelper.GAME_RESUME);
                break;
            case "Restart":
                Hide();
                Facade.Instance.SendNotification(NotificationHelper.RESTART_GAME);
                break;
            case "Home":
                Facade.Instance.SendNotification(NotificationHelper.GOTO_MAIN_SCENE);
                break;
        }
    }
}
