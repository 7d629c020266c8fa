/// <summary>
/// Display styles for item number sprites, numbered from zero to five.
/// </summary>
public enum NumericType
{
	ITEM_NUMBER_BIG_BLACK = 0,
	ITEM_NUMBER_BIG_RED = 1,
	ITEM_NUMBER_DARK_YELLOW = 2,
	ITEM_NUMBER_LIGHT_YELLOW = 3,
	ITEM_NUMBER_GRAY = 4,
	ITEM_NUMBER_GREEN = 5,
}
