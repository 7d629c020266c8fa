// Plain stand-in for the NGUI UI library: only the members the game calls.

public class UILabel : UIWidget
{
	public string text = "";
}
