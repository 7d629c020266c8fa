/// <summary>
/// Three ad modes, valued 0 to 2 in declaration order.
/// </summary>
public enum AD_MODE
{
    BANNER,
    OVERLAY_MODE,
    AD_PLUS
}
