/// <summary>
/// Shadow blending compatibility setting: none, or without a blend operation.
/// </summary>
public enum ShadowCompatibilityMode
{
	None = 0,
	NoBlendOp = 1,
}
