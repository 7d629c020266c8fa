/*
 * Runs the achievement dialog, in which each GameObject in items is one row tied to the entry at
 * the same position in LocalDB.achievementsStatusList. The first Show builds an AchievementItem
 * per row, and every Show after that repaints the existing rows from LocalDB through their active
 * setter. OnClick finds the pressed control by the name of the object last hit by UICamera. A
 * receive click is passed to every row, but only the row that owns the button credits gold and
 * saves. The click then calls Show again to repaint the rows and, while no reward has been
 * claimed, the tutorial hand.
 */
using UnityEngine;
using NorvaDex.Patterns;
using NorvaDex.Interfaces;
using System.Collections.Generic;

public class AchievementDlg : BaseUI
{
    /// <summary>
    /// Row states read from LocalDB: 0 is not finished, 1 is finished but not claimed (counted as
    /// new), and 2 is claimed.
    /// </summary>
    public static byte STATUS_NO_FINISHED = 0;
    public static byte STATUS_NO_RECEIVED = 1;
    public static byte STATUS_HAD_RECEIVED = 2;

  
    /// <summary>
    /// Order matters: row i is paired with achievementsStatusList[i], so the list must hold at
    /// least as many entries as there are rows.
    /// </summary>
    public List<GameObject> items;

    private List<AchievementItem> achievementItems = new List<AchievementItem>();

    
    public override void Show()
    {
        base.Show();

        int finishedCount = 0;
        // Rows are built only once; later calls reuse them, so rows added to items after the first
        // Show are never wrapped.
        if (achievementItems.Count == 0)
        {
            int index = 0;
            foreach (var item in items)
            {
                // Passes both the stored index field of entry index, which the constructor uses to
                // read the initial status, and the position index, which every later lookup uses.
                var achieveItem = new AchievementItem(item.transform, LocalDB.achievementsStatusList[index].index, index);
                achievementItems.Add(achieveItem);
                if (achieveItem.status != STATUS_NO_FINISHED)
                {
                    finishedCount++;
                }
                
                // Setting active to true is what writes the labels and the receive-button look, so
                // it must run after construction for the row to show its data.
                achieveItem.active = true;
                index++;
            }
        }
        else
        {
            foreach (var item in achievementItems)
            {
                item.active = true;
                
                if (item.status != STATUS_NO_FINISHED)
                {
                    finishedCount++;
                }
            }
        }
        

        //检测是否有新的成就
        if (!LocalDB.hasGotAchievement && hasNewAchievements())
        {
            // The hand hint is shown only until the first reward is claimed. Its fixed screen
            // position is stored under GET_ACHIEVEMENT before the notification is sent, because
            // the notification passes only that key.
            HandDlg.Positions[HandDlg.GET_ACHIEVEMENT] = new Vector3(56.13634f, 301.2696f, 0);
            Facade.Instance.SendNotification(Constant.SHOW_HAND, HandDlg.GET_ACHIEVEMENT);// 设置小手位置
        }
    }
        
