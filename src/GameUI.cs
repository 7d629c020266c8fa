/*
 * Drives the in-game HUD. Start finds the labels, speed meter, life icons, power-up icons and
 * blood overlay under this object, stores itself in the static instance and registers a
 * GameMediator. Score and distance live only as label text and are read back with int.Parse. The
 * speed, time and life setters skip unchanged values, then update their labels or icons. Reset
 * sets the HUD up for the selected car, and Reset and StartGame both tween speed to the start
 * speed over two seconds. Clicks handle the brake and pause buttons while no popup is shown.
 */
using System.Collections.Generic;
using UnityEngine;
using NorvaDex.Patterns;
using NorvaDex.Interfaces;
using NorvaDex.Utils;

public class GameUI : MonoBehaviour
{
    public static GameUI instance = null;

    private GameObject BLOOD_EFFECT;
    private int selectCar;
    private UISpriteAnimation _combosTimesUnits;
    private UISpriteAnimation _combosTimesTens;
    private UILabel _coinNum;
    private Transform _coinNumTrans;

    public int coinNum
    {
        get { return int.Parse(_coinNum.text); }
        set { }
    }
    public int combosTimes
    {
        // Reads back the digits shown: each is the frame count minus its frame index, the tens
        // only while they are shown.
        get { return _combosTimesUnits.frames - _combosTimesUnits.currentFrame + (_combosTimesTens.gameObject.active ? _combosTimesUnits.frames - _combosTimesTens.currentFrame : 0) * 10; }
        set
        {
            if (value == combosTimes)
                return;

            // Digits are frames counted back from the units animation's frame count. With 10
            // frames, 23 puts tens on frame 8 and units on frame 7, and the getter reads 10-7 +
            // (10-8)*10 = 23. Below 10, the tens sprite is hidden.
            if (value >= 10)
            {
                _combosTimesTens.RebuildSpriteList();
                _combosTimesTens.gameObject.SetActiveRecursively(true);
                _combosTimesTens.gotoAndStop(_combosTimesUnits.frames - (value / 10));
            }
            else if (_combosTimesTens.gameObject.active)
            {
                _combosTimesTens.gameObject.SetActiveRecursively(false);
            }
            _combosTimesUnits.RebuildSpriteList();
            _combosTimesUnits.gotoAndStop(_combosTimesUnits.frames - (value % 10));
        }
    }

    private UILabel _score;
    private UILabel _distance;
    private UILabel _time;
    private UILabel _test;
    private UILabel _scoreTimes;
    private List<Transform> lifes = new List<Transform>();
    private GameObject brakeBtn;
    private UILabel maxSpeed;
    private UILabel curSpeed;
    private UISprite speedFrame;
    private float carMaxSpeed;

    private UILabel _highScoreLabel;
    public int highScore
    {
        get
        {
            // Score of the first entry in the local rank list, cast to int, or 0 when the list is
            // empty.
            List<TaltetixRankItem> rankList = LocalDB.rankList;
            if (rankList.Count == 0)
            {
                return 0;
            }
            else
            {
                return (int) rankList[0].score;
            }
        }
    }

    private UILabel _achievementSignLabel;
    private Transform _achievementSign;
    public int achievementSignMeter
    {
        get { return int.Parse(_achievementSignLabel.text); }
        set { _achievementSignLabel.text = value.ToString(); }
    }

    //achievement progress cue
    private Transform _achievementTag;
    private Transform _achievementBG;
    private Vector3 _achievementTagInitPos;
    private Vector3 _achievementHintInitPos;

    private UISlider acc;
    private Transform pointer;
    private UISlider nitrogenIconSlider;
    private Camera uiCamera;

    public GameObject pause;

    private float _speedNum;

    public float speed
    {
        get { return _speedNum; }
        set
        {
            // Skips near-equal values and any value while selectCar is negative. With carMaxSpeed
            // 200, a value of 250 is clamped to 200 for a full fill, and a value of 50 gives fill
            // 0.25. The Go tweens in Reset and StartGame drive this setter by name.
            if (Mathf.Approximately(_speedNum, value) || selectCar < 0)
                return;

            if (value > carMaxSpeed)
            {
                value = carMaxSpeed;
            }
            _speedNum = value;

            curSpeed.text = ((int) value).ToString();
            speedFrame.fillAmount = value / carMaxSpeed;

        }
    }

