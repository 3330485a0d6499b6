/// <summary>
/// More bubbles to throw: GameScreenConsts.CountExtraBubble of them.
/// </summary>
public class BoostExtraBubbles : Boost
{
    public BoostExtraBubbles(BoostInfo.CurrencyType currency, int price) : base(BoostInfo.Type.B_EXTRA_BUBBLES, currency, price)
    {
    }
}
