/*
 * Runs the main menu. Start initializes local data, registers the UI mediator, sets the frame
 * rate, schedules a banner ad after two seconds, subscribes the free-gold handler and shows the
 * menu. Show slides the buttons in and starts an endless pulse on the play button. Clicks are
 * routed by collider name to notifications, and most of them also hide the menu. Escape or Home
 * sends the quit notification.
 */
using UnityEngine;
using System.Collections.Generic;
using NorvaDex.Patterns;
using NorvaDex.Interfaces;

public class MainMenu : BaseUI
{
    public enum TWEEN_DIRECTION
    {
        VERTICAL,
        HORIZONTAL
    }

    private string[] btnNames = { "play", "help", "more", "rank", "title" };
    private List<Transform> btns;
    private Transform playBtn;
    // Use this for initialization
    void Start()
    {
        LocalDB.Init();

        Facade.Instance.RegisterMediator(new UIMediator());
        Application.targetFrameRate = Global.FRAME_RATE;

        IceTimer.Start(2, 1, null, () =>
        {
            TaltetixFacade.Instance.ShowAd(AD_MODE.BANNER, AD_POS.MAIN_MENU);
        }, true);


        // Removing before adding keeps a single subscription if Start runs again. Because the
        // handler is static, the removal matches it.
        TaltetixListener.GetFreeGoldSuccessEvent -= getFreeGold;
        TaltetixListener.GetFreeGoldSuccessEvent += getFreeGold;



        if (btns == null)
        {
            //按钮显示动画
            btns = new List<Transform>();
            // Each listed name is looked up once, and the list is kept for later Show calls.
            foreach(var name in btnNames){
                btns.Add(transform.Find(name));
            }
        }

        playBtn = transform.Find("play");

        if (LocalDB.soundOff)
        {
            //背景音乐
            SoundManager.pauseMusic(0);
        }

        Show();
    }

    // Update is called once per frame
    void Update()
    {
        //返回键控制
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home))
        {
            Facade.Instance.SendNotification(Constant.APPLICATION_QUIT);
        }
    }

    private static void getFreeGold(int gold) {
        Debug.Log("get free gold, " + gold);
        // Zero or negative amounts change nothing. A positive amount adds gold, then sends the
        // coin-picked and free-coin notifications, the latter with the amount.
        if (gold > 0) {
            LocalDB.gold += gold;

            Facade.Instance.SendNotification(Constant.COIN_PICKED);

            Facade.Instance.SendNotification(Constant.FREECOIN_SHOW, gold);
        }

    }

    public void ShowBanner()
    {
        TaltetixFacade.Instance.ShowAd(AD_MODE.BANNER, AD_POS.MAIN_MENU);
    }

    public void CallBack()
    {
        Facade.Instance.SendNotification(Constant.APPLICATION_QUIT);
    }

    public override void Show()
    {
        base.Show();
        showBtns();
        GoTweenConfig playBtnConfig = new GoTweenConfig();
        // -1 iterations with ping-pong loops the 1.05 scale pulse endlessly, until the option
        // click kills it.
        playBtnConfig.setIterations(-1, GoLoopType.PingPong);
        playBtnConfig.scale(1.05f);
        Go.to(playBtn, 0.5f, playBtnConfig);
    }

    void OnClick()
    {
        if (!LocalDB.soundOff)
            SoundManager.PlaySound(0);
        GameObject btn = UICamera.lastHit.collider.gameObject;
        switch (btn.name)
        {
            case "play":
                Facade.Instance.SendNotification(Constant.SELECTCAR_SHOW);
                Hide();
                break;
            case "help":
                Facade.Instance.SendNotification(Constant.HELPDLG_SHOW);
                Hide();
                break;
            case "more":
                TaltetixFacade.Instance.ShowMoreGame(true);
                break;
            case "rank":
                Facade.Instance.SendNotification(Constant.RANK_CLICKED);
                Hide();
                break;
            case "freeCoin":
                TaltetixFacade.Instance.ShowFreeCoin();
                break;
            case "option":
                // Stops the play-button pulse before opening the option dialog. The menu itself is
                // not hidden here.
                Go.killAllTweensWithTarget(playBtn);
                Facade.Instance.SendNotification(Constant.SHOW_OPTION_DLG, gameObject);
                break;
            case "achievement":
                // The first achievement click also sets the stored flag and sends the
                // new-achievement notification.
                if (!LocalDB.hasClickedAchievementDlg)
                {
                    LocalDB.hasClickedAchievementDlg = true;
                    Facade.Instance.SendNotification(Constant.HAS_NEW_ACHI);
                }
                Facade.Instance.SendNotification(Constant.SHOW_ACHIEVEMENT, gameObject);
                Hide();
                break;
        }
    }

    private void showBtns(TWEEN_DIRECTION model, Transform trans)
    {
        // The current local position is the target. The start is pushed off to x=1500 or y=-1500,
        // e.g. play at (0,50,0) starts at (1500,50,0) and eases back in 0.5 s.
        Vector3 endPos = trans.localPosition;
        Vector3 startPos = endPos;
        if (model == TWEEN_DIRECTION.HORIZONTAL)
        {
            startPos.x = 1500;
            trans.localPosition = startPos;
        }
        else
        {
            startPos.y = -1500;
            trans.localPosition = startPos;
        }
        Go.to(trans, 0.5f, new GoTweenConfig().localPosition(endPos).setEaseType(GoEaseType.CubicIn));

        
    }
    private void showBtns()
    {
        // Picks a direction by button name: play and title slide horizontally, the other named
        // buttons vertically.
        foreach(var btn in btns){
            if(btn.name == "play"){
                showBtns(TWEEN_DIRECTION.HORIZONTAL,btn);
            }else if(btn.name == "help"){
                showBtns(TWEEN_DIRECTION.VERTICAL,btn);
            }else if(btn.name == "more"){
                showBtns(TWEEN_DIRECTION.VERTICAL,btn);
            }else if(btn.name == "rank"){
                showBtns(TWEEN_DIRECTION.VERTICAL,btn);
            }else if(btn.name == "option"){
                showBtns(TWEEN_DIRECTION.VERTICAL,btn);
            }else if(btn.name == "achievement"){
            }else if(btn.name == "title"){
                showBtns(TWEEN_DIRECTION.HORIZONTAL,btn);
            }
        }
    }
}