    /// <summary>
    /// Returns true at the first row whose status is STATUS_NO_RECEIVED. It returns false while no
    /// rows exist, which is the case before the first Show.
    /// </summary>
    public bool hasNewAchievements()
    {
        foreach (var item in achievementItems)
        {
            if (item.isNewAchievement())
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// The handler takes no argument and reads the pressed control from UICamera.lastHit, so it
    /// relies on the last UI raycast being the one that produced the click.
    /// </summary>
    private void OnClick()
    {
        IFacade facade = Facade.Instance;

        facade.SendNotification(NotificationHelper.PLAY_SOUND, "click");
        GameObject target = UICamera.lastHit.collider.gameObject;

        
        // Going back re-shows the main dialog before this one hides.
        if (target.name.Equals("backBtn")) //返回按钮
        {
            facade.SendNotification(Constant.MAINDLG_SHOW);
            Hide();
        }
        else if (target.name.Equals("rate"))
        {
            facade.SendNotification(Constant.RATE_CLICKED, gameObject);
        }
        else if (target.name.Equals("Box"))
        {
            TaltetixFacade.Instance.ShowMoreGame(true);
        }
        else{

            // Any name not matched above ends here. Only receiveBtn claims a reward, and every
            // other control just leads to the Show refresh below.
            if (target.name.Equals("receiveBtn")) //领取按钮
            {
                // The first claim ever sets hasGotAchievement, which stops the hand hint and the
                // icon update at the end of this method from repeating.
                if (!LocalDB.hasGotAchievement)
                {
                    LocalDB.hasGotAchievement = true;
                    Facade.Instance.SendNotification(Constant.UPDATE_ICON);
                }


                // Each row compares the button's parent with its own root transform, so only the
                // row that owns the pressed button acts.
                foreach (var item in achievementItems)
                {
                    item.processReceiveClick(target.transform.parent);
                }
            }

            // Show repaints every row from LocalDB, so a claimed row switches to its received look
            // and the hand check runs again.
            Show();
        }

        // Runs after every click, including back, while no reward has been claimed yet.
        if (!LocalDB.hasGotAchievement)
        {
            Facade.Instance.SendNotification(Constant.UPDATE_ICON);
        }
        
    }

}

/// <summary>
/// Wraps one achievement row: it caches the row's child widgets, and reads its data from
/// LocalDB.achievementsStatusList by the position index given at construction.
/// </summary>
class AchievementItem
{
    /// <summary>
    /// 标题solt
    /// </summary>
    private Transform m_trans;
    /// <summary>
    /// 成就标签
    /// </summary>
    private UILabel _index;
    /// <summary>
    /// 名称UI
    /// </summary>
    private UILabel _name;
    /// <summary>
    /// 简介UI
    /// </summary>
    private UILabel _introduction;
    /// <summary>
    /// 金钱数UI
    /// </summary>
    private UILabel _coin;
    /// <summary>
    /// new标志
    /// </summary>
    private UISprite _new;
    /// <summary>
    /// 领取按钮动画
    /// </summary>
    private UISpriteAnimation _ani;

    /// <summary>
    /// 领取按钮
    /// </summary>
    private Transform _receiveBtn;
    /// <summary>
    /// 领取按钮金币
    /// </summary>
    private Transform _receiveBtnCoin;
    /// <summary>
    /// 成就状态
    /// </summary>
    private int _status;
    /// <summary>
    /// 数字索引
    /// </summary>
    private int index;

    /// <summary>
    /// Each named child must exist under the row, and receiveBtn must hold Background, Label and
    /// Coin, because Find returns null and the chained GetComponent would then throw.
    /// </summary>
    public AchievementItem(Transform item , int indexDB ,  int index)
    {
        m_trans = item;
        _introduction = item.Find("introduction").GetComponent<UILabel>();
        _name = item.Find("name").GetComponent<UILabel>();
        _index = item.Find("index").GetComponent<UILabel>();
        _new = item.Find("new").GetComponent<UISprite>();
        _receiveBtn = item.Find("receiveBtn");     
        _ani = _receiveBtn.Find("Background").GetComponent<UISpriteAnimation>();
        _coin = _receiveBtn.Find("Label").GetComponent<UILabel>();
        _receiveBtnCoin = _receiveBtn.Find("Coin");
        this.index = index;
        this._status = LocalDB.achievementsStatusList[indexDB].status;
    }

    public void Show()
    {
    }

    /// <summary>
    /// The setter repaints the whole row from LocalDB whatever value is given, then switches the
    /// row's visibility. Status 1 shows the new flag and the button at frame 0. Status 0 hides
    /// both. Status 2 shows the button at frame 1, with its coin label and coin icon hidden.
    /// </summary>
    public bool active
    {
        get { return m_trans.gameObject.active; }
        set
        {
            coin = LocalDB.achievementsStatusList[index].gold;
            introduction = LocalDB.achievementsStatusList[index].introduction;
            name = LocalDB.achievementsStatusList[index].name;
            m_trans.gameObject.active = value;
            // Shown one-based, for example a stored index of 0 displays "1".
            indexDB = LocalDB.achievementsStatusList[index].index;

            if (LocalDB.achievementsStatusList[index].status == AchievementDlg.STATUS_NO_RECEIVED)
            {
                _ani.RebuildSpriteList();
                _ani.gotoAndStop(0);
                _new.gameObject.SetActiveRecursively(true);
                _receiveBtn.gameObject.SetActiveRecursively(true);
            }
            else if (LocalDB.achievementsStatusList[index].status == AchievementDlg.STATUS_NO_FINISHED)//没完成
            {
                _new.gameObject.SetActiveRecursively(false);
                _receiveBtn.gameObject.SetActiveRecursively(false);
            }
            else//已领取
            {
                _new.gameObject.SetActiveRecursively(false);
                _ani.RebuildSpriteList();
                _ani.gotoAndStop(1);
                _receiveBtn.gameObject.active = true;
                _coin.gameObject.active = false;
                _receiveBtnCoin.gameObject.active = false;
            }
        }
    }

    #region 属性get set

    public bool isNewAchievement()
    {
        // Reads status, which looks up LocalDB rather than the cached _status.
        return status == AchievementDlg.STATUS_NO_RECEIVED ? true : false;
    }

    public int coin
    {
        get { return LocalDB.achievementsStatusList[index].gold; }
        set
        {
            // Parses the label's current text, so the coin label must already hold an integer, or
            // int.Parse throws FormatException.
            if (int.Parse(_coin.text) == value)
            {
                return;
            }
            
            _coin.text = value.ToString();
        }
    }

    public string introduction
    {
        get { return LocalDB.achievementsStatusList[index].introduction; }
        set
        {
            // Writes the label only when the text differs.
            if (_introduction.text == value)
            {
                return;
            }
            
            _introduction.text = value;
        }
    }

    public string name
    {
        get { return LocalDB.achievementsStatusList[index].name; }
        set
        {
            if (_name.text == value)
            {
                return;
            }
            _name.text = value;
        }
    }

    /// <summary>
    /// The getter reads LocalDB, while the setter changes only the cached _status field and never
    /// LocalDB.
    /// </summary>
    public int status
    {
        get { return LocalDB.achievementsStatusList[index].status; }
        set
        {
            if (_status == value)
            {
                return;
            }
            _status = value;
        }
    }
    public int indexDB
    {
        get { return LocalDB.achievementsStatusList[index].index; }
        set
        {
            // Compares against the one-based text that the label actually shows.
            if (_index.text == (value+1).ToString())
            {
                return;
            }
            _index.text = (value + 1).ToString();
        }
    }

	#endregion

    /// <summary>
    /// Ignores calls whose button parent is another row and rows not in STATUS_NO_RECEIVED.
    /// Otherwise it adds the entry's gold to LocalDB.gold, saves the new status under the entry's
    /// name, and gives the button the same received look that the active setter uses for status 2.
    /// </summary>
    public void processReceiveClick(Transform btnParent)
    {
        if (btnParent != m_trans)
        {
            return;
        }

        if (status != AchievementDlg.STATUS_NO_RECEIVED)
        {
            return;
        }
        
        _status = AchievementDlg.STATUS_HAD_RECEIVED;
        LocalDB.gold += LocalDB.achievementsStatusList[index].gold;

        LocalDB.saveAchievement(LocalDB.achievementsStatusList[index].name, _status);

        _ani.RebuildSpriteList();
        _ani.gotoAndStop(1);
        _new.gameObject.SetActiveRecursively(false);
        _coin.gameObject.active = false;
        _receiveBtnCoin.gameObject.active = false;
    }
}
