// Plain stand-in for the GoKit tween library: only the members the game calls.
using System.Collections.Generic;
using UnityEngine;

// Runs the tweens: made on first use on an object kept across scene loads, advanced every frame.
public class Go : MonoBehaviour
{
	static Go instance;
	readonly List<GoTween> tweens = new List<GoTween>();

	static Go Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject go = new GameObject("Go");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<Go>();
			}
			return instance;
		}
	}

	public static GoTween to(object target, float duration, GoTweenConfig config)
	{
		GoTween tween = new GoTween(target, duration, config);
		Instance.tweens.Add(tween);
		return tween;
	}

	public static void killAllTweensWithTarget(object target)
	{
		foreach (GoTween t in Instance.tweens)
			if (t.target == target) t.state = GoTweenState.Destroyed;
	}

	void Update()
	{
		foreach (GoTween t in tweens.ToArray())
			if (!t.update(Time.deltaTime)) tweens.Remove(t);
	}
}
