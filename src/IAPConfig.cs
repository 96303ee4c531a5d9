/// <summary>
/// One store item: its store id and the diamonds it grants, which is 0 for remove-ads.
/// </summary>
public class IAPConfig
{
	public string itemId;
	public int diamondValue;
}
