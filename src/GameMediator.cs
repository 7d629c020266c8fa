/*
 * Coordinates the game scene's sounds, dialogs and game lifecycle through integer notifications.
 * OnRegister runs once: it initialises LocalDB, finds the dialog components under the popup
 * anchor, detaches four of them, applies the stored channel volumes to the IceSoundManager and
 * starts the game. ListNotificationInterests declares which notification ids the mediator
 * subscribes to. HandleNotification then dispatches each one: sound cues go to the sound manager,
 * lifecycle commands go to Game.Instance, and UI cues show or hide the cached dialogs. Leaving for
 * the main scene disposes the game and unregisters this mediator before the Main scene is loaded.
 */
using NorvaDex.Patterns;
using NorvaDex.Interfaces;
using System.Collections.Generic;
using UnityEngine;
using System;
using NorvaDex.Utils;

public class GameMediator : Mediator
{
    /// <summary>
    /// Hides the base class NAME constant with this mediator's own registration name.
    /// </summary>
    public new const string NAME = "GameMediator";
    private IceSoundManager soundManager;
    private TouchToGoShow touchToGo;
    private PauseDlg pause;
    private OverDlg over;
    private Loading loading;
	private HandDlg handDlg;
    private RateDlg rateDlg;

	public GameMediator(): base()
    {

    }

    /// <summary>
    /// LocalDB.Init must run first, because the volume lines below read LocalDB.musicVolume and
    /// LocalDB.soundVolume. FirstStart comes last, so the dialogs and the sound manager are cached
    /// before the game can raise notifications.
    /// </summary>
    public override void OnRegister()
    {
        //db init
        LocalDB.Init();

        // The leading slash makes GameObject.Find look for a root object named Popup. If that path
        // is absent or inactive, Find returns null, the .transform access throws, and registration
        // stops.
        var anchor = GameObject.Find("/Popup/Camera/Anchor").transform;
		Transform gameDlg = anchor.Find("GameDlg");
		loading = gameDlg.Find("Loading").GetComponent<Loading>();
		touchToGo = gameDlg.Find("TouchToGo").GetComponent<TouchToGoShow>();
		over = gameDlg.Find("DlgOver").GetComponent<OverDlg>();
		pause = gameDlg.Find("DlgPause").GetComponent<PauseDlg>();
        rateDlg = gameDlg.Find("RateDlg").GetComponent<RateDlg>();

		// Loading, over, pause and rate are detached through RemoveSelf right after lookup, while
		// touchToGo is left as found. Show is later called on each of them when its notification
		// arrives.
		loading.RemoveSelf();
		over.RemoveSelf();
		pause.RemoveSelf();
        rateDlg.RemoveSelf();

        // FindObjectOfType returns the first active IceSoundManager in the loaded scenes. The
        // sound cases below check it for null before each use.
        soundManager = UnityEngine.Object.FindObjectOfType(typeof(IceSoundManager)) as IceSoundManager;
        soundManager.SetChannelVolume("Music", LocalDB.musicVolume);
        soundManager.SetChannelVolume("Sound", LocalDB.soundVolume);

        Game.Instance.FirstStart();
      
    }

    public override IList<int> ListNotificationInterests()
    {
        List<int> interests = new List<int>();
        interests.Add(NotificationHelper.PLAY_ATTACKED);
        interests.Add(NotificationHelper.PLAY_HEAL_SOUND);
        interests.Add(NotificationHelper.PLAY_SOUND);
        interests.Add(NotificationHelper.RESUME_MUSIC);
        interests.Add(NotificationHelper.START_GAME);
        interests.Add(NotificationHelper.RESTART_GAME);
        interests.Add(NotificationHelper.TOUCH_TO_GO_IN);
        interests.Add(NotificationHelper.SHOW_PAUSE);
        interests.Add(NotificationHelper.SHOW_OVER);
        interests.Add(NotificationHelper.GAME_RESUME);
        interests.Add(31);
        interests.Add(NotificationHelper.GOTO_MAIN_SCENE);
        interests.Add(10);
        interests.Add(NotificationHelper.TOUCH_TO_GO_GAME_START);
        interests.Add(NotificationHelper.TOUCH_TO_GO_ON_TOUCH);
        interests.Add(32);
        interests.Add(NotificationHelper.UPDATE_SOUND_TOGGLE);
        interests.Add(NotificationHelper.PLAY_INGAME_COIN);
        interests.Add(NotificationHelper.DISPLAY14);
        interests.Add(NotificationHelper.DISPLAY15);
        interests.Add(NotificationHelper.ADD_AD);
        return interests;
    }

