/// <summary>
/// Chooses between linear and spherical interpolation when smoothing a value.
/// </summary>
public enum GoSmoothingType
{
	Lerp,
	Slerp
}
