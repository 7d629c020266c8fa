/*
 * A static table with one lookup method. The private constructor keeps the class from being
 * instantiated.
 */
using System.Collections.Generic;

/// <summary>
/// ISO 639-1 codes for the names of Unity's SystemLanguage values, e.g. "German" gives "de". A name
/// not in the map (Unknown) gives "en".
/// </summary>
public sealed class LangCodeMap {

	LangCodeMap(){}

	/// <summary>
	/// Keys are compared case-sensitively, so "german" falls back to "en". Both spellings
	/// "Hugarian" and "Hungarian" give "hu", and all three Chinese names give "zh".
	/// </summary>
	private static readonly Dictionary<string, string> codes = new Dictionary<string, string> {
		{ "Afrikaans", "af" }, { "Arabic", "ar" }, { "Basque", "eu" }, { "Belarusian", "be" },
		{ "Bulgarian", "bg" }, { "Catalan", "ca" }, { "Chinese", "zh" }, { "ChineseSimplified", "zh" },
		{ "ChineseTraditional", "zh" }, { "Czech", "cs" }, { "Danish", "da" }, { "Dutch", "nl" },
		{ "English", "en" }, { "Estonian", "et" }, { "Faroese", "fo" }, { "Finnish", "fi" },
		{ "French", "fr" }, { "German", "de" }, { "Greek", "el" }, { "Hebrew", "he" },
		{ "Hugarian", "hu" }, { "Hungarian", "hu" }, { "Icelandic", "is" }, { "Indonesian", "id" },
		{ "Italian", "it" }, { "Japanese", "ja" }, { "Korean", "ko" }, { "Latvian", "lv" },
		{ "Lithuanian", "lt" }, { "Norwegian", "no" }, { "Polish", "pl" }, { "Portuguese", "pt" },
		{ "Romanian", "ro" }, { "Russian", "ru" }, { "SerboCroatian", "sh" }, { "Slovak", "sk" },
		{ "Slovenian", "sl" }, { "Spanish", "es" }, { "Swedish", "sv" }, { "Thai", "th" },
		{ "Turkish", "tr" }, { "Ukrainian", "uk" }, { "Vietnamese", "vi" }
	};

	public static string GetCode(string language){
		string code;
		// A null language throws ArgumentNullException instead of falling back to "en".
		return codes.TryGetValue (language, out code) ? code : "en";
	}
}
