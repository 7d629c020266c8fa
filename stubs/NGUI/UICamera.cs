// Plain stand-in for the NGUI UI library: only the members the game calls.
using UnityEngine;

// Turns a touch on a button into its OnClick; the player calls Click for the object touched.
public class UICamera : MonoBehaviour
{
	public static RaycastHit lastHit;

	// A live object with an enabled collider takes the click: lastHit points at it and OnClick goes
	// to it and up its parents. Returns whether the click was taken.
	public static bool Click(GameObject go)
	{
		Collider c = go.GetComponent<Collider>();
		if (!IsLive(go) || c == null || !c.enabled) return false;
		lastHit = new RaycastHit { collider = c, point = go.transform.position };
		go.SendMessageUpwards("OnClick", SendMessageOptions.DontRequireReceiver);
		return true;
	}

	// Live: the object and all its parents are active.
	internal static bool IsLive(GameObject go)
	{
		for (Transform t = go.transform; t != null; t = t.parent)
			if (!t.gameObject.active) return false;
		return true;
	}
}
