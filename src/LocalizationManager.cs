/*
 * Loads a CSV text resource into a table that maps each key to its per-language strings, then
 * serves lookups in the current language with an English fallback. Init must run before GetString,
 * because languages stays null until Init fills it.
 */
using UnityEngine;
using System.Collections.Generic;

public class LocalizationManager
{
	public static bool is_ready = false;
	
	const string KEY = "Keys";
	static TextAsset strings;
	public static Dictionary<string,Dictionary<string,string>> languages;

	public static void Init()
	{
		strings = Resources.Load("strings") as TextAsset;
		
		List <Dictionary <string, object>> pages = strings != null ? CSVReader.Read(strings) : new List <Dictionary <string, object>>();
		
		languages = new Dictionary<string,Dictionary<string,string>>();
		for (int i = 0; i < pages.Count; i++)
		{
			string temp_key = pages[i][KEY].ToString().Trim();
			// Blank keys and keys wrapped in square brackets, such as "[Menu]", are skipped, so
			// those rows never become entries.
			if (temp_key.Length == 0 || (temp_key[0] == '[' && temp_key[temp_key.Length-1] == ']')) continue;
			Dictionary<string,string> temp_lang_array = new Dictionary<string,string>();
	        foreach (KeyValuePair<string, object> page in pages[i])
	        {
				if (page.Key.Equals(KEY))
				{
					continue;
				}
				else
				{
					temp_lang_array.Add(page.Key.Trim(),page.Value.ToString().Trim());
				}
			}
			// Dictionary.Add throws if a key appears in more than one row.
			languages.Add(temp_key,temp_lang_array);
		}
		is_ready = true;
	}
	
	public static string GetString(string key)
	{
		if (languages.ContainsKey(key))
		{
			if (languages[key].ContainsKey(Languages.GetLanguageName()))
			{
				return languages[key][Languages.GetLanguageName()];
			}
			else
			{
				Debug.Log("WARNING: Does not exist '"+Languages.GetLanguageName()+"' string for key '"+key+"'.");
				// If the "English" column is also missing for this key, the indexer throws.
				return languages[key]["English"];
			}
		}
		else
		{
			Debug.Log("WARNING: Does not exist key '" + key + "'.");
			return "####";
		}
	}
}
