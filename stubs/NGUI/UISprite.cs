// Plain stand-in for the NGUI UI library: only the members the game calls.

public class UISprite : UIWidget
{
	public float fillAmount = 1f;
}