    private float _nitrogenPercent;

    public float nitrogenPercent
    {
        get { return _nitrogenPercent; }
        set
        {
            if (_nitrogenPercent == value)
                return;
            _nitrogenPercent = value;
        }
    }

    private int _timeNum;
    public int time
    {
        get { return _timeNum; }
        set
        {
            if (_timeNum == value)
                return;
            _timeNum = value;

            // The stored value is in milliseconds; only the label shows the formatted form.
            _time.text = TimeUtil.FormatMilliSecondsToString(_timeNum);
        }
    }

    public string timeStr {
        get { return _time.text; }
    }


    private int _lifeNum;
    public int life
    {
        get { return _lifeNum; }
        set
        {
            if (_lifeNum == value)
                return;

            // Clamped to 0..MAX_CAR_LIFE_NUM. The loop then shows the first _lifeNum icons, e.g. 2
            // with three icons turns on indexes 0 and 1 and turns off 2. The unchanged check above
            // compares the unclamped value.
            _lifeNum = value > Global.MAX_CAR_LIFE_NUM ? Global.MAX_CAR_LIFE_NUM : value < 0 ? 0 : value;

            for (int i = lifes.Count-1; i >= 0 ; i--)
            {
                if (i < _lifeNum)
                {
                    lifes[i].gameObject.active = true;
                }
                else
                {
                    lifes[i].gameObject.active = false;
                }
            }
        }
    }

    private Transform leftButton, rightButton;

    void Start()
    {
        instance = this;
        Transform gameUI = transform;

        //Blood
        BLOOD_EFFECT = gameUI.Find("BloodEffect").gameObject;

        //Score
        Transform txtTrans = gameUI.Find("Nums");
        _score = txtTrans.Find("Score").GetComponent<UILabel>();
        _distance = txtTrans.Find("Distance").GetComponent<UILabel>();
        _time = txtTrans.Find("Time").GetComponent<UILabel>();
        _scoreTimes = txtTrans.Find("ScoreTimes").GetComponent<UILabel>();

        //Brake
        brakeBtn = gameUI.Find("BtnBrake").gameObject;

        Transform speedMeter = gameUI.Find("SpeedMeter");
        curSpeed = speedMeter.Find("SpeedNum").GetComponent<UILabel>();
        maxSpeed = speedMeter.Find("MaxSpeed").GetComponent<UILabel>();
        speedFrame = speedMeter.Find("SpeedFrame").GetComponent<UISprite>();

        //Magnet
        magnet = gameUI.Find("Magnet");

        //Hiding
        hiding = gameUI.Find("Invisible");

        pause = gameUI.Find("PauseLabel").gameObject;

        //HP
        lifes.Clear();
        Transform ballsTrans = gameUI.Find("Life");
        int ballsTransChildCount = ballsTrans.childCount;
        for (int i = 0; i < ballsTransChildCount; i++)
        {
            // Children are looked up as Life1..LifeN, so list index i holds "Life"+(i+1). The life
            // setter and Reset rely on this order.
            lifes.Add(ballsTrans.Find("Life" + (i + 1)));
        }

        Facade.Instance.RegisterMediator(new GameMediator());

        uiCamera = GameObject.FindGameObjectWithTag("UICamera").GetComponent<Camera>();
    }

    void Update(){

    }

    public void ShowAchievementCue()
    {
    }

    public void HideAchievementCue()
    {
    }

    /// <summary>
    /// Drops the incoming z to 0 before converting to UI-camera world space.
    /// </summary>
    public Vector3 ScreenPointToUICamera(Vector3 screenPosition)
    {
        return uiCamera.ScreenToWorldPoint(
            new Vector3(
                screenPosition.x,
                screenPosition.y,
                0));
    }

