/// <summary>
/// Coin pack ids: Empty is -1, then Coin50 is 1 through Coin250 at 3.
/// </summary>
public enum CoinConfigId
{
    Empty = -1,
    Coin50 = 1,
    Coin125,
    Coin250
}
