/*
 * Level-start popup for the selected level. It shows gained stars, fills three boost slots from
 * the level's shop boosts, and lets the player buy or refund boosts before playing. Buying debits
 * currency at once through CommonController and refunding returns it; closing refunds each bought
 * boost except free ones. Play spends one energy, logs bought boosts, blocks input while an energy
 * animation plays, then loads the game scene; with no energy it opens the energy offer instead.
 * Some levels open a delayed tutorial or get a free boost.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using com.daltarix.madagascar.flurry;

public class WinShop : BaseWindow
{
    public static WinShop runtime;

    [SerializeField] public BaseButton boostInfoBtn;

    public BoostBtn[] boostBtn;
    public List<UISprite> sprites_boostsLocked;

    public List<UILabel> highscoreLabels;

    public UISprite sprite_star1;
    public UISprite sprite_star2;
    public UISprite sprite_star3;

    public BaseButton btnPlay;

    public GameObject go_scoreBoard;
    public GameObject go_Goals;
    public GameObject prefab_energyAnim;
    private GameObject _energyAnim;
    private bool _disabledNativeBack;

    void Awake()
    {
        runtime = this;
    }

    /// <summary>
    /// When CheckerAspectRatio reports either ratio, root is scaled by screen height with a fixed
    /// anchor offset; other screens use the base scaling. A missing root or anchor leaves the scale
    /// untouched.
    /// </summary>
    protected override void setUpScale()
    {
        if (CheckerAspectRatio.isThreeByFour() || CheckerAspectRatio.isTwoByThree())
        {
            Transform root = transform.FindChild("root");
            if (root == null)
            {
                return;
            }

            UIAnchor uiAnchor = root.GetComponent<UIAnchor>();
            if (uiAnchor == null)
            {
                return;
            }

            // Example: a screen 1140 pixels high gives a coefficient of 2, so root scale becomes
            // 1.
            float coefficientScale = (float)Screen.height / 570;
            uiAnchor.relativeOffset = new Vector2(0, 0.08f);
            root.localScale = new Vector3(0.5f * coefficientScale, 0.5f * coefficientScale, 1);
        }
        else
        {
            base.setUpScale();
        }
    }

    protected override void Start()
    {
        base.Start();
        setUpScale();
        go_scoreBoard.GetComponent<UIAnchor>().enabled = true;
        // Stars fill by count: with 2 gained stars, the first two show star and the third shows
        // empty-star.
        sprite_star1.spriteName = GlobalDataKeeper.runtime.selectedLevel.gainedStars > 0 ? "star" : "empty-star";
        sprite_star2.spriteName = GlobalDataKeeper.runtime.selectedLevel.gainedStars > 1 ? "star" : "empty-star";
        sprite_star3.spriteName = GlobalDataKeeper.runtime.selectedLevel.gainedStars > 2 ? "star" : "empty-star";

        boostBtn.OrderBy(a => a.name);

        btnPlay.setSprite("play-empty");

        List<Boost> levelShopBoosts = GlobalDataKeeper.runtime.selectedLevel.staticInfo.levelShopBoosts;
        // There are always three slots, and missing boosts become BoostEmpty; for example, a level
        // with one shop boost gets two empty slots. Boosts beyond the third are not shown.
        for (int i = 0; i < 3; i++)
        {
            Boost boost;
            if (i >= levelShopBoosts.Count)
            {
                boost = new BoostEmpty();
            }
            else
            {
                boost = levelShopBoosts [i];
            }
            boostBtn [i].init(boost);
        }

        // With no shop boosts, the info button is greyed out and cannot be tapped.
        if (levelShopBoosts.Count == 0)
        {
            boostInfoBtn.collider.enabled = false;
            boostInfoBtn.sprite.color = new Color(0.62f, 0.62f, 0.62f, 1);
        }

        // Bost Free Offer

        int freeIndx = -1;
        // Levels 7, 9 and 11 make slot 0, 1 or 2 free.
        if (GlobalDataKeeper.runtime.selectedLevel.num == 7)
            freeIndx = 0;
        else if (GlobalDataKeeper.runtime.selectedLevel.num == 9)
            freeIndx = 1;
        else if (GlobalDataKeeper.runtime.selectedLevel.num == 11)
            freeIndx = 2;

        if (freeIndx != -1)
        {
            boostBtn [freeIndx].makeFree();
        }
        StartCoroutine(openTutorialDelayed());

    }

    IEnumerator openTutorialDelayed()
    {
        // Levels without a tutorial exit at once; otherwise input is blocked for half a second
        // before the tutorial opens at step 0.
        if (!LastTutorial.haveOnLevel(GlobalDataKeeper.runtime.selectedLevel.num))
        {
            yield break;
        }
        WinMap.runtime.touchBlock.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        WinMap.runtime.touchBlock.SetActive(false);
        LastTutorial.curStep = 0;
        MenuController.runtime.OpenWindow(MenuController.Window.WinTutorial);

    }

    void btnPlayClick(BaseButton btn)
    {
        if (GlobalDataKeeper.runtime.energy > 0)
        {
            for (int i = 0; i < boostBtn.Length; i++)
            {
                if (boostBtn [i].boostBuyed)
                {
                    FlurryHandler.Instance.BuyBoost(boostBtn [i].boostInfo.getType(), "LevelMenu");
                }
            }

            // Energy is taken and fromLevel is set before the delayed load starts.
            GlobalDataKeeper.runtime.energy--;
            GlobalDataKeeper.fromLevel = true;

            StartCoroutine(startGameDelayed());
        }
        else
        {
            WinOutOf.outOfType = WinOutOf.OutOfType.energy;
            MenuController.runtime.OpenWindow(MenuController.Window.WinOutOf);
        }
    }

    IEnumerator startGameDelayed()
    {
        // Escape and touch and mouse input on the UI camera stay off until the animation ends, so
        // no other button acts during it.
        _disabledNativeBack = true;
        UICamera.mainCamera.GetComponent<UICamera>().useTouch = false;
        UICamera.mainCamera.GetComponent<UICamera>().useMouse = false;
        _energyAnim = Instantiate(prefab_energyAnim) as GameObject;
        _energyAnim.transform.parent = transform.FindChild("root");
        _energyAnim.transform.localScale = new Vector3(1.17f, 1.17f, 1f);
        _energyAnim.transform.localPosition = _energyAnim.transform.position + new Vector3(0f, -69f, 0f);
        _energyAnim.animation.Play();
        // Waits one frame per loop while the animation is playing.
        while (_energyAnim.animation.isPlaying)
        {
            yield return true;
        }

        UICamera.mainCamera.GetComponent<UICamera>().useTouch = true;
        UICamera.mainCamera.GetComponent<UICamera>().useMouse = true;
        UIRootScale.isPopUp = false;
        GlobalDataKeeper.runtime.loadLevel("game", true);

    }
    void btnCloseClick(BaseButton btn)
    {
        clearBuyedBoost();
        // Bought boosts are refunded before the window is destroyed.
        Destroy(gameObject);
        MenuController.runtime.openedWindows.Pop();
    }
    void boostClick(BaseButton btn)
    {
        BoostBtn boostBtn = btn.GetComponent<BoostBtn>();
        Boost boost = boostBtn.boostInfo;
        // If the boost is not bought yet and currency suffices, it is ticked and paid for;
        // otherwise the out-of offer opens and the tick stays off. If it is already bought, it is
        // unticked and refunded.
        if (!boostBtn.boostBuyed)
        {
            if (CommonController.Instance.checkCurrencyAmountForBoost(boost))
            {
                //Buy Boost
                boostBtn.switchTickBuying();
                CommonController.Instance.debitCurrencyAmountForBoost(boost);
            }
            else
            {
                CommonController.Instance.showWinOutOf(boost, false);
                return;
            }
        }
        else
        {
            boostBtn.switchTickBuying();
            CommonController.Instance.returningCurrencyAmountForBoost(boost);
        }
    }

    void btnCloseGoalsClick()
    {
        go_Goals.SetActive(false);
    }

    void btnInfoClick(BaseButton btn)
    {
        MenuController.runtime.OpenWindow(MenuController.Window.WinBoostInfo);
    }

    void OpenGoalsList()
    {
        if (WinFeaturedGoals.runtime == null)
        {
            MenuController.runtime.OpenWindow(MenuController.Window.WinFeaturedGoals);
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && MenuController.runtime.openedWindows.Peek() == transform && !_disabledNativeBack)
        {
            btnCloseClick(null);
        }
    }

    void OnDestroy()
    {
        runtime = null;
    }

    private void clearBuyedBoost()
    {
        for (int i = 0; i < boostBtn.Length; i++)
        {
            if (boostBtn [i].boostBuyed)
            {
                boostBtn [i].switchTickBuying();
                // Free boosts are recognised by a price label reading free and are not refunded.
                if (boostBtn [i].price.text != "free")
                {
                    CommonController.Instance.returningCurrencyAmountForBoost(boostBtn [i].boostInfo);   
                }
            }
        }
    }
}
