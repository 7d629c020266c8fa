/*
 * Shows a granted gold amount in a popup that grows from zero scale to a flat strip, then to its
 * original scale. Opening while inactive pauses the game, and hiding while active unpauses it.
 */
using UnityEngine;

public class FreeGoldDlg : BasePopupUI {
    private UILabel goldLabel;
    private Vector3 originScale = Vector3.zero;
    public void Show(int gold) {

        if (!gameObject.active) {
            Global.m_gamePause = true;
        }

        Transform trans = transform;
        if (goldLabel == null) {
            goldLabel = trans.Find("Gold").GetComponent<UILabel>();
            // The original scale is captured only on the first Show, before it is zeroed below.
            originScale = trans.localScale;
        }

        trans.localScale = Vector3.zero;


        goldLabel.text = gold.ToString();
        base.Show();

        Vector3 finalScale = originScale;
        finalScale.y = 0.05f;
        trans.scaleTo(0.3f, finalScale).setOnCompleteHandler(c => {
            trans.scaleTo(0.3f, originScale);
        });
    }

    public override void Hide()
    {
        if (gameObject.active)
        {
            Global.m_gamePause = false;
        }
        base.Hide();
    }

    public void OnClick() {
        string name = UICamera.lastHit.transform.name;
        if (name.Equals("Yes")) {
            Hide();
        }
    }
}
