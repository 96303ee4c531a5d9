/// <summary>
/// One customer's fixed data: rarity, life, points, ability, texture and maximum level, all filled
/// in by GachaCollection.
/// </summary>
public class GachaConfig
{
	public string id;
	public string name;
	public int rarity;
	public string textureFileName;
	public int maxLife;
	public int pointValue;
	public AbilityConfigId abilityConfigId;
	public int numOfAbility;
	public string hasMouth;
	public int maxLevel;
}
