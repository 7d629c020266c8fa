/// <summary>
/// Three ad positions, valued 0 to 2 in declaration order.
/// </summary>
public enum AD_POS
{
    MAIN_MENU,
    BOTTOM,
    AD_POS_CENTER
}
