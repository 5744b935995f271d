using UnityEngine;

public static class Languages
{
	/// <summary>
	/// The device language's name when PrimarySettings supports it, else "English".
	/// </summary>
	public static string GetLanguageName()
	{
		if (PrimarySettings.supported_languages.Contains(Application.systemLanguage))
			return Application.systemLanguage.ToString();
		return "English";
	}
}
