/*
 * Fills the game-over popup with the race's score, distance, time and gold, and uploads the score
 * to the rank board each time the popup is shown. The Restart and Home buttons send notifications
 * through the Facade.
 */
using UnityEngine;
using NorvaDex.Patterns;
using NorvaDex.Utils;

/// <summary>
/// Results of the race that just ended; showing it uploads the score to the rank board.
/// </summary>
public class OverDlg : BasePopupUI
{
    private UILabel scoreLabel;
    private UILabel distanceLabel;
    private UILabel timeLabel;
    private UILabel goldLabel;

    public bool isShow()
    {
        return selfEnabled;
    }

    public override void Show()
    {
        base.Show();
        // Labels are looked up once, on the first Show, and scoreLabel stands for all four.
        if (scoreLabel == null)
        {
            Transform trans = transform;
            scoreLabel = trans.Find("Score").GetComponent<UILabel>();
            distanceLabel = trans.Find("Distance").GetComponent<UILabel>();
            timeLabel = trans.Find("Time").GetComponent<UILabel>();
            goldLabel = trans.Find("Gold").GetComponent<UILabel>();
        }

        // The score is truncated toward zero before it is shown and uploaded, so 123.9 becomes 123
        // in both places.
        int score = (int)Global.m_score;
        scoreLabel.text = score.ToString();
        distanceLabel.text = ((int)Global.m_distance).ToString();
        // The race time is kept in milliseconds, as GameUI shows it.
        timeLabel.text = TimeUtil.FormatMilliSecondsToString(GameUI.instance.time);
        goldLabel.text = Game.Instance.goldThisTime.ToString();

        // This runs on every Show, so showing the popup twice for one race uploads the same score
        // twice.
        TaltetixRank.Upload(Global.RANK_TAG, score, Global.DEFAULT_PLAYER_NAME);
    }

    void OnClick()
    {
        switch (UICamera.lastHit.collider.gameObject.name)
        {
            case "Restart":
                Hide();
                Facade.Instance.SendNotification(NotificationHelper.RESTART_GAME);
                break;
            // Unlike Restart, Home does not hide the popup before sending its notification.
            case "Home":
                Facade.Instance.SendNotification(NotificationHelper.GOTO_MAIN_SCENE);
                break;
        }
    }
}
