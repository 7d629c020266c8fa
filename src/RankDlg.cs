/*
 * Shows the global rank board. Each Show hides all rows, requests the top Global.MAX_RANK_SIZE
 * entries, and fills one row per returned entry in the success callback, which also stores the
 * result in LocalDB.rankList. On failure the rows stay hidden and the error is logged.
 */
using UnityEngine;
using System.Collections.Generic;
using NorvaDex.Patterns;

/// <summary>
/// Global rank board: one row a score, best first. Rows stay hidden until the board arrives.
/// </summary>
public class RankDlg : BaseUI
{
    private List<Transform> rows;

    public override void Show()
    {
        base.Show();
        // Rows Row0 to Row(MAX_RANK_SIZE - 1) are found once; a missing child leaves a null entry
        // in the list.
        if (rows == null)
        {
            rows = new List<Transform>();
            for (int i = 0; i < Global.MAX_RANK_SIZE; i++)
            {
                rows.Add(transform.Find("Row" + i));
            }
        }

        // Every row is hidden first, so rows from an earlier, longer board do not remain when
        // fewer entries come back.
        foreach (Transform row in rows)
        {
            row.gameObject.SetActiveRecursively(false);
        }

        // Requests the range from 0 to MAX_RANK_SIZE - 1; the rows are filled only when the
        // callback fires.
        TaltetixRank.GetRank(Global.RANK_TAG, 0, Global.MAX_RANK_SIZE - 1, -1, (List<TaltetixRankItem> rankList) =>
        {
            LocalDB.rankList = rankList;
            for (int i = 0; i < rankList.Count; i++)
            {
                // Row i gets entry i, shown as rank i + 1, so entry 0 displays rank 1.
                Transform row = rows[i];
                row.gameObject.SetActiveRecursively(true);
                row.Find("Rank").GetComponent<UILabel>().text = (i + 1).ToString();
                row.Find("Name").GetComponent<UILabel>().text = rankList[i].data;
                // The score is truncated to an int for display.
                row.Find("Score").GetComponent<UILabel>().text = ((int)rankList[i].score).ToString();
            }
        }, (string error) =>
        {
            Debug.LogError("Can't read the rank: " + error);
        });
    }

    void OnClick()
    {
        if (UICamera.lastHit.collider.gameObject.name.Equals("backBtn"))
        {
            // The main dialog is shown before this one hides.
            Facade.Instance.SendNotification(Constant.MAINDLG_SHOW);
            Hide();
        }
    }
}
