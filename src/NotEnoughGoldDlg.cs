using UnityEngine;

/// <summary>
/// Shows the price of the boat that the player could not afford.
/// </summary>
public class NotEnoughGoldDlg : BasePopupUI
{
    private UILabel cost;

    public override void Show()
    {
        base.Show();
        if (cost == null)
        {
            cost = transform.Find("Cost").GetComponent<UILabel>();
        }

        SelectCar selectCar = FindObjectOfType(typeof(SelectCar)) as SelectCar;
        cost.text = selectCar.ShortGold.ToString();
    }

    void OnClick()
    {
        if (UICamera.lastHit.collider.gameObject.name.Equals("OK"))
        {
            Hide();
        }
    }
}
