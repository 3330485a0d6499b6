using System;

/// <summary>
/// The "not enough" pop-up: one offer of the missing currency and what buying it does.
/// </summary>
public class PopUpOutOfShowEventArgs : PopUpShowEventArgs
{
    public BoostInfo.CurrencyType currencyType;
    public int offerCount;
    public float offerPrice;
    public int offerIndex;
    public Action<int> buyAction;
}
