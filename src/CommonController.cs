using com.daltarix.madagascar.inapps;

/// <summary>
/// Pays for boosts with the player's bananas or gems (GlobalDataKeeper) and offers the missing
/// currency when there is not enough.
/// </summary>
public class CommonController : Singleton<CommonController>
{
    public void init()
    {
        // The balances live in GlobalDataKeeper; nothing is cached here.
    }

    public bool checkCurrencyAmountForBoost(Boost boost)
    {
        return getAmount(boost.getCurrency()) >= boost.getPrice();
    }

    public void debitCurrencyAmountForBoost(Boost boost)
    {
        changeAmount(boost.getCurrency(), -boost.getPrice());
    }

    public void returningCurrencyAmountForBoost(Boost boost)
    {
        changeAmount(boost.getCurrency(), boost.getPrice());
    }

    /// <summary>
    /// Opens the "OutOf" pop-up with the smallest offer that covers what the boost lacks, or the
    /// biggest one; every pop-up opens above the ones already open, so popUp changes nothing here.
    /// </summary>
    public void showWinOutOf(Boost boost, bool popUp)
    {
        BoostInfo.CurrencyType currency = boost.getCurrency();
        bool isBananas = currency == BoostInfo.CurrencyType.Bananas;
        int[] values = isBananas ? purchasesInfo.bananasValues : purchasesInfo.gemsValues;
        int lack = boost.getPrice() - getAmount(currency);
        int index = 0;
        while (index < values.Length - 1 && values[index] < lack)
        {
            index++;
        }

        PopUpOutOfShowEventArgs eventArgs = new PopUpOutOfShowEventArgs();
        eventArgs.popUpAnimation = PopUpEventArgs.PopUpAnimation.LeftSwipe;
        eventArgs.shadowAnimation = PopUpEventArgs.ShadowAnimation.Alpha;
        eventArgs.currencyType = currency;
        eventArgs.offerIndex = index;
        eventArgs.offerCount = values[index];
        eventArgs.offerPrice = isBananas ? purchasesInfo.bananasPrices[index] : purchasesInfo.gemsPrices[index];
        if (isBananas)
        {
            eventArgs.buyAction = OpenIABHandler.buyBanan;
        }
        else
        {
            eventArgs.buyAction = OpenIABHandler.buyJewel;
        }
        PopUpManager.Instance.Open("OutOf", eventArgs);
    }

    private int getAmount(BoostInfo.CurrencyType currency)
    {
        if (currency == BoostInfo.CurrencyType.Bananas)
        {
            return GlobalDataKeeper.runtime.bananas;
        }
        return GlobalDataKeeper.runtime.gems;
    }

    private void changeAmount(BoostInfo.CurrencyType currency, int amount)
    {
        if (currency == BoostInfo.CurrencyType.Bananas)
        {
            GlobalDataKeeper.runtime.bananas += amount;
        }
        else
        {
            GlobalDataKeeper.runtime.gems += amount;
        }
        GlobalDataKeeper.runtime.Save();
    }
}
