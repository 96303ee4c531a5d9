/// <summary>
/// Numbers ability kinds from 1, so Move is 2 and AreaBomb is 8.
/// </summary>
public enum AbilityConfigId
{
	None = 1,
    Move,
    BonusCoin,
    VerBomb,
    HorBomb,
    WildCard,
    ColorBomb,
    AreaBomb
}
