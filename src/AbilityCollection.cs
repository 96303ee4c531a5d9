/*
 * Holds a fixed table of the seven power-ups, keyed by id. Each entry has the name and description
 * shown to the player, a price in diamonds and a texture path. The table is built once, when the
 * class is first used.
 */
using System.Collections.Generic;

/// <summary>
/// The power-ups. name and description are shown as they are (callers do not pass them through Language.Get).
/// </summary>
public static class AbilityCollection
{
	/// <summary>
	/// There is no entry for AbilityConfigId.None, so indexing the table with it throws
	/// KeyNotFoundException.
	/// </summary>
	public static Dictionary<AbilityConfigId, AbilityConfig> abilityConfigs = new Dictionary<AbilityConfigId, AbilityConfig> {
		{ AbilityConfigId.Move, make("Extra Moves", "More moves to feed your customers.", 20, "SushiPowerUps/extramove") },
		{ AbilityConfigId.BonusCoin, make("Bonus Coins", "Earn more coins from every customer.", 30, "SushiPowerUps/DetailCoin") },
		{ AbilityConfigId.VerBomb, make("Vertical Bomb", "Clears a whole column of sushi.", 20, "SushiPowerUps/verBomb") },
		{ AbilityConfigId.HorBomb, make("Horizontal Bomb", "Clears a whole row of sushi.", 20, "SushiPowerUps/horBomb") },
		{ AbilityConfigId.WildCard, make("Wild Card", "Joins a chain of any sushi.", 30, "SushiPowerUps/WildCard") },
		{ AbilityConfigId.ColorBomb, make("Color Bomb", "Clears every sushi of one kind.", 50, "SushiPowerUps/ColorBomb") },
		{ AbilityConfigId.AreaBomb, make("Area Bomb", "Clears the sushi around it.", 40, "SushiPowerUps/AreaBomb") }
	};

	/// <summary>
	/// Sets all four fields in one call. Being private, it is used only by the table's initializer
	/// above.
	/// </summary>
	private static AbilityConfig make(string name, string description, int diamondCost, string textureFileName)
	{
		return new AbilityConfig { name = name, description = description, diamondCost = diamondCost, textureFileName = textureFileName };
	}
}
