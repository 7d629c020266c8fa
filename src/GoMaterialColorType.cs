/// <summary>
/// Picks which named color of a material an operation reads or writes.
/// </summary>
public enum GoMaterialColorType
{
	Color,
	SpecColor,
	Emission,
	ReflectColor
}
