/// <summary>
/// Kinds of confirm dialog, numbered from 0 in listing order.
/// </summary>
public enum ConfirmMenuType
{
    ConfirmPurchaseCoin,
    ConfirmPurchaseFiveEnergy,
    ConfirmFirstLoginShowVideoAdGetGacha,
    ConfirmOverwriteServerData,
    ConfirmOverwriteLocalData
}
