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
        // Back also sends the main menu notification before closing.
        if (btn.name.Equals("backBtn"))
        {
            Facade.Instance.SendNotification(Const.HIDE_MAIN_MENU);
            Hide();
        }
        if (btn.name.Equals("rate"))
        {
            Facade.Instance.SendNotification(Const.RATE_ME, gameObject);
        }

        if (btn.name.Equals("Box")) {
            TaltetixFacade.Instance.ShowMoreGame(true);
        }
    }
}
