/*
 * Disables its own Update at Start. The slide-down callback stops the sight's previous target car,
 * makes it collidable, and over one second tweens this moto 30 units forward with a random
 * sideways shift of -2 to 1 and a random turn of 180 to 359 degrees.
 */
using UnityEngine;

public class NpcMoto : MonoBehaviour
{
	void Start ()
    {
        enabled = false;
    }
	void Update ()
    {   
    }

    public void onAfterNpcMotoSlidedown()
	{
		if(Game.sight.MoveTargetCarPrevious == null)
		{
			Debug.LogError("MoveTargetCarPrevious == null");
			return;
		}
		Game.sight.MoveTargetCarPrevious.Speed = 0;
		Game.sight.MoveTargetCarPrevious.IsCollider = true;
		
		Vector3 endV = new Vector3(0, Random.Range(180, 360), 0 ) + transform.eulerAngles;
		GoTweenConfig _tweenConfig = new GoTweenConfig();
		_tweenConfig.position(transform.position + new Vector3(Random.Range(-2, 2), 0, 30), false);
		_tweenConfig.localEulerAngles(endV, false); 
		Go.to(transform, 1f, _tweenConfig);
	}
}
