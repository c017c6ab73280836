/*
 * Copies the language, short_name and icon entries of a dictionary into one language record.
 */
using System.Collections;

public class SupportedLanguageData {
	
	public string language;
	public string shortName;
	public string icon;
	
	
	public SupportedLanguageData(IDictionary data){
		language = util.Util.OptString (data, "language");
		shortName  = util.Util.OptString (data, "short_name");
		icon = util.Util.OptString (data, "icon");
	}
}
