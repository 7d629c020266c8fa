// Plain stand-in for the NGUI UI library: only the members the game calls.
using UnityEngine;

// A sprite that shows one of its frames; the atlas is not modelled, so the scene sets the frame count.
public class UISpriteAnimation : MonoBehaviour
{
	public int frames;
	public int currentFrame { get; private set; }

	// NGUI re-reads the frames from the atlas here; without an atlas the count is already set.
	public void RebuildSpriteList()
	{
	}

	public void gotoAndStop(int frame)
	{
		currentFrame = frame;
	}
}
