/// <summary>
/// Setting enums for log level, looping, look-at aiming, spline shape, and handling a property that
/// is added twice.
/// </summary>
public enum GoLogLevel
{
	None,
	Info,
	Warn,
	Error
}


public enum GoLoopType
{
	RestartFromBeginning,
	PingPong
}


public enum GoLookAtType
{
	None,
	NextPathNode,
	TargetTransform
}


public enum GoSplineType
{
	StraightLine,
	QuadraticBezier,
	CubicBezier,
	CatmullRom
}


public enum GoDuplicatePropertyRuleType
{
	None,
	RemoveRunningProperty,
	DontAddCurrentProperty
}
