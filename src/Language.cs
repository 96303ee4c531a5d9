/// <summary>
/// Texts of the current locale, read from the table LocalizationManager.init loaded.
/// </summary>
public static class Language
{
	public static string Get(string key)
	{
		string text;
		return LocalizationManager.texts.TryGetValue(key, out text) ? text : key;
	}
}
