/*
 * Holds one language's texts as a key-to-text map loaded from a Resources text file. GetText
 * returns the key itself when no text exists.
 */
using System.Collections.Generic;
using UnityEngine;

public static class LanguageManager
{
	private static Dictionary<string, string> _texts = new Dictionary<string, string>();

	/// <summary>
	/// Reads Resources/Languages/language, one key=text a line, split at the first '='.
	/// </summary>
	public static void LoadLanguage(string language)
	{
		// Clearing first drops the previous language's keys; a key repeated in one file keeps its
		// last text.
		_texts.Clear();
		string[] lines = Resources.Load<TextAsset>("Languages/" + language).text.Split('\n');
		for (int i = 0; i < lines.Length; i++)
		{
			int index = lines[i].IndexOf('=');
			if (index < 0)
				continue;
			// TrimEnd removes the carriage return left when CRLF lines are split at '\n'.
			_texts[lines[i].Substring(0, index)] = lines[i].Substring(index + 1).TrimEnd('\r');
		}
	}

	public static string GetText(string key)
	{
		string text;
		if (_texts.TryGetValue(key, out text))
			return text;
		return key;
	}
}
