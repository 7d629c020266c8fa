// Plain stand-in for the NGUI UI library: only the members the game calls.
using UnityEngine;

// Base of the drawn UI elements; nothing is drawn here, the state is kept.
public class UIWidget : MonoBehaviour
{
	public float alpha = 1f;
}
