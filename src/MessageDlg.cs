using UnityEngine;

/// <summary>
/// Popup with a fixed message and one OK button.
/// </summary>
public class MessageDlg : BasePopupUI
{
    void OnClick()
    {
        if (UICamera.lastHit.collider.gameObject.name.Equals("OK"))
        {
            Hide();
        }
    }
}