    public UIPanel scorePanel;
    /// <summary>
    /// Places the animation 300 units above the hit point and scales it up from zero. After a 0.2 s
    /// delay it moves to 500 units above while the panel fades out. When the move finishes, it
    /// deactivates, adds CoinCap to both gold totals and shakes the coin counter. The gold is added
    /// only at that final step.
    /// </summary>
    public void PlayAddCoinAnimation(Transform scoreAniTrans, Vector3 screenPosition)
    {
        Vector3 uiPosition = uiCamera.ScreenToWorldPoint(screenPosition);

        // z is zeroed after conversion so the animation sits on the UI plane.
        uiPosition.z = 0;

        if (scorePanel == null)
        {
            scorePanel = scoreAniTrans.GetComponent<UIPanel>();
        }

        scorePanel.alpha = 1;

        scoreAniTrans.position = uiPosition + new Vector3(0, 300, 0);
        scoreAniTrans.localScale = Vector3.zero;

        GoTweenConfig localScaleTween = new GoTweenConfig();
        localScaleTween.vector3Prop("localScale", Vector3.one);
        localScaleTween.setEaseType(GoEaseType.Linear);

        localScaleTween.onComplete(c =>
        {

            GoTweenConfig moveTween = new GoTweenConfig();
            moveTween.position(uiPosition + new Vector3(0, 500, 0));
            moveTween.setEaseType(GoEaseType.Linear);
            moveTween.setDelay(0.2f);

            moveTween.onComplete(d =>
            {
                scoreAniTrans.gameObject.SetActiveRecursively(false);
                LocalDB.gold += Game.Instance.CoinCap;
                LocalDB.goldNoConsume += Game.Instance.CoinCap;

                Go.to(_coinNumTrans, 1, new GoTweenConfig().shake(new Vector3(5, 5, 5), GoShakeType.Scale));
            });

            Go.to(scoreAniTrans, Global.PLAY_ADDCOIN_ANIMATION_TIME, moveTween);
            Go.to(scorePanel, Global.PLAY_ADDCOIN_ANIMATION_TIME, new GoTweenConfig().setDelay(0.2f).floatProp("alpha",0));
        });
        Go.to(scoreAniTrans, Global.PLAY_ADDCOIN_ANIMATION_TIME, localScaleTween);

    }

    public void SetActiveRecursively(bool status)
    {
    }

    public void Reset(bool resetAll = true)
    {
        // The multiplier label and blood overlay are refreshed on every reset. Only a full reset
        // zeroes time, score and distance and shows one life icon per life of the selected car.
        _scoreTimes.text = Global.m_scoreMultiFactor + "x";
        ShowBlood(0f);

        if (resetAll)
        {
            time = 0;
            setScore(0);
            setDistance(0);

            int lifeCount = Global.CAR_LIFE[LocalDB.selectCar];
            for (int i = lifes.Count-1; i >= 0; i--)
            {
                if (i < lifeCount)
                {
                    lifes[i].gameObject.active = true;
                }
                else
                {
                    lifes[i].gameObject.active = false;
                }
            }
        }
        brakeBtn.active = true;

        // Disposing the pending brake timer stops its callback from later showing the brake button
        // or resetting speed.
        if (brakeTimerObj != null)
        {
            brakeTimerObj.Dispose();
            brakeTimerObj = null;
        }

        magnet.gameObject.SetActiveRecursively(false);
        hiding.gameObject.SetActiveRecursively(false);

        selectCar = LocalDB.selectCar;
        // carMaxSpeed is updated before speed is set, so the setter clamps and fills against the
        // new car's maximum.
        carMaxSpeed = Global.MAX_CAR_SPEED[selectCar];

        maxSpeed.text = ((int) carMaxSpeed).ToString();

        speed = 0;
        Go.to(this, 2f, new GoTweenConfig().floatProp("speed", Global.START_CAR_SPEED.z));
    }

    public void updateScoreTimes(int num) {
        _scoreTimes.text = num + "x";
    }

    public void StartGame()
    {
        selectCar = LocalDB.selectCar;
        Go.to(this, 2f, new GoTweenConfig().floatProp("speed", Global.START_CAR_SPEED.z));
    }

    public void ResumeGame()
    {
        pause.active = true;
    }

