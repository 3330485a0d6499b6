/*
 * Offer popup for when the player lacks bananas, gems or energy. Callers set the static outOfType,
 * offer counts, prices and purchase callbacks before opening it, and Awake reads them once to show
 * the matching panel. Banana and gem buys map the shown count back to an index in purchasesInfo,
 * pass it to the callback, then close. Energy is paid for in gems: with too few gems the window
 * opens a gem offer over itself; otherwise an icon flies to the map's energy label and the gems
 * are charged when the flight ends.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using com.daltarix.madagascar.flurry;
using com.daltarix.madagascar.inapps;

public class WinOutOf : BaseWindow
{
    /// <summary>
    /// Static input for the next window; each instance copies it into _outOfType in Awake.
    /// </summary>
    public static WinOutOf.OutOfType outOfType = OutOfType.bananas;
    public enum OutOfType
    {
        bananas, gems, energy
    }

    public GameObject go_bananas, go_pearls, go_energy;

    public UILabel lbl_offer_count_bananas, lbl_offer_price_bananas;
    public static int offer_count_bananas;
    public static float offer_price_bananas;
    /// <summary>
    /// Takes an index into purchasesInfo.bananasValues, not a count. If it is unset, the buy button
    /// only logs an error and closes.
    /// </summary>
    public static System.Action<int> buyBanannas;

    public UILabel lbl_offer_count_gems, lbl_offer_price_gems;
    public static int offer_count_gems;
    public static float offer_price_gems;
    public static System.Action<int> buyGems;

    public UILabel lbl_offer_price_energy;
    public UILabel lbl_timer_energy;
    public float offer_price_energy;
    public UILabel lbl_count_energy;
    public UISprite energy_icon;

    /// <summary>
    /// Holds every live instance: Awake adds and OnDestroy removes. Two can be open at once when
    /// the energy offer opens a gem offer.
    /// </summary>
    public static List<WinOutOf> runtime = new List<WinOutOf>();

    /// <summary> The type this window opened with; outOfType may change while it is open. </summary>
    private OutOfType _outOfType;

    void Awake()
    {
        _outOfType = outOfType;
        if (outOfType == OutOfType.bananas)
        {
            go_bananas.SetActive(true);
            lbl_offer_count_bananas.text = offer_count_bananas.ToString();
            lbl_offer_price_bananas.text = offer_price_bananas.ToString("F2") + "$";
        }
        else if (outOfType == OutOfType.gems)
        {
            go_pearls.SetActive(true);
            lbl_offer_count_gems.text = offer_count_gems.ToString();
            lbl_offer_price_gems.text = offer_price_gems.ToString("F2") + "$";
        }
        else if (outOfType == OutOfType.energy)
        {
            go_energy.SetActive(true);

            // The energy price in gems is fixed here, replacing any inspector value.
            offer_price_energy = 20;
            lbl_offer_price_energy.text = offer_price_energy.ToString("F0");
        }
        runtime.Add(this);
    }

    protected override void Start()
    {
        base.Start();
        setUpScale();
    }

    void btn_BuyBananasClicked()
    {
        if (buyBanannas == null)
        {
            Debug.LogError("NOT CHOOSED PRICE BANANAS");
        }
        else
        {
            // Parsing works because Awake wrote this label from an int. For example, a label of
            // 500 selects the first bananasValues entry equal to 500.
            int buy_bananas_count = int.Parse(lbl_offer_count_bananas.text);

            int index = -1;
            for (int i = 0; i < purchasesInfo.bananasValues.Length; i++)
            {
                if (purchasesInfo.bananasValues[i] == buy_bananas_count)
                {
                    index = i;
                    break;
                }
            }

            if (index == -1)
            {
                Debug.LogError("NOT FOUND INDEX FOR PURCHASE");
            }
            else
            {
                buyBanannas(index);
            }
        }
        btnCloseClick(null);
    }

    void btn_BuyGemsClicked()
    {
        if (buyGems == null)
        {
            Debug.LogError("NOT CHOOSED PRICE GEMS");
        }
        else
        {
            int buy_gems_count = int.Parse(lbl_offer_count_gems.text);

            int index = -1;
            for (int i = 0; i < purchasesInfo.gemsValues.Length; i++)
            {
                if (purchasesInfo.gemsValues[i] == buy_gems_count)
                {
                    index = i;
                    break;
                }
            }

            if (index == -1)
            {
                Debug.LogError("NOT FOUND INDEX FOR PURCHASE");
            }
            else
            {
                buyGems(index);
            }
        }
        btnCloseClick(null);
    }

    void btn_BuyEnergyClicked()
    {
        // With too few gems, the statics are switched to a gem offer built from the first gem
        // pack, which opens as a popup while this window stays open.
        if (GlobalDataKeeper.runtime.gems < offer_price_energy)
        {
            outOfType = OutOfType.gems;
            buyGems = OpenIABHandler.buyJewel;
            offer_count_gems = purchasesInfo.gemsValues[0];
            offer_price_gems = purchasesInfo.gemsPrices[0];
            MenuController.runtime.OpenWindow(MenuController.Window.WinOutOf, popUp: true);
        }
        else
        {
            WinMap.runtime.touchBlock.SetActive(true);
            FlurryHandler.Instance.BuyEnergy();
            startEnergyAnimation();
        }	        
    }

    void startEnergyAnimation()
    {
        float time = 0.6f;
        TweenScale.Begin(energy_icon.gameObject, time, energy_icon.transform.localScale / 2);
        TweenPosition tp = TweenPosition.Begin(energy_icon.gameObject, time, WinMap.runtime.lbl_energy.transform.localPosition);
        tp.method = UITweener.Method.EaseIn;

        // Reparenting puts the icon in the same local space as the energy label. The scale is
        // saved and restored around the parent change, and from/to are set afterwards so both use
        // the new space.
        Vector3 localScale = energy_icon.transform.localScale;
        energy_icon.transform.parent = WinMap.runtime.lbl_energy.transform.parent;
        tp.to = WinMap.runtime.lbl_energy.transform.localPosition - new Vector3(50f, 0, 0);
        tp.from = energy_icon.transform.localPosition;
        energy_icon.transform.localScale = localScale;
        // The tween calls this method by name on this object when it finishes, so the string must
        // match the method name exactly.
        tp.callWhenFinished = "endEnergyAnimatiuon";
        tp.eventReceiver = gameObject;
    }

    void endEnergyAnimatiuon()
    {
        Destroy(energy_icon.gameObject);
        // Energy is refilled to 5 and the fixed gem price is charged only once the animation ends.
        GlobalDataKeeper.runtime.energy = 5;
        GlobalDataKeeper.runtime.gems -= (int)offer_price_energy;
        WinMap.runtime.touchBlock.SetActive(false);
        btnCloseClick(null);
    }



    void Update()
    {
        if (_outOfType == OutOfType.energy)
        {
            // Time left is the recharge interval minus the time since the last gain; only the
            // minute and second parts are displayed.
            int minutes = GlobalDataKeeper.runtime.time_energyRecharge.Subtract(DateTime.Now.Subtract(GlobalDataKeeper.runtime.time_lastEnergyGain)).Minutes;
            int seconds = GlobalDataKeeper.runtime.time_energyRecharge.Subtract(DateTime.Now.Subtract(GlobalDataKeeper.runtime.time_lastEnergyGain)).Seconds;
            int hours = GlobalDataKeeper.runtime.time_energyRecharge.Subtract(DateTime.Now.Subtract(GlobalDataKeeper.runtime.time_lastEnergyGain)).Hours;
            // At exact whole hours the minute part reads 0, so 60 is shown instead; for example,
            // 1:00:00 left displays 60:00.
            if (minutes == 0 && seconds == 0 && hours != 0)
            {
                minutes = 60;
            }
            lbl_timer_energy.text = "+1 in " + minutes.ToString("D2") + ":" + seconds.ToString("D2");
        }

        lbl_count_energy.text = "You Have\n" + GlobalDataKeeper.runtime.energy.ToString() + "/5";
    }

    public void ClosePopUp()
    {
        btnCloseClick(null);
    }
    void btnCloseClick(BaseButton btn)
    {
        MenuController.runtime.openedWindows.Pop();
        Destroy(gameObject);
    }

    void OnDestroy()
    {
        runtime.Remove(this);
    }
}
