/*
 * Turns each listed wheel about its local forward axis every physics step, in proportion to the
 * game's forward speed, and passes the prop-throw callback to Game.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainMoto : MonoBehaviour 
{
	public List<Transform> wheels = new List<Transform>();

	void FixedUpdate () 
    {
		for(int i = wheels.Count - 1; i >= 0 ; i--)
        {
			wheels[i].RotateAroundLocal(Vector3.forward, Game._moveSpeed.z * 0.003f);
        }
    }
	
	public void onAfterThrowProp()
	{
		Game.Instance.HideProp();
	}
}
