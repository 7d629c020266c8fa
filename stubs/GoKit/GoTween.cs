// Plain stand-in for the GoKit tween library: only the members the game calls.
using System;
using System.Collections.Generic;
using System.Reflection;

// Moves properties or fields of its target, found by name, from their values at the start.
public class GoTween : AbstractGoTween
{
	const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
	internal readonly object target;
	readonly List<(string name, Func<Func<object>, Func<float, object>> from)> props;
	readonly List<Action<float>> setters = new List<Action<float>>();

	internal GoTween(object target, float duration, GoTweenConfig config) : base(duration, config)
	{
		this.target = target;
		props = config.props;
	}

	protected override bool targetAlive
	{
		get { return target is UnityEngine.Object o ? o != null : target != null; }
	}

	protected override void begin()
	{
		foreach (var p in props)
		{
			PropertyInfo pi = target.GetType().GetProperty(p.name, Members);
			FieldInfo fi = pi == null ? target.GetType().GetField(p.name, Members) : null;
			Func<float, object> at = p.from(() => pi != null ? pi.GetValue(target) : fi.GetValue(target));
			if (pi != null) setters.Add(t => pi.SetValue(target, at(t)));
			else setters.Add(t => fi.SetValue(target, at(t)));
		}
	}

	protected override void apply(float t)
	{
		foreach (Action<float> set in setters) set(t);
	}
}
