/*
 * Holds one boost's kind, currency and price, and looks up its display name, description and shop
 * sprite in a static table keyed by kind. Equality and hash both use only the kind, so lists and
 * sets treat boosts of one kind as the same whatever their currency or price.
 */
using System.Collections.Generic;

/// <summary>
/// A boost on offer or bought: its kind, currency and price. Two boosts of the same kind are equal,
/// so a bought boost can be removed from a list by a new one of its kind.
/// </summary>
public class Boost
{
    /// <summary>
    /// Each entry is name, description and shop sprite, read by index 0, 1 and 2; EMPTY has no name
    /// or description, only a sprite.
    /// </summary>
    private static readonly Dictionary<BoostInfo.Type, string[]> _texts = new Dictionary<BoostInfo.Type, string[]>
    {
        { BoostInfo.Type.EMPTY, new[] { "", "", "Level-Lock" } },
        { BoostInfo.Type.B_LONG_LINE, new[] { "Long Line", "A longer aiming line shows where your bubble will go.", "Level-boost-long-line" } },
        { BoostInfo.Type.B_EXTRA_BUBBLES, new[] { "Extra Bubbles", "You can gain extra bubbles to throw.", "Level-boost-extra-bubbles" } },
        { BoostInfo.Type.B_SUPER_SCORER, new[] { "Super Scorer", "Super Scorer doubles your final score so you can earn more Stars!", "Level-boost-super-scorer" } },
        { BoostInfo.Type.B_RAINBOW, new[] { "Rainbow Bubble", "Rainbow bubbles are like wild cards, they match every color!", "Level-boost-rainbow" } },
        { BoostInfo.Type.B_ANTITOXIN, new[] { "Anti-Toxin", "Anti-Toxin makes you immune to the effects of popped Toxic Bubbles!", "Level-boost-antitoxin" } },
        { BoostInfo.Type.B_BOMB, new[] { "Bomb Bubble", "Bomb Bubbles blow up any bubble they touch, even Stone and Steel Bubbles!", "Level-boost-bomb" } },
        { BoostInfo.Type.B_BABY_BARRIER, new[] { "Baby Barrier", "With Baby Barrier, Sludge Bubbles can't harm your babies!", "Level-boost-baby-barrier" } },
        { BoostInfo.Type.B_DOOM_PROOF, new[] { "Doom Proof", "Doom Proof keeps you safe from pesky Doom Bubbles!", "Level-boost-doom-proof" } },
        { BoostInfo.Type.B_ANTI_BATS, new[] { "Anti-Bats", "Bats can't steal your bubbles!", "Level-boost-anti-bats" } },
        { BoostInfo.Type.B_STONE_BREAKER, new[] { "Stone Breaker", "Stone Breaker bubbles smash the Stone Bubbles they touch!", "Level-boost-stone-breaker" } }
    };

    private BoostInfo.Type _type;
    private BoostInfo.CurrencyType _currency;
    private int _price;

    public Boost(BoostInfo.Type type, BoostInfo.CurrencyType currency, int price)
    {
        _type = type;
        _currency = currency;
        _price = price;
    }

    public BoostInfo.Type getType()
    {
        return _type;
    }

    public BoostInfo.CurrencyType getCurrency()
    {
        return _currency;
    }

    public int getPrice()
    {
        return _price;
    }

    /// <summary>
    /// A kind missing from the table makes the lookup throw KeyNotFoundException; every getter
    /// below reads the same row.
    /// </summary>
    public string getName()
    {
        return _texts[_type][0];
    }

    public string getDescription()
    {
        return _texts[_type][1];
    }

    public string getSpriteNameOnShop()
    {
        return _texts[_type][2];
    }

    /// <summary>
    /// Currency and price are ignored, and null or a non-Boost gives false; a bought extra-bubbles
    /// boost equals a new one of that kind at any price.
    /// </summary>
    public override bool Equals(object obj)
    {
        Boost other = obj as Boost;
        return other != null && other._type == _type;
    }

    public override int GetHashCode()
    {
        // The kind's number as the hash keeps equal boosts in one bucket.
        return (int)_type;
    }
}
