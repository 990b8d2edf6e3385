// Replacement for the localization library: KEY=Value texts and assets from Resources/Languages.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Texts and assets of the system language: Spanish (ES) or English (EN).
/// </summary>
public static class Language
{
	private static string s_Code = "EN";
	private static Dictionary<string, string> s_Texts = new Dictionary<string, string>();

	public static void Stub()
	{
		s_Code = Application.systemLanguage == SystemLanguage.Spanish ? "ES" : "EN";
		s_Texts.Clear();
		foreach (string line in Resources.Load<TextAsset>("Languages/" + s_Code).text.Split('\n'))
		{
			int i = line.IndexOf('=');
			if (i > 0)
			{
				s_Texts[line.Substring(0, i)] = line.Substring(i + 1).Trim();
			}
		}
	}

	/// <summary>
	/// The text of the key, or the key itself when missing.
	/// </summary>
	public static string Get(string key)
	{
		string value;
		return s_Texts.TryGetValue(key, out value) ? value : key;
	}

	public static Object GetAsset(string name)
	{
		return Resources.Load("Languages/" + s_Code + "/" + name);
	}
}