    public void ShowBlood(float alpha = 1)
    {
        if (BLOOD_EFFECT == null)
        {
            return;
        }

        // A positive alpha activates the overlay and applies that alpha to every child sprite.
        // Zero or below deactivates it.
        if (alpha > 0)
        {
            if (!BLOOD_EFFECT.active)
            {
                BLOOD_EFFECT.SetActiveRecursively(true);
            }

            var sprites = BLOOD_EFFECT.GetComponentsInChildren<UISprite>();

            foreach (var sprite in sprites)
            {
                sprite.alpha = alpha;
            }
        }
        else
        {
            if (BLOOD_EFFECT.active)
            {
                BLOOD_EFFECT.SetActiveRecursively(false);
            }
        }
    }

    public void setScore(int value)
    {
        _score.text = value.ToString();
    }

    public int getScore()
    {
        return int.Parse(_score.text);
    }

    public void setDistance(int value)
    {
        _distance.text = value.ToString();
    }

    public int getDistance()
    {
        return int.Parse(_distance.text);
    }

    private Transform magnet;
    private Transform hiding;

    void OnClick()
    {
        // Clicks are ignored while any popup is showing.
        if (BasePopupUI.hasUIShow())
            return;
        switch (UICamera.lastHit.transform.name)
        {
            case "BtnBrake":
                // Hides the brake button and starts a BRAKE_INTERVAL timer. When it fires, speed
                // is reset only if the car is still braking. The button is then shown again and
                // the timer reference is cleared.
                brakeBtn.active = false;
                Game.Instance.Brake();
                this.brakeTimerObj = IceTimer.Start(Global.BRAKE_INTERVAL, 1, null, () =>
                {
                    if (Game.Instance.curSpeedState == Game.SPEED_STATE.BRAKE)
                    {
                        Game.Instance.ResetSpeed();
                    }

                    brakeBtn.active = true;

                    if (brakeTimerObj != null)
                    {
                        brakeTimerObj = null;
                    }

                }, true);
                break;
            case "PauseLabel":
                // Pause works only in the run state. Speed lines and sound 4 are stopped before
                // the pause notification.
                if (Game.Instance.state != Game.ST_RUN)
                {
                    return;
                }
                Game.Instance.ShowSpeedLine(false);
                SoundManager.StopSound(4);
                Facade.Instance.SendNotification(NotificationHelper.SHOW_PAUSE);
                break;
            default:
                break;
        }
    }

    private TimerObj brakeTimerObj;

    public void UpdateNitrogen(float percent)
    {
        nitrogenPercent = percent;
    }

    public void changeNitrogen(float percent)
    {
        // Adds a delta to the current value, e.g. 0.5 plus 0.25 gives 0.75, with no clamping.
        UpdateNitrogen(nitrogenPercent + percent);
    }

    public void ShowManget()
    {

        // Killing tweens first stops a running HideMagnet shrink from deactivating the icon just
        // after it is shown.
        Go.killAllTweensWithTarget(magnet);

        magnet.gameObject.SetActiveRecursively(true);

        magnet.localScale = Vector3.one;

        Global.isShowMagnet = true;
    }

    public void HideMagnet()
    {
        // Shrinks over one second, then deactivates the icon. Global.isShowMagnet stays true until
        // the shrink completes.
        Go.to(magnet, 1, new GoTweenConfig().scale(0.1f).onComplete(c =>
        {
            magnet.gameObject.SetActiveRecursively(false);
            Global.isShowMagnet = false;
        }));
    }

    public void ShowHiding()
    {
        Go.killAllTweensWithTarget(hiding);
        hiding.gameObject.SetActiveRecursively(true);
        hiding.localScale = Vector3.one;

        Global.isShowHiding = true;
    }

    public void HideHiding()
    {
        // Same shrink as HideMagnet, and it also tells Game to unhide the car when done.
        Go.to(hiding, 1, new GoTweenConfig().scale(0.1f).onComplete(c =>
        {
            hiding.gameObject.SetActiveRecursively(false);
            Game.Instance.SetCarUnHiding();
            Global.isShowHiding = false;
        }));
    }
}
