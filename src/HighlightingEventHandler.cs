/// <summary>
/// Callback signature that receives a highlight state and a zWrite flag.
/// </summary>
public delegate void HighlightingEventHandler(bool state, bool zWrite);
