/*
 * Pulses the object's local scale between MinScale and MaxScale each physics step, easing toward
 * one end with SmoothDamp and turning back once its squared length comes within accuracy of that
 * end.
 */
using UnityEngine;

public class AutoBalloonScale : MonoBehaviour {

	private Transform trans;
	private float MaxScaleLength;
	private float MinScaleLength;
	public Vector3 MaxScale;
	public Vector3 MinScale;

	private bool isExpend = true;

	private Vector3 velocity = Vector3.zero;

	public float smoothTime = 0.2f;
	public float accuracy = 0.001f;
	public bool auto = true;
	// Use this for initialization
	void Start () {
		trans = transform;
		MaxScaleLength = Vector3.SqrMagnitude(MaxScale);
		MinScaleLength = Vector3.SqrMagnitude(MinScale);
	}
	
	void FixedUpdate () {
		if(auto)
		{
			if(isExpend)
			{
				trans.localScale = Vector3.SmoothDamp(trans.localScale, MaxScale, ref velocity, smoothTime);
				// SmoothDamp only nears its target, so a tolerance ends growth: MaxScale (2,2,2)
				// gives 12, and shrinking starts at 11.999 or more.
				if(Vector3.SqrMagnitude(trans.localScale) - MaxScaleLength >= -accuracy)
				{
					isExpend = false;
				}
			}
			else
			{
				trans.localScale = Vector3.SmoothDamp(trans.localScale, MinScale, ref velocity, smoothTime);
				if(Vector3.SqrMagnitude(trans.localScale) - MinScaleLength <= accuracy)
				{
					isExpend = true;
				}
			}

		}

	}
}
