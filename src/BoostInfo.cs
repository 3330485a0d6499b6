/// <summary>
/// The kinds of boost and the currencies they are paid in.
/// </summary>
public class BoostInfo
{
    public enum Type
    {
        EMPTY,
        B_LONG_LINE,
        B_EXTRA_BUBBLES,
        B_SUPER_SCORER,
        B_RAINBOW,
        B_ANTITOXIN,
        B_BOMB,
        B_BABY_BARRIER,
        B_DOOM_PROOF,
        B_ANTI_BATS,
        B_STONE_BREAKER
    }

    public enum CurrencyType
    {
        Bananas,
        Gems
    }
}
