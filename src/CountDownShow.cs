/*
 * Slides a hint in from the right, then waits for a mouse press. While the game is in the demo
 * state, not paused and not yet started, the first click hides the popup and sends the start-game
 * notification. The hint's original position is kept in static fields on the first Show, so all
 * instances share it. Hiding sends the show-game-UI notification and clears the started flag.
 */
using UnityEngine;
using System.Collections.Generic;
using NorvaDex.Interfaces;
using NorvaDex.Patterns;

public class CountDownShow : BasePopupUI
{
    private static bool isSavedOriginalPos = false;
    private static Vector3 hintOriginalPos;
    private Transform hint;
    public List<GameObject> nums;

    private bool startCountDown = false;


	public override void Show () {
        base.Show();
        // Update stays off until the slide-in tween completes, so a click during the tween can't
        // start the game.
        enabled = false;

        Transform trans = transform;
        hint = trans.Find("Hint");
        if (!isSavedOriginalPos)
        {
            isSavedOriginalPos = true;
            hintOriginalPos = hint.position;
        }
        hint.position = new Vector3(1500,hintOriginalPos.y,0);
        Go.to(hint, 0.4f, new GoTweenConfig().position(hintOriginalPos).setEaseType(GoEaseType.BackOut).onComplete(c =>
            {
                enabled = true;
                Vector3 pos = hint.transform.position;
                // Once the hint has landed, it is moved one unit lower on z.
                pos.z--;
                hint.transform.position = pos;
            }));

        foreach (var num in nums)
        {
            num.SetActiveRecursively(false);
        }

	}

    public override void Hide()
    {
        base.Hide();
        Facade.Instance.SendNotification(NotificationHelper.SHOW_GAMEUI);
        startCountDown = false;
    }

	// Update is called once per frame
	void Update () {
        //恢复被ParentBtn禁止的
        if (!parentEnabled)
        {
            parentEnabled = true;
        }

	    if (!Global.m_gamePause && !startCountDown)
	    {
            if (Input.GetMouseButtonDown(0))
            {
                if (Game.Instance.state == Game.ST_DEMO)
                {
                    StartCountDown();
                }
            }
        }
	}

    void StartCountDown()
    {
        startCountDown = true;
        Hide();

        Facade.Instance.SendNotification(NotificationHelper.START_GAME, "start");
    }

    void ShowNum(int idx)
    {

    }
}
