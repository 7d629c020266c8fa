/*
 * Declares an empty internal class that has no members at all.
 */
using UnityEngine;

internal class InternalStub {
}
