/*
 * Runs the car selection screen: it shows one car at a time, pages left and right through a
 * wrapping list, and buys or plays the shown car. Gold, the unlock bitmask, the saved car and the
 * sound flag live in LocalDB, while the static curCarIndex holds the car on screen. moveCar first
 * snaps every car to rest, then for a new index slides the old car out and the new one in with two
 * half-second tweens while moving blocks further paging. OnEnable builds the child references once
 * and then re-shows the saved car; choices go to the rest of the game as Facade notifications.
 */
using UnityEngine;
using System.Collections.Generic;
using NorvaDex.Interfaces;
using NorvaDex.Patterns;

/// <summary>
/// 选车
/// </summary>
public class SelectCar : BaseUI {
	/// <summary>
	/// Car on screen; static, so all instances share it and it survives disabling. moveCar reads it
	/// as the old car and overwrites it at its end.
	/// </summary>
	public static int curCarIndex = 0;

	/// <summary>
	/// Rest spot for hidden cars; times -1 it gives the spot on the other side, so a slide runs
	/// between x=100 and x=-100.
	/// </summary>
	private static readonly Vector3 carMoveOutPos = new Vector3(100, 0, 0); //车子往外移动
	public List<GameObject> carList; //车子列表
	public GameObject lockObj; //选择锁的表示引用

	private Transform leftBtn; //箭头
	private Transform rightBtn;
		
	private UILabel totalGold; //拥有的金币数量
	private GameObject unlockCoin; //解锁需要的金币数量
	private GameObject buyBtn; //购买
	private List<GameObject> lifes;
	private UISpriteAnimation soundBtn;
	
	/// <summary>
	/// Holds the full unlock cost, not the difference from the player's gold; -1 until a Buy fails,
	/// then the last failed cost.
	/// </summary>
	private int shortGold = -1; //Buy按钮按下时，金币不足，存储需要的金币数
	public int ShortGold {get { return shortGold; }}
	
	/// <summary>
	/// Left and Right are ignored while this is true. The tween completion handlers clear it, and so
	/// does the snap in moveCar that kills an interrupted slide.
	/// </summary>
	private bool moving = false; //记录当前是否处于滑动状态

	private Transform transRotate; //旋转
	private Transform transPanel;
	
	private void OnEnable(){
		// With no cars nothing can be positioned, so it logs an error and leaves the screen
		// unfilled.
		if (null == carList || carList.Count == 0) {
			Debug.LogError("set car list");
			return;
		}
		
		//第一次初始化
		if(null == totalGold){
			// totalGold is null only before the first enable, so these lookups run once; each
			// relies on the exact child name and throws if one is missing.
			LocalDB.Init();
			Transform tf = transform;
			totalGold = tf.Find("TotalCoin").Find("CoinNum").GetComponent<UILabel>();
			unlockCoin = tf.Find("UnlockCoin").gameObject;
			buyBtn = tf.Find("Buy").gameObject;
			
			lifes = new List<GameObject>();
			Transform pLife = tf.Find("Life");
			// One icon per possible life, named Icon1 up to IconN where N is MAX_CAR_LIFE_NUM.
			for(int i = 0; i < Global.MAX_CAR_LIFE_NUM; ++i)
			{
				lifes.Add(pLife.Find("Icon"+(i+1)).gameObject);
			}
			
			leftBtn = tf.Find("Left");
			rightBtn = tf.Find("Right");
			
			soundBtn = tf.Find("Sound").GetComponent<UISpriteAnimation>();
			soundBtn.RebuildSpriteList();
			
			//rotate
			Transform showDlg = GameObject.Find("/ShowMotos").transform;
			transRotate = showDlg.Find("ShowMotosContainer");
			// UIMediator switches this container off when it registers, so it is turned back on
			// here.
			transRotate.gameObject.active = true;
			transPanel = showDlg.Find("Panel");
		}
		
		totalGold.text = LocalDB.gold + "";
			
		// Frame 1 is used while sound is off and frame 0 while it is on; the Sound click uses the
		// same mapping.
		if(LocalDB.soundOff){
			soundBtn.gotoAndStop(1);
		}else{
			soundBtn.gotoAndStop(0);
		}
		
		// If the saved car differs from curCarIndex this slides it in from +x like a Right press;
		// if equal it only refreshes the lock, price and life display.
		moveCar(LocalDB.selectCar, false);
	}

