// Plain stand-in for the NGUI UI library: only the members the game calls.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;

	// The enabled widgets on live objects under this panel, as NGUI keeps them registered.
	public BetterList<UIWidget> widgets
	{
		get
		{
			BetterList<UIWidget> list = new BetterList<UIWidget>();
			foreach (UIWidget w in GetComponentsInChildren<UIWidget>())
				if (w.enabled && UICamera.IsLive(w.gameObject)) list.Add(w);
			return list;
		}
	}
}
