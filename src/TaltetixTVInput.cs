/*
 * Maps this class's byte key codes to Unity KeyCodes and reports through Input.GetKeyDown whether
 * that key went down this frame. Unrecognized codes return false.
 */
using UnityEngine;

/// <summary>
/// Taltetix TV input.
/// </summary>
public sealed class TaltetixTVInput {
	
	/// <summary>
	/// Private, so only the constants and the static method are used.
	/// </summary>
	TaltetixTVInput(){}
	
	public const byte KEY_ENTER =  0;
	public const byte KEY_BACK = 1;
	public const byte KEY_UP = 2;
	public const byte KEY_RIGHT = 3;
	public const byte KEY_DOWN = 4;
	public const byte KEY_LEFT = 5;
	
	public const byte KEY_0	= 6;
	public const byte KEY_1 = 7;
	public const byte KEY_2 = 8;
	public const byte KEY_3 = 9;
	public const byte KEY_4 = 10;
	public const byte KEY_MENU = 11;

	#region  IME

	/// <summary>
	/// Call this from per-frame code, since GetKeyDown is true only in the frame the key is
	/// pressed. KEY_ENTER checks the keypad Enter key, not Return, and KEY_0 to KEY_4 check keypad
	/// digits.
	/// </summary>
	public static bool IsKeyDown(byte code)
	{
		switch (code) {
		case KEY_ENTER:
			return Input.GetKeyDown (KeyCode.KeypadEnter);
		case KEY_BACK:
			return Input.GetKeyDown (KeyCode.Escape);
		case KEY_UP:
			return Input.GetKeyDown (KeyCode.UpArrow);
		case KEY_RIGHT:
			return Input.GetKeyDown (KeyCode.RightArrow);
		case KEY_DOWN:
			return Input.GetKeyDown (KeyCode.DownArrow);
		case KEY_LEFT:
			return Input.GetKeyDown (KeyCode.LeftArrow);
		case KEY_0:
			return Input.GetKeyDown (KeyCode.Keypad0);
		case KEY_1:
			return Input.GetKeyDown (KeyCode.Keypad1);
		case KEY_2:
			return Input.GetKeyDown (KeyCode.Keypad2);
		case KEY_3:
			return Input.GetKeyDown (KeyCode.Keypad3);
		case KEY_4:
			return Input.GetKeyDown (KeyCode.Keypad4);
		case KEY_MENU:
			return Input.GetKeyDown (KeyCode.Menu);
		default:
			return false;
		}
	}
	
	#endregion
}
