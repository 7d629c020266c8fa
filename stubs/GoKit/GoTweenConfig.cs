// Plain stand-in for the GoKit tween library: only the members the game calls.
using System;
using System.Collections.Generic;
using UnityEngine;

// Builder of a tween. Each property gives, from the member's value at the start, its value at eased time t.
public class GoTweenConfig
{
	internal readonly List<(string name, Func<object, Func<float, object>> from)> props = new List<(string, Func<object, Func<float, object>>)>();
	internal float delay;
	internal int iterations = 1;
	internal GoLoopType loopType;
	internal GoEaseType easeType;
	internal Action<AbstractGoTween> startHandler, completeHandler;

	GoTweenConfig add(string name, Func<object, Func<float, object>> from)
	{
		props.Add((name, from));
		return this;
	}

	static Func<float, object> lerp(Vector3 a, Vector3 b)
	{
		return t => a + (b - a) * t;
	}

	public GoTweenConfig position(Vector3 end, bool isRelative = false)
	{
		return vector3Prop("position", end, isRelative);
	}

	public GoTweenConfig localPosition(Vector3 end, bool isRelative = false)
	{
		return vector3Prop("localPosition", end, isRelative);
	}

	// Turns through the given Euler angles: setting localEulerAngles sets localRotation to their Quaternion.Euler.
	public GoTweenConfig localRotation(Vector3 endEulers)
	{
		return vector3Prop("localEulerAngles", endEulers);
	}

	public GoTweenConfig localEulerAngles(Vector3 end, bool isRelative = false)
	{
		return vector3Prop("localEulerAngles", end, isRelative);
	}

	public GoTweenConfig scale(float end)
	{
		return vector3Prop("localScale", Vector3.one * end);
	}

	public GoTweenConfig vector3Prop(string name, Vector3 end, bool isRelative = false)
	{
		return add(name, s => lerp((Vector3)s, isRelative ? (Vector3)s + end : end));
	}

	public GoTweenConfig vector3YProp(string name, float end, bool isRelative = false)
	{
		return add(name, s =>
		{
			Vector3 a = (Vector3)s, b = a;
			b.y = isRelative ? a.y + end : end;
			return lerp(a, b);
		});
	}

	public GoTweenConfig floatProp(string name, float end, bool isRelative = false)
	{
		return add(name, s =>
		{
			float a = (float)s, b = isRelative ? a + end : end;
			return t => a + (b - a) * t;
		});
	}

	// Each frame the chosen vectors sit at a random offset within +-magnitude that fades out by the end.
	public GoTweenConfig shake(Vector3 magnitude, GoShakeType type)
	{
		Func<object, Func<float, object>> from = s => t => (Vector3)s + new Vector3(
			UnityEngine.Random.Range(-magnitude.x, magnitude.x),
			UnityEngine.Random.Range(-magnitude.y, magnitude.y),
			UnityEngine.Random.Range(-magnitude.z, magnitude.z)) * (1 - t);
		if ((type & GoShakeType.Position) != 0) add("localPosition", from);
		if ((type & GoShakeType.Scale) != 0) add("localScale", from);
		if ((type & GoShakeType.Eulers) != 0) add("localEulerAngles", from);
		return this;
	}

	public GoTweenConfig setEaseType(GoEaseType type)
	{
		easeType = type;
		return this;
	}

	// -1 iterations: forever.
	public GoTweenConfig setIterations(int count, GoLoopType type)
	{
		iterations = count;
		loopType = type;
		return this;
	}

	public GoTweenConfig setDelay(float seconds)
	{
		delay = seconds;
		return this;
	}

	public GoTweenConfig onStart(Action<AbstractGoTween> handler)
	{
		startHandler = handler;
		return this;
	}

	public GoTweenConfig onComplete(Action<AbstractGoTween> handler)
	{
		completeHandler = handler;
		return this;
	}
}
