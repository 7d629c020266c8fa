// Plain stand-in for the NGUI UI library: only the members the game calls.
using System.Collections.Generic;

public class BetterList<T> : List<T>
{
	public int size { get { return Count; } }
}
