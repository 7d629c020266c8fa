using UnityEngine;

/// <summary>
/// Asks the player to rate the game in the store.
/// </summary>
public class RateDlg : BasePopupUI
{
    void OnClick()
    {
        switch (UICamera.lastHit.collider.gameObject.name)
        {
            case "Rate":
                Application.OpenURL(Global.RATE_URL);
                LocalDB.rated = true;
                LocalDB.save();
                Hide();
                break;
            case "Later":
                Hide();
                break;
        }
    }
}
