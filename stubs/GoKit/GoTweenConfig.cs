// Plain stand-in for the GoKit tween library: only the members the game calls.
using System;
using System.Collections.Generic;
using UnityEngine;

// Builder of a tween. Each property gives, from a reader of the member's value, its value at eased time t.
public class GoTweenConfig
{
	internal readonly List<(string name, Func<Func<object>, Func<float, object>> from)> props = new List<(string, Func<Func<object>, Func<float, object>>)>();
	internal float delay;
	internal int iterations = 1;
	internal GoLoopType loopType;
	internal GoEaseType easeType;
	internal Action<AbstractGoTween> startHandler, completeHandler;

	GoTweenConfig add(string name, Func<Func<object>, Func<float, object>> from)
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
		return add(name, get =>
		{
			Vector3 a = (Vector3)get();
			return lerp(a, isRelative ? a + end : end);
		});
	}

	public GoTweenConfig vector3YProp(string name, float end, bool isRelative = false)
	{
		// Only y moves: x and z are read again each frame, so whatever else moves the member goes on.
		return add(name, get =>
		{
			float a = ((Vector3)get()).y, b = isRelative ? a + end : end;
			return t =>
			{
				Vector3 v = (Vector3)get();
				v.y = a + (b - a) * t;
				return v;
			};
		});
	}

	public GoTweenConfig floatProp(string name, float end, bool isRelative = false)
	{
		return add(name, get =>
		{
			float a = (float)get(), b = isRelative ? a + end : end;
			return t => a + (b - a) * t;
		});
	}

	// Each frame the chosen vectors sit at a random offset within +-magnitude that fades out by the end.
	public GoTweenConfig shake(Vector3 magnitude, GoShakeType type)
	{
		Func<Func<object>, Func<float, object>> from = get =>
		{
			Vector3 a = (Vector3)get();
			return t => a + new Vector3(
				UnityEngine.Random.Range(-magnitude.x, magnitude.x),
				UnityEngine.Random.Range(-magnitude.y, magnitude.y),
				UnityEngine.Random.Range(-magnitude.z, magnitude.z)) * (1 - t);
		};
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
