// Plain stand-in for the NGUI UI library: only the type, which the game names but never uses.
using UnityEngine;

public class UISlider : MonoBehaviour
{
}
