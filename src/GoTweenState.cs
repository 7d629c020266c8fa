/// <summary>
/// states that a tween can be in
/// </summary>
public enum GoTweenState
{
	/// <summary>
	/// Running is zero, so a default-initialised state reads as Running.
	/// </summary>
	Running,
	Paused,
	Complete,
	Destroyed
}
