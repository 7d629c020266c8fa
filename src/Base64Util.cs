using System;
using System.Text;

/// <summary>
/// Base64 of the UTF-8 bytes of a string, and back.
/// </summary>
public sealed class Base64Util {

	Base64Util(){}

	public static string Encode(string text){
		return Convert.ToBase64String (Encoding.UTF8.GetBytes (text));
	}

	public static string Decode(string base64){
		return Encoding.UTF8.GetString (Convert.FromBase64String (base64));
	}
}
