/*
 * Maps text keys, such as those in CharDetails.name, to the English strings shown for them.
 */
using System.Collections.Generic;

public static class LanguageDictionary {

	public static Dictionary<string, string> stringList = new Dictionary<string, string> {
		{ "charSheriff", "Sheriff" },
		{ "charOutlaw", "Outlaw" },
		{ "charGambler", "Gambler" },
		{ "charPreacher", "Preacher" }
	};
}
