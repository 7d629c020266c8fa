/*
 * Keeps a two-button sound toggle in step with LocalDB.soundOff: btns[0] shows while sound is on,
 * btns[1] while off. Each write, from a click or from Update every frame, also sends
 * SOUND_BUTTON_CLICKED.
 */
using UnityEngine;
using System.Collections.Generic;
using NorvaDex.Interfaces;
using NorvaDex.Patterns;

public class SoundButton : MonoBehaviour {
    public List<GameObject> btns = new List<GameObject>(3);

    public bool soundOff
	{
	    set
	    {
			LocalDB.soundOff = value;
			btns[0].SetActiveRecursively(!value);
			btns[1].SetActiveRecursively(value);
			
			Facade.Instance.SendNotification(Constant.SOUND_BUTTON_CLICKED, value);
			Debug.LogWarning("SoundButton, " + value);
		}
	}

	void Awake(){
		base.enabled = true;
	}

	void Update(){
		soundOff = LocalDB.soundOff;
	}
	
	void OnClick()
	{
		string goName = UICamera.lastHit.collider.gameObject.name;
		switch(goName)
		{
		case "SoundOn":
			// Clicking SoundOn turns sound off, which swaps in the SoundOff button.
			soundOff = true;
			break;
		case "SoundOff":
			soundOff = false;
			break;
		}
	}
}
