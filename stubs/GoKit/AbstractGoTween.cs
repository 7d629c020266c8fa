// Plain stand-in for the GoKit tween library: only the members the game calls.
using System;

// The timing of a tween: delay, iterations (-1 = forever), ping-pong, easing, start and complete handlers.
public abstract class AbstractGoTween
{
	internal GoTweenState state;
	readonly float duration, delay;
	readonly int iterations;
	readonly GoLoopType loopType;
	readonly GoEaseType easeType;
	readonly Action<AbstractGoTween> onStart;
	Action<AbstractGoTween> onComplete;
	float elapsed;
	bool started;

	protected AbstractGoTween(float duration, GoTweenConfig config)
	{
		this.duration = duration;
		delay = config.delay;
		iterations = config.iterations;
		loopType = config.loopType;
		easeType = config.easeType;
		onStart = config.startHandler;
		onComplete = config.completeHandler;
	}

	public void setOnCompleteHandler(Action<AbstractGoTween> handler)
	{
		onComplete = handler;
	}

	protected abstract bool targetAlive { get; }
	protected abstract void begin();
	protected abstract void apply(float t);

	// Advances by dt; false once the tween is over (complete, killed or its target gone).
	internal bool update(float dt)
	{
		if (state == GoTweenState.Destroyed || !targetAlive) return false;
		elapsed += dt;
		float time = elapsed - delay;
		if (time < 0) return true;
		if (!started)
		{
			started = true;
			begin();
			if (onStart != null) onStart(this);
		}
		bool done = iterations > 0 && time >= duration * iterations;
		int cycle = done ? iterations - 1 : (int)(time / duration);
		float t = done ? 1 : time / duration - cycle;
		if (loopType == GoLoopType.PingPong && cycle % 2 == 1) t = 1 - t;
		apply(GoEasing.ease(easeType, t));
		if (!done) return true;
		state = GoTweenState.Complete;
		if (onComplete != null) onComplete(this);
		return false;
	}
}
