/// <summary>
/// Show-event arguments that add the currency type the popup is opened for.
/// </summary>
public class PopUpCurrencyShopShowEventArgs : PopUpShowEventArgs
{
    public BoostInfo.CurrencyType currencyType;
}
