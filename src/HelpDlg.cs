/*
 * Handles help-screen clicks. The back button asks the main dialog to show and hides this screen,
 * "rate" sends the rate notification with this object, and "Box" opens the more-games view.
 */
using UnityEngine;
using NorvaDex.Patterns;
using NorvaDex.Interfaces;

public class HelpDlg : BaseUI
{
    void OnClick()
    {
        if (!LocalDB.soundOff)
            SoundManager.PlaySound(0);
        GameObject btn = UICamera.lastHit.collider.gameObject;
        if (btn.name.Equals("backBtn"))
        {
            Facade.Instance.SendNotification(Constant.MAINDLG_SHOW);
            Hide();
        }
        if (btn.name.Equals("rate"))
        {
            Facade.Instance.SendNotification(Constant.RATE_CLICKED, gameObject);
        }

        if (btn.name.Equals("Box")) {
            TaltetixFacade.Instance.ShowMoreGame(true);
        }
    }
}
