/*
 * Rebuilds the text map for the locale in GameState.instance.me, so init must run after the
 * player's data has loaded. GameState calls it at start and again after the server's copy replaces
 * the local data. Language.Get reads the map that init builds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads Resources/Localization.txt (tab-separated: KEY, then one column per LocaleConfigId) for the player's locale.
/// </summary>
public class LocalizationManager : MonoBehaviour
{
	private static LocalizationManager _instance;
	public static LocalizationManager instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = GameObject.FindObjectOfType<LocalizationManager>();
				if (_instance != null)
					DontDestroyOnLoad(_instance.gameObject);
			}
			return _instance;
		}
	}

	// key -> text of the current locale
	public static Dictionary<string, string> texts = new Dictionary<string, string>();

	public void init()
	{
		string[] lines = Resources.Load<TextAsset>("Localization").text.Split('\n');
		// The first row is the header. The locale's column is the header cell equal to the enum's
		// name, such as "Japanese".
		int column = Array.IndexOf(lines[0].TrimEnd('\r').Split('\t'), GameState.instance.me.localeConfigId.ToString());
		Dictionary<string, string> table = new Dictionary<string, string>();
		for (int i = 1; i < lines.Length; i++)
		{
			string[] cells = lines[i].TrimEnd('\r').Split('\t');
			// Rows with too few cells for that column are skipped, and Language.Get then returns
			// the bare key for them.
			if (cells.Length > column)
				table[cells[0]] = cells[column];
		}
		// The finished table replaces the old one in a single assignment, so Language.Get never
		// reads a half-built map.
		texts = table;
	}
}
