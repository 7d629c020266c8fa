// Plain stand-in for the GoKit tween library: only the members the game calls.
using UnityEngine;

public enum GoEaseType
{
	Linear,
	CubicIn,
	CircIn,
	CircOut,
	BackOut,
	BounceOut
}

// The easing curves: time 0..1 to progress (0 at the start, 1 at the end).
static class GoEasing
{
	internal static float ease(GoEaseType type, float t)
	{
		switch (type)
		{
			case GoEaseType.CubicIn: return t * t * t;
			case GoEaseType.CircIn: return 1 - Mathf.Sqrt(1 - t * t);
			case GoEaseType.CircOut: return Mathf.Sqrt(1 - (t - 1) * (t - 1));
			case GoEaseType.BackOut: return (t - 1) * (t - 1) * (2.70158f * (t - 1) + 1.70158f) + 1;
			case GoEaseType.BounceOut:
				if (t < 1 / 2.75f) return 7.5625f * t * t;
				if (t < 2 / 2.75f) return 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f;
				if (t < 2.5f / 2.75f) return 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f;
				return 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
			default: return t;
		}
	}
}
