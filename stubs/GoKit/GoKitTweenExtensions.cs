// Plain stand-in for the GoKit tween library: only the members the game calls.
using UnityEngine;

public static class GoKitTweenExtensions
{
	public static GoTween scaleTo(this Transform self, float duration, Vector3 end)
	{
		return Go.to(self, duration, new GoTweenConfig().vector3Prop("localScale", end));
	}
}
