/// <summary>
/// The mover of an item layer (IItemLayer.MoveItem); nothing in the game reads one.
/// </summary>
public class IceMoveItem
{
}
