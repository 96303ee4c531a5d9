/// <summary>
/// The game's locales. Each name is saved as text in PlayerData and must match a header column in
/// Localization.txt.
/// </summary>
public enum LocaleConfigId
{
	English,
	ChineseSimplified,
	ChineseTraditional,
	Japanese,
	Spanish,
	Indonesian,
	Korean,
	Thai
}
