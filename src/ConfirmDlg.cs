/*
 * Runs a confirm/cancel popup over a parent dialog. Show turns off the parent's box colliders,
 * moves the top and bottom bound lines to their midpoint and flattens the middle background, then
 * tweens them back out and fades the panel in. The first Show records the lines' world positions
 * and the background's scale, and every later Show animates back to those values. RemoveSelf turns
 * the parent's colliders back on and drops the parent reference.
 */
using UnityEngine;
using System.Collections.Generic;
using NorvaDex.Utils;

public class ConfirmDlg : BasePopupUI
{
    /// <summary>
    /// Keyed by the three int constants below. Entries are added once and never replaced, so they
    /// keep the layout as first seen, not a mid-animation state.
    /// </summary>
    private Dictionary<int, Vector3> initPosMap = new Dictionary<int, Vector3>();
    private static readonly int DOWN_LINE = 0;
    private static readonly int UP_LINE = 1;
    private static readonly int BLACK_BACKGROUND = 2;

    private GameObject parent;
    private UIPanel dragPanel;
    private Transform downLine, upLine,backgroundMid;

    public virtual void Show(GameObject parent)
    {
        base.Show();
        this.parent = parent;
        SetParentBtnEnabled(false);

        if (dragPanel == null)
        {
            dragPanel = transform.Find("Panel").GetComponent<UIPanel>();
        }
        if (downLine == null)
        {
            downLine = transform.Find("Bounds/Down");
        }
        if (upLine == null)
        {
            upLine = transform.Find("Bounds/Up");
        }
        if (backgroundMid == null) {
            backgroundMid = transform.Find("Bounds/backgroundMid");
        }

        if (!initPosMap.ContainsKey(DOWN_LINE))
        {
            initPosMap.Add(DOWN_LINE, downLine.position);
        }
        if (!initPosMap.ContainsKey(UP_LINE))
        {
            initPosMap.Add(UP_LINE, upLine.position);
        }
        if (!initPosMap.ContainsKey(BLACK_BACKGROUND))
        {
            initPosMap.Add(BLACK_BACKGROUND, backgroundMid.localScale);
        }


        // Midpoint of the recorded positions, e.g. down (0,-100,0) and up (0,100,0) give (0,0,0),
        // where both lines start before spreading apart.
        Vector3 middlePos = (initPosMap[DOWN_LINE] + initPosMap[UP_LINE]) / 2;

        upLine.position = middlePos;
        downLine.position = middlePos;
        dragPanel.alpha = 0;
        backgroundMid.localScale = new Vector3(initPosMap[BLACK_BACKGROUND].x,0,initPosMap[BLACK_BACKGROUND].z);

        Go.to(upLine, Global.POPUP_DIALOG_ANIMATION_TIME, new GoTweenConfig().position(initPosMap[UP_LINE]));
        Go.to(downLine, Global.POPUP_DIALOG_ANIMATION_TIME, new GoTweenConfig().position(initPosMap[DOWN_LINE]));
        // The panel's alpha fade starts only when this background tween completes, so the contents
        // appear after the frame has opened.
        Go.to(backgroundMid, Global.POPUP_DIALOG_ANIMATION_TIME, new GoTweenConfig().vector3YProp("localScale",initPosMap[BLACK_BACKGROUND].y).onComplete(c =>
        {
            Go.to(dragPanel, Global.POPUP_DIALOG_ANIMATION_TIME, new GoTweenConfig().floatProp("alpha",1));
        }));
    }

    public override void Hide()
    {
        if(parent != null && parent.name.Equals("DlgOver")){
            OverDlg dlg = parent.GetComponent<OverDlg>();
            dlg.Show();
        }
        base.Hide();
    }

    public virtual void OnBtnClick()
    {
        if (!LocalDB.soundOff)
            SoundManager.PlaySound(0);
        // Dispatch by the name of the collider last hit; any other name only plays the click
        // sound.
        switch (UICamera.lastHit.collider.gameObject.name)
        {
            case "confirmBtn":
                OnConfirm();
                break;
            case "cancelBtn":
                OnCancel();
                break;
        }
    }

    void SetParentBtnEnabled(bool value)
    {
        if (parent == null)return;
        BoxCollider[] btns = parent.GetComponentsInChildren<BoxCollider>();
        if(btns == null)return;

        foreach(BoxCollider btn in btns){
            btn.enabled = value;
        }
    }

    public override void RemoveSelf()
    {
        base.RemoveSelf();
        // Runs after base removal so the parent's buttons become clickable again. The parent is
        // cleared afterwards because SetParentBtnEnabled returns early on null.
        SetParentBtnEnabled(true);
        parent = null;
    }

    protected virtual void OnConfirm()
    {
        if (parent != null && parent.name.Equals("DlgOver"))
        {
            OverDlg dlg = parent.GetComponent<OverDlg>();
            dlg.Show();
            Hide();
        }
    }

    protected virtual void OnCancel() 
    {
        Hide();
    }
}
