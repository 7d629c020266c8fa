/*
 * Exposes a Unity Transform through the same property name MonoBehaviour uses.
 */
using UnityEngine;


public interface ITransform
{
	Transform transform { get; }
}
