using UnityEngine;

/// <summary>
/// The in-game boost wheel: a click on it opens or closes its slots, one boost each; a click on a
/// slot offers that boost in the in-game boost pop-up, which calls onBuyBoost once it is paid.
/// A boost that lasts the whole level is offered only while not bought.
/// </summary>
public class Wheel : MonoBehaviour
{
    /// <summary> Prices as the level shops ask them. </summary>
    private static readonly Boost[] Offers =
    {
        BoostFactory.createBoost(BoostInfo.Type.B_EXTRA_BUBBLES, BoostInfo.CurrencyType.Gems, 8),
        BoostFactory.createBoost(BoostInfo.Type.B_RAINBOW, BoostInfo.CurrencyType.Gems, 10),
        BoostFactory.createBoost(BoostInfo.Type.B_BOMB, BoostInfo.CurrencyType.Gems, 12),
        BoostFactory.createBoost(BoostInfo.Type.B_STONE_BREAKER, BoostInfo.CurrencyType.Bananas, 600),
        BoostFactory.createBoost(BoostInfo.Type.B_LONG_LINE, BoostInfo.CurrencyType.Bananas, 500),
        BoostFactory.createBoost(BoostInfo.Type.B_SUPER_SCORER, BoostInfo.CurrencyType.Gems, 12),
        BoostFactory.createBoost(BoostInfo.Type.B_ANTITOXIN, BoostInfo.CurrencyType.Bananas, 400),
        BoostFactory.createBoost(BoostInfo.Type.B_ANTI_BATS, BoostInfo.CurrencyType.Bananas, 400),
        BoostFactory.createBoost(BoostInfo.Type.B_DOOM_PROOF, BoostInfo.CurrencyType.Gems, 10),
        BoostFactory.createBoost(BoostInfo.Type.B_BABY_BARRIER, BoostInfo.CurrencyType.Gems, 10)
    };

    public IngameBoostPopup boostPopup;
    public TouchController touchController;
    /// <summary> Buttons (collider and UISprite) for the boosts, in the order of Offers; extra slots stay hidden. </summary>
    public GameObject[] slots;

    private BirdController _birdController;
    private QueueBubbles _queueBubbles;

    public void init(BirdController birdController, QueueBubbles queueBubbles)
    {
        _birdController = birdController;
        _queueBubbles = queueBubbles;
        for (int i = 0; i < slots.Length && i < Offers.Length; i++)
        {
            slots[i].GetComponent<UISprite>().spriteName = Offers[i].getSpriteNameOnShop();
            UIButtonMessage message = slots[i].GetComponent<UIButtonMessage>();
            message.target = gameObject;
            message.functionName = "slotClick";
        }
        showSlots(false);
    }

    void OnClick()
    {
        SoundController.SoundPlay("menu_button", false, false);
        showSlots(!isOpen());
    }

    private void slotClick(GameObject slot)
    {
        Boost boost = Offers[System.Array.IndexOf(slots, slot)];
        showSlots(false);
        if (!isConsumable(boost) && BoostController.boostIsBought(boost.getType()))
        {
            SoundController.SoundPlay("negative", false, false);
            return;
        }
        boostPopup.init(boost, touchController, boost.getSpriteNameOnShop(), this);
    }

    /// <summary> The boost has been paid: it is bought for this level and takes effect at once. </summary>
    public void onBuyBoost(Boost boost)
    {
        GlobalDataKeeper.runtime.selectedLevel.buyedBoosts.Add(boost);
        BoostController.refreshBoosts();
        if (boost.getType() == BoostInfo.Type.B_EXTRA_BUBBLES)
        {
            _birdController.addExtraBubbles(GameScreenConsts.CountExtraBubble);
        }
        int special = QueueBubbles.getSpecialBubble(boost.getType());
        if (special != -1)
        {
            _queueBubbles.addSpecial(special);
        }
    }

    /// <summary> Extra bubbles and the special bubbles can be bought again. </summary>
    private static bool isConsumable(Boost boost)
    {
        return boost.getType() == BoostInfo.Type.B_EXTRA_BUBBLES || QueueBubbles.getSpecialBubble(boost.getType()) != -1;
    }

    private bool isOpen()
    {
        return slots.Length > 0 && slots[0].activeSelf;
    }

    private void showSlots(bool show)
    {
        for (int i = 0; i < slots.Length; i++)
        {
            slots[i].SetActive(show && i < Offers.Length);
        }
    }
}
