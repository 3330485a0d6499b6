/// <summary>
/// Makes the boost of a kind.
/// </summary>
public static class BoostFactory
{
    public static Boost createBoost(BoostInfo.Type type, BoostInfo.CurrencyType currency, int price)
    {
        // EMPTY ignores currency and price; only extra bubbles gets its own class, and every other
        // kind is a plain Boost with the given values.
        switch (type)
        {
            case BoostInfo.Type.EMPTY:
                return new BoostEmpty();
            case BoostInfo.Type.B_EXTRA_BUBBLES:
                return new BoostExtraBubbles(currency, price);
            default:
                return new Boost(type, currency, price);
        }
    }
}
