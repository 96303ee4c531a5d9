/*
 * Builds a fixed table of ten customers, keyed by id, once in the static constructor. The add
 * helper derives each texture path from the id's digits and gives every customer a maximum level
 * of 5.
 */
using System.Collections.Generic;

/// <summary>
/// The customers a spin can give, by id "G01".."G10".
/// </summary>
public static class GachaCollection
{
	public static Dictionary<string, GachaConfig> gachaConfigs = new Dictionary<string, GachaConfig>();

	static GachaCollection()
	{
		add("G01", "Tuna Tom", 1, 10, 100, AbilityConfigId.None, 0, "1");
		add("G02", "Salmon Sally", 1, 12, 120, AbilityConfigId.None, 0, "2");
		add("G03", "Ebi Eddie", 1, 14, 140, AbilityConfigId.Move, 1, "3");
		add("G04", "Tamago Tina", 1, 16, 160, AbilityConfigId.None, 0, "1");
		add("G05", "Unagi Ursula", 2, 18, 200, AbilityConfigId.BonusCoin, 100, "2");
		add("G06", "Ika Ivan", 2, 20, 220, AbilityConfigId.VerBomb, 1, "3");
		add("G07", "Maki Mia", 3, 22, 260, AbilityConfigId.HorBomb, 1, "1");
		add("G08", "Wasabi Wes", 3, 25, 300, AbilityConfigId.WildCard, 2, "2");
		add("G09", "Toro Toby", 4, 28, 360, AbilityConfigId.AreaBomb, 2, "3");
		add("G10", "Uni Una", 5, 32, 450, AbilityConfigId.ColorBomb, 2, "1");
	}

	/// <summary>
	/// For example, id G07 gives the textureFileName Customers/c07. A duplicate id would make
	/// Dictionary.Add throw while the class initializes.
	/// </summary>
	private static void add(string id, string name, int rarity, int maxLife, int pointValue, AbilityConfigId abilityConfigId, int numOfAbility, string hasMouth)
	{
		gachaConfigs.Add(id, new GachaConfig { id = id, name = name, rarity = rarity, textureFileName = "Customers/c" + id.Substring(1),
			maxLife = maxLife, pointValue = pointValue, abilityConfigId = abilityConfigId, numOfAbility = numOfAbility, hasMouth = hasMouth, maxLevel = 5 });
	}
}
