/// <summary>
/// Plain data for one power-up, filled in by AbilityCollection's table.
/// </summary>
public class AbilityConfig
{
	public string name;
	public string description;
	public int diamondCost;
	public string textureFileName;
}
