/*
 * Mediator that owns the menu dialogs: it finds them by path when registered, then shows or hides
 * them in answer to integer notifications. OnRegister looks up main-screen dialogs under
 * /UIRoot/Camera/Anchor/MainUI and popups under /Popup/Camera/Anchor/PopupUI, calls RemoveSelf on
 * every one found except MainDlg, and switches off the car container that SelectCar later turns
 * back on. HandleNotification maps each id to one dialog call; choosing to play hides the car
 * screen, unregisters this mediator and loads the Game scene.
 */
using UnityEngine;
using NorvaDex.Interfaces;
using NorvaDex.Patterns;
using System.Collections.Generic;

public class UIMediator : Mediator {
    /// <summary>
    /// Hides the inherited NAME with this class's own string.
    /// </summary>
    public new const string NAME = "UIMediator";
    private IceSoundManager soundManager;

    private Loading loading;
    private RankDlg rank; //全球排名
    private SelectCar selectCar;
    private HelpDlg help;
    private MainMenu main;
    private NotEnoughGoldDlg notEnoughGoldDlg; //金币不足
    private MessageDlg motoNotPurchasedDlg; //车子未购买
    private MessageDlg hadReinforcedDlg;
    private QuitDlg quitDlg;
    private RateDlg rateDlg;
    private HandDlg handDlg;
    private FreeGoldDlg freeGold;
    private AchievementDlg achievementDlg;

    public override void OnRegister(){
		// Each lookup result is used at once, so any missing object or component throws a
		// NullReferenceException here.
		Transform root = GameObject.Find("/UIRoot/Camera/Anchor").transform; //common ui
		Transform uiMainTf = root.Find("MainUI"); //id, 以MainUI为根找其他UI
		main = uiMainTf.Find("MainDlg").GetComponent<MainMenu>();
		help = uiMainTf.Find("HelpDlg").GetComponent<HelpDlg>();
		rank = uiMainTf.Find("RankDlg").GetComponent<RankDlg>();
		selectCar = uiMainTf.Find("SelectCar").GetComponent<SelectCar>();
		achievementDlg = uiMainTf.Find("AchievementDlg").GetComponent<AchievementDlg>();
		
		//popup
		root = GameObject.Find("/Popup/Camera/Anchor").transform;
		uiMainTf = root.Find("PopupUI");
		loading = uiMainTf.Find("Loading").GetComponent<Loading>();
		quitDlg = uiMainTf.Find("QuitDlg").GetComponent<QuitDlg>();
		notEnoughGoldDlg = uiMainTf.Find("NotEnoughGoldDlg").GetComponent<NotEnoughGoldDlg>();
		motoNotPurchasedDlg = uiMainTf.Find("CarNotBuyDlg").GetComponent<MessageDlg>();
		rateDlg = uiMainTf.Find("RateDlg").GetComponent<RateDlg>();
        freeGold = uiMainTf.Find("FreeGoldDlg").GetComponent<FreeGoldDlg>();
		
		help.RemoveSelf();
		rank.RemoveSelf();
		selectCar.RemoveSelf();
		achievementDlg.RemoveSelf();
		motoNotPurchasedDlg.RemoveSelf();
		quitDlg.RemoveSelf();
		notEnoughGoldDlg.RemoveSelf();
		rateDlg.RemoveSelf();
		loading.RemoveSelf();
		freeGold.RemoveSelf();
		
		
		//selected car target container
		Transform rotateCtrl = GameObject.Find("/ShowMotos").transform.Find("ShowMotosContainer");
		// Starts switched off; SelectCar turns it on in its first OnEnable and in Show.
		rotateCtrl.gameObject.SetActiveRecursively(false); //只显示一个，其余freez(ShowMotos.Start)
	}
	
