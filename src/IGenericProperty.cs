/// <summary>
/// Anything that reports the name of a property as a string.
/// </summary>
public interface IGenericProperty
{
	string propertyName { get; }
}
