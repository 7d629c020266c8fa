/// <summary>
/// enum for each of the different places a tween update can be called
/// </summary>
public enum GoUpdateType
{
	/// <summary>
	/// Update is zero and therefore the default value.
	/// </summary>
	Update,
	LateUpdate,
	FixedUpdate,
	TimeScaleIndependentUpdate
}
