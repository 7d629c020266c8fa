/*
 * A tap-to-start popup whose Hint slides in from the right; after it lands, a mouse release in
 * demo state starts the game. That release hides the popup and counts plays in LocalDB, requesting
 * an ad every third play while unrated.
 */
using UnityEngine;
using NorvaDex.Interfaces;
using NorvaDex.Patterns;

//触摸任意地方以开始游戏
public class TouchToGoShow : BasePopupUI {
	private static bool isSavedOriginalPos = false;
	private static Vector3 hintOriginalPos;
	
	private Transform hint;
	private bool startCountDown = false;
	
	public override void Show(){
		base.Show();
		
		//initially hidden
		enabled = false;
		
		Transform tf = transform;
		hint = tf.Find("Hint");
		
		// The first shown position is kept in statics and reused by every later Show.
		if(!isSavedOriginalPos){
			isSavedOriginalPos = true;
			hintOriginalPos = hint.position;
		}
		// Starts at x=1000 with z reset to 0, so each Show ends one unit below the original z
		// rather than drifting further.
		hint.position = new Vector3(1000, hintOriginalPos.y, 0);
		
		Go.to(hint, 0.7f, new GoTweenConfig().position(hintOriginalPos, false).setEaseType(GoEaseType.BackOut)
			.onComplete(delegate(AbstractGoTween c){
				enabled = true;
				
				Vector3 pos = hint.transform.position;
				--pos.z;
				hint.transform.position = pos;
			}));
	}
	
	public override void Hide(){
		base.Hide();
		startCountDown = false;
	}
	
	
	
	void Update(){
		// 触摸到游戏屏幕
		if (!parentEnabled) {
			parentEnabled = true;
		}
		
		if(!Global.m_gamePause && (!startCountDown) && Input.GetMouseButtonUp(0) && (Game.Instance.state == Game.ST_DEMO)){
			startCountDown = true;
			Facade.Instance.SendNotification(NotificationHelper.START_GAME);
			Hide();
			
			// Tested before the increment: playTimes 0, 3 and 6 send ADD_AD, then become 1, 4 and
			// 7.
			if(!LocalDB.rated && LocalDB.playTimes % 3 == 0){
				Facade.Instance.SendNotification(NotificationHelper.ADD_AD);
			}
			
			++LocalDB.playTimes;
		}
	}
}