    public override void HandleNotification(INotification notification)
    {
        var body = notification.Body;
        int notificationName = notification.Name;
        switch (notificationName)
        {
            // PLAY_ATTACKED plays clip 0 of the Sound channel once, without looping.
            // PLAY_HEAL_SOUND stops that same clip 0.
            case NotificationHelper.PLAY_ATTACKED:
                if(soundManager != null)
                {
                    soundManager.Play("Sound", 0, false, LocalDB.soundVolume, 1f, AudioRolloffMode.Linear, 0f);
                }
                break;
            case NotificationHelper.PLAY_HEAL_SOUND:
                if (soundManager != null)
                {
                    soundManager.Stop("Sound", 0);
                }
                break;
            case NotificationHelper.PLAY_SOUND:
                if (soundManager != null)
                {
                    // A null body would throw here. Array.IndexOf returns -1 for a name that is
                    // not in GAME_SOUND_NAME, and that -1 is passed to Play unchanged.
                    var soundName = body.ToString();
                    // The clips of the Sound channel are in the order of GAME_SOUND_NAME.
                    soundManager.Play("Sound", System.Array.IndexOf(Global.GAME_SOUND_NAME, soundName), false, LocalDB.soundVolume, 1f, AudioRolloffMode.Linear, 0f);
                }
                break;
            case NotificationHelper.RESUME_MUSIC:
                if (soundManager != null)
                {
                    soundManager.ResumeAll("Music", LocalDB.musicVolume);
                }
                break;
            case NotificationHelper.START_GAME:
                Game.Instance.StartGame();
                break;
            case NotificationHelper.RESTART_GAME:
                Game.Instance.RestartGame();
                break;
            case NotificationHelper.SHOW_PAUSE:
				// The pause dialog and ad are shown only while the over dialog is not showing.
				if(!over.isShow())
				{
					TaltetixFacade.Instance.ShowAd(AD_MODE.AD_PLUS, AD_POS.AD_POS_CENTER);
					pause.Show();
				}
				break;
			// The pause dialog is hidden before the over dialog is shown, so the two never show
			// together. Together with the SHOW_PAUSE check above, pause cannot reopen over the
			// over dialog.
			case NotificationHelper.SHOW_OVER:
				pause.Hide();
				over.Show();
				break;
			case NotificationHelper.GAME_RESUME:
				Game.Instance.Resume();
				break;
		
			// touch to go
			case NotificationHelper.TOUCH_TO_GO_IN:
				touchToGo.Show();
				break;
			// Both the entry notification and the game-start notification show the same touch
			// prompt, and a touch hides it again.
			case NotificationHelper.TOUCH_TO_GO_GAME_START:
				touchToGo.Show();
				break;
			case NotificationHelper.TOUCH_TO_GO_ON_TOUCH:
				touchToGo.Hide();
				break;
			case NotificationHelper.UPDATE_SOUND_TOGGLE:
				Game.Instance.ChangeSoundVolume();
				break;
			// The order matters. The game is disposed first, then this mediator is removed so it
			// receives no further notifications, and only then does the loading dialog load the
			// Main scene.
			case NotificationHelper.GOTO_MAIN_SCENE:

				Game.Instance.Dispose();
				Facade.Instance.RemoveMediator(MediatorName);
				loading.Load("Main");
				break;
            case NotificationHelper.PLAY_INGAME_COIN:
                Game.Instance.PlayAddCoinAnimation();
				break;
            case NotificationHelper.DISPLAY14:
				break;
            case NotificationHelper.DISPLAY15:
				break;
            case NotificationHelper.ADD_AD:
                rateDlg.Show();
				break;
			}
    }
}
