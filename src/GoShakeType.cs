/*
 * Bit flags for what a shake moves; values combine with the | operator.
 */
using System;

[Flags]
public enum GoShakeType
{
	Position = (1 << 0),
	Scale = (1 << 1),
	Eulers = (1 << 2),
}
