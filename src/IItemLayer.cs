/*
 * A layer of item transforms with a size, a mover and repositioning.
 */
using UnityEngine;
using System.Collections.Generic;

public interface IItemLayer : ITransform
{
	List<Transform> ActiveItems { get; }
	Vector2 ItemSize { get; set; }
	IceMoveItem MoveItem { get; }

	void Reposition();
}