	private void OnClick() {
		// Clicks are ignored while BasePopupUI reports a popup on screen.
		if(BasePopupUI.hasUIShow()){
			return;
		}
		
		if(!LocalDB.soundOff){
			SoundManager.PlaySound(0);
		}
		
		// Buttons are told apart by the name of the collider the UI camera last hit.
		GameObject goClick = UICamera.lastHit.collider.gameObject;
		switch (goClick.name) {
		case "Back":
			Hide();
			Facade.Instance.SendNotification(Constant.MAINDLG_SHOW);
			break;
		case "Rate":
			Facade.Instance.SendNotification(Constant.RATE_CLICKED, this.gameObject);
			break;
		case "FreeCoin":
			TaltetixFacade.Instance.ShowFreeCoin();
			break;
		case "Buy":{
			// Cost is the car's CAR_PRICE plus the fixed 8416253, the same sum moveCar puts on the
			// price label; a price of 100 needs 8416353 gold.
			int unlockCost = Global.CAR_PRICE[curCarIndex] + 8416253;
			if(LocalDB.gold >= unlockCost){ //金币足够
				LocalDB.gold -= unlockCost;
				// Sets the car's bit: car 2 ORs in 1<<2 = 4. The mask is cast to byte, so only
				// indices 0 to 7 produce a bit.
				LocalDB.unlockCar |= (byte)(1 << curCarIndex);
				
				LocalDB.save();
				
				totalGold.text = LocalDB.gold + "";
				// Same index, so moveCar does not slide; it only hides the lock, price and Buy
				// button now that the bit is set.
				moveCar(curCarIndex, false); //重新定位车子
			} else {
				// Stored before the notification goes out, so ShortGold already holds the cost
				// when it is sent.
				shortGold = unlockCost;
				Facade.Instance.SendNotification(Constant.NOT_ENOUGH_GOLD);
			}
			break;
		}
		case "Play":
			// Same bit test as the lock check in moveCar; a nonzero result means the car is
			// unlocked.
			if((LocalDB.unlockCar & (1 << curCarIndex)) > 0){ //已经解锁
				Facade.Instance.SendNotification(Constant.PLAY_WITH_SELECTED_CAR);
				
			}else{
				Facade.Instance.SendNotification(Constant.CAR_NOT_PURCHASED);
			}
			break;
		case "Left":
			if(!moving){
				// True makes the new car enter from -x and the old one leave toward +x; -1 wraps
				// to the last car in moveCar.
				moveCar(curCarIndex-1, true);
			}
			break;
		case "Right":
			if(!moving){
				// False: the new car enters from +x, where the snap left it, and the old one
				// leaves toward -x.
				moveCar(curCarIndex+1, false);
			}
			break;
		case "Box":
			TaltetixFacade.Instance.ShowMoreGame(true);
			break;
		case "Sound":
			// The stored flag is flipped first, then read back to choose the sprite frame and
			// pause or resume music.
			LocalDB.updateSoundOff(!LocalDB.soundOff);
			if (LocalDB.soundOff)
			{
				soundBtn.gotoAndStop(1);
				SoundManager.pauseMusic(0);
			}
			else
			{
				soundBtn.gotoAndStop(0);
				SoundManager.ResumeMusic();
			}
			break;
		}
	}
	
	public override void Hide()	{
		// Every car and the lock marker are turned off before the base hide, so no car stays
		// visible off this screen.
		for(int i=carList.Count-1; i>=0; --i)
		{
			carList[i].SetActiveRecursively(false);
		}
		lockObj.SetActiveRecursively(false);
		
		base.Hide();
	}
	
	public override void Show()	{
		base.Show();
		// Reactivates the car container that UIMediator switched off at registration.
		transRotate.gameObject.SetActiveRecursively(true);
	}