	public override IList<int> ListNotificationInterests (){
		// A new list is built on each call, mixing named constants with raw numeric ids; ids with
		// no matching case in HandleNotification fall through its switch and do nothing.
		List<int> list = new List<int>();
		
		list.Add(Constant.SHOW_BACKGROUND_MUSIC);
		list.Add(Constant.HIDE_BACKGROUND_MUSIC);
		list.Add(Constant.MAINDLG_SHOW);
		list.Add(Constant.MAINDLG_HIDE);
		list.Add(Constant.HELPDLG_SHOW);
		list.Add(Constant.HELPDLG_HIDE);
		
		list.Add(Constant.SELECTCAR_SHOW);
		list.Add(Constant.SELECTCAR_HIDE);
		list.Add(Constant.NOT_ENOUGH_GOLD);
		list.Add(Constant.GAME_START);
		list.Add(Constant.SOUND_BUTTON_CLICKED);
		list.Add(Constant.PLAY_WITH_SELECTED_CAR);
		list.Add(Constant.APPLICATION_QUIT);
		list.Add(Constant.RANK_CLICKED);
		list.Add(Constant.RATE_CLICKED);
		list.Add(10);
		list.Add(11);
		list.Add(23);
		list.Add(22);
		list.Add(24);
		list.Add(Constant.CAR_NOT_PURCHASED);
		list.Add(12);
		list.Add(13);
		list.Add(35);
		list.Add(36);
		list.Add(Constant.COIN_PICKED);
		list.Add(Constant.FREECOIN_SHOW);
		list.Add(Constant.SHOW_ACHIEVEMENT);
		return list;
	}
	
	public override void HandleNotification(INotification notification){
		object body = notification.Body;
		int noteName = notification.Name;
		switch (noteName) {
		case Constant.SHOW_BACKGROUND_MUSIC:
			// Both music cases do nothing while soundManager is null; they differ only in the
			// third argument passed to Play.
			if (null != soundManager) {
				soundManager.Play("Sound", 0, false, LocalDB.soundVolume, 1, AudioRolloffMode.Linear);
			}
			break;
		case Constant.HIDE_BACKGROUND_MUSIC:
			if (null != soundManager) {
				soundManager.Play("Sound", 0, true, LocalDB.soundVolume, 1, AudioRolloffMode.Linear);
			}
			break;
		case Constant.MAINDLG_SHOW:
			main.Show();
			break;
		case Constant.MAINDLG_HIDE:
			main.Hide();
			break;
		case Constant.HELPDLG_SHOW:
			help.Show();
			break;
		case Constant.HELPDLG_HIDE:
			help.Hide();
			break;
		case Constant.SELECTCAR_SHOW:
			selectCar.Show();
			break;
		case Constant.SELECTCAR_HIDE:
			selectCar.Hide();
			break;
		case Constant.SOUND_BUTTON_CLICKED:
			// openning read from LocalDB
			break;
			
		case Constant.PLAY_WITH_SELECTED_CAR:
			// The car screen is hidden first, then this mediator unregisters by MediatorName
			// before the Game scene load starts.
			selectCar.Hide();
			Facade.Instance.RemoveMediator(MediatorName);
			loading.Load("Game");
			break;
		case Constant.RANK_CLICKED:
			rank.Show();
			break;
		case Constant.NOT_ENOUGH_GOLD:
			// SelectCar stores ShortGold before it sends this notification.
			notEnoughGoldDlg.Show();
			break;
		case Constant.CAR_NOT_PURCHASED:
			motoNotPurchasedDlg.Show();
			break;
			
		case Constant.APPLICATION_QUIT:
			TaltetixFacade.Instance.OnQuit();
			break;
		case Constant.RATE_CLICKED:
			rateDlg.Show();
			break;
		case Constant.COIN_PICKED:
			// Refreshes the car screen's gold label from LocalDB; SelectCar must have been enabled
			// once, since the label is found then.
			selectCar.updateGoldLabel();
			break;
            
        case Constant.FREECOIN_SHOW:
            // The body must be a boxed int; a null body or any other type throws when unboxed.
            freeGold.Show((int)body);
            break;
		case Constant.SHOW_ACHIEVEMENT:
			achievementDlg.Show();
			break;
		}
	}
}
