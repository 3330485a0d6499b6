/// <summary>
/// A shop slot with nothing on offer.
/// </summary>
public class BoostEmpty : Boost
{
    public BoostEmpty() : base(BoostInfo.Type.EMPTY, BoostInfo.CurrencyType.Gems, 0)
    {
    }
}