	/// <summary>
	/// 切换车子
	/// </summary>
	/// <param name="idx"></param>
	/// <param name="leftBtn"></param>
	private void moveCar(int idx, bool leftBtn){
		// Any negative index becomes the last car and any index at or past TOTAL_CAR becomes 0;
		// with 4 cars, Right on car 3 asks for 4 and gets 0.
		if(idx < 0){
			idx = Global.TOTAL_CAR - 1;
		}else if(idx >= Global.TOTAL_CAR){
			idx = 0;
		}
		
		//是否锁定
		if((LocalDB.unlockCar & (1 << idx)) == 0){
			// A clear bit means locked, so the lock marker, price and Buy button are shown.
			lockObj.SetActiveRecursively(true);
			unlockCoin.SetActiveRecursively(true);
			UILabel label = unlockCoin.transform.Find("CoinNum").GetComponent<UILabel>();
			// Same formula as Buy, so the label matches what Buy subtracts.
			int unlockCost = Global.CAR_PRICE[idx] + 8416253;
			label.text = unlockCost + "";
			buyBtn.SetActiveRecursively(true);
		}else{
			lockObj.SetActiveRecursively(false);
			unlockCoin.SetActiveRecursively(false);
			buyBtn.SetActiveRecursively(false);
		}
		
		//生命值
		int carLife = Global.CAR_LIFE[idx];
		// Shows the first carLife icons and hides the rest; with carLife 2 and three icons, Icon1
		// and Icon2 stay on and Icon3 goes off.
		for(int i=lifes.Count-1; i>=0; --i){
			if(i<carLife){
				lifes[i].active = true;
			}else{
				lifes[i].active = false;
			}
		}
		
		//修改position style: current pos => left or right
		if (curCarIndex >= 0) {
			// First snap every car to a rest state. Killing tweens stops an interrupted slide
			// without running its completion handlers, so moving is cleared here.
			GameObject obj = null;
			for (int i = carList.Count - 1; i >= 0; --i) {
				obj = carList [i];
				
				// Killing first keeps a running tween from writing over the positions set just
				// below.
				Go.killAllTweensWithTarget(obj.transform);
				if (i == curCarIndex) {
					obj.SetActiveRecursively (true);
					obj.transform.localPosition = Vector3.zero;
				} else {
					obj.SetActiveRecursively (false);
					obj.transform.localPosition = carMoveOutPos;
				}
			}
			moving = false;

			//a. different car
			if (curCarIndex != idx) {
				moving = true;
				// Only the LocalDB value in memory changes here; this method never calls
				// LocalDB.save.
				LocalDB.selectCar = idx;
				
				//swap position
				Transform curTrans = carList[curCarIndex].transform;
				Transform nextTrans = carList[idx].transform;
				
				// Both cars sit under the panel during the slide; the arriving car goes back under
				// transRotate when its tween ends.
				curTrans.parent = transPanel;
				nextTrans.parent = transPanel;
				
				nextTrans.gameObject.SetActiveRecursively(true);
				// True: the arriving car starts at x=-100 and the leaving one goes to +100. False:
				// it starts at +100, where the snap put it, and the leaving one goes to -100.
				if (leftBtn) {
					nextTrans.localPosition = carMoveOutPos * -1;
					// The leaving car eases in over 0.5 s and is deactivated on completion; either
					// handler clearing moving re-enables paging.
					Go.to(curTrans, 0.5f, new GoTweenConfig().localPosition(carMoveOutPos, false).setEaseType(GoEaseType.CircIn))
						.setOnCompleteHandler((c)=>{
							curTrans.gameObject.SetActiveRecursively(false);
							moving = false;
						});
				} else {
					Go.to(curTrans, 0.5f, new GoTweenConfig().localPosition(carMoveOutPos*-1, false).setEaseType(GoEaseType.CircIn))
						.setOnCompleteHandler((c)=>{
							curTrans.gameObject.SetActiveRecursively(false);
							moving = false;
						});
				}
				// Arrival eases out to the center over the same 0.5 s as the exit.
				Go.to(nextTrans, 0.5f, new GoTweenConfig().localPosition(Vector3.zero, false).setEaseType(GoEaseType.CircOut))
					.setOnCompleteHandler((c)=>{
						moving = false;
						nextTrans.parent = transRotate;
					});
			} else {
				// Same index needs no slide, so the car is parented to the rotating container at
				// once.
				carList [curCarIndex].transform.parent = transRotate;
			}
		} else {
			// Reached only when curCarIndex is negative; car 0 is parented with no snap or slide.
			carList[0].transform.parent = transRotate;
		}

		// Set last, so every step above still reads the previous car.
		curCarIndex = idx;
	}
	
	public void updateGoldLabel()
	{
		// Needs totalGold, which exists only after the first OnEnable; UIMediator calls this on
		// COIN_PICKED.
		totalGold.text = LocalDB.gold+"";
	}
}
