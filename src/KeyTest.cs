/*
 * Shows two debug buttons that shift the object named MyMoto one unit left or right on x.
 */
using UnityEngine;

public class KeyTest : MonoBehaviour {
	void OnGUI(){
		if(GUI.Button(new Rect(10,10,100,50), "left")){
		GameObject.Find("MyMoto").transform.position += new Vector3(-1,0,0);
		}
		
		if(GUI.Button(new Rect(10,60,100,50), "right")){
			GameObject.Find("MyMoto").transform.position += new Vector3(1,0,0);
		}
	}
}
