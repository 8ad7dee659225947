/*
 * Loads a key=value text file from Resources/Language named after the device's system language,
 * falling back to English when that file is missing. It keeps the entries in a static lookup and
 * picks a font pair per language from Main.instance.fonts. Init must run after Main.instance is
 * set, and before any GetText call, or every lookup returns the missing marker.
 */
using System.Collections.Generic;
using UnityEngine;

public class Language {
  static string currentLanguage;

  static Dictionary<string, string> textItems;
  public static string DEFAULT_LANGUAGE = "English";
  public static Font font1;
  public static Font font2;
  public static bool isDefaultFont = true;
    
    
  
  public static void Init() {
    LoadLanguage();
  }
  
  static void LoadLanguage() {
    currentLanguage = Application.systemLanguage.ToString();
    // A missing language file makes Resources.Load return null, which the cast passes on as null,
    // and that triggers the English fallback.
    var textAsset = Resources.Load("Language/" + currentLanguage) as TextAsset;
    if (textAsset == null)
    {
      currentLanguage = DEFAULT_LANGUAGE;
      textAsset = Resources.Load("Language/" + currentLanguage) as TextAsset;
    }
    isDefaultFont = (currentLanguage == DEFAULT_LANGUAGE);
    var rawText = textAsset.text;
    
    textItems = new Dictionary<string, string>();
    var lines = rawText.Split('\n');
    foreach (var line in lines) {
      var pieces = line.Split('=');
      if (pieces.Length < 2)
        continue;
      // This check compares the key before its first letter is lowered, so only a key written
      // exactly as "offText" matches.
      if (Main.is_amazon && pieces[0] == "offText") {
        pieces[1] = pieces[1].Replace("40", "25");
      }
      var key = FirstLetterToLower(pieces[0]);
      // Dictionary.Add throws on a key that is already present, so two lines with the same key,
      // after lowering, stop the load.
      textItems.Add(key, pieces[1]);
    }
    
    // English uses fonts 0 and 1 and every other language uses 2 and 3, so the fonts array needs
    // at least four entries.
    font1 = (currentLanguage == DEFAULT_LANGUAGE) ? Main.instance.fonts[0] : Main.instance.fonts[2];
    font2 = (currentLanguage == DEFAULT_LANGUAGE) ? Main.instance.fonts[1] : Main.instance.fonts[3];
  }
    
  public static string GetText(string key) {
    if (key != null && textItems != null && textItems.ContainsKey(key)) {
      return textItems[key];
    }
    // An unknown key gives a visible marker such as "Missing_title_English" rather than null.
    return "Missing_" + key + "_" + currentLanguage;
  }
  
  public static string FirstLetterToLower(string str) {
    if (str == null)
      return null;
    // Strings of length one are returned unchanged, so only longer keys get their first letter
    // lowered; "OffText" becomes "offText".
    if (str.Length > 1)
      return char.ToLower(str[0]) + str.Substring(1);
 
    return str;
  }
}
