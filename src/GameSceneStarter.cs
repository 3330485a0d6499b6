using System.Collections.Generic;
using UnityEngine;
using com.daltarix.madagascar.flurry;

/// <summary>
/// Starts the game scene: on Awake it forgets the pop-ups of the scene before, wires the show and
/// hide events of this scene's pop-ups and inits them (as WinMapSceneStarter does for the map); on
/// Start it builds the selected level, scrolls down to the lemur and lets it shoot.
/// </summary>
public class GameSceneStarter : MonoBehaviour
{
    public PausePopUp Pause;
    public WinLosePopUp WinLose;
    public OutOfBubblesPopUp OutOfBubbles;
    public LoseMessagePopUp LoseMessage;
    public CurrencyShopPopUp CurrencyShop;
    public OutOfPopUp OutOf;
    public SettingPopUp Setting;
    public BubblingPopUp Bubbling;

    public BubblesGridController gridController;
    public GridScroller gridScroller;
    public LemurController lemurController;
    public BirdController birdController;
    public QueueBubbles queueBubbles;
    public ScoreStriker scoreStriker;
    public UndoController undoController;
    public GoalsReminderController goalsReminderController;
    public TouchController touchController;
    public Wheel wheel;

    private Dictionary<string, AbstractPopUp> _popUps = new Dictionary<string, AbstractPopUp>();

    void Awake()
    {
        PopUpManager.clear();
        addPopUp("Pause", Pause);
        addPopUp("WinLose", WinLose);
        addPopUp("OutOfBubbles", OutOfBubbles);
        addPopUp("LoseMessage", LoseMessage);
        addPopUp("CurrencyShop", CurrencyShop);
        addPopUp("OutOf", OutOf);
        addPopUp("Setting", Setting);
        addPopUp("Bubbling", Bubbling);

        // Inactive pop-ups are included: hidden ones need init too.
        foreach (AbstractPopUp popUp in GetComponentsInChildren<AbstractPopUp>(true))
        {
            popUp.init();
        }
    }

    private void addPopUp(string id, AbstractPopUp popUp)
    {
        _popUps[id] = popUp;
        EventDispatcher.Instance.AddEventHandler("ShowPopUp" + id, popUp.show);
        EventDispatcher.Instance.AddEventHandler("HidePopUp" + id, popUp.hide);
    }

    void Start()
    {
        CounterTypes counterTypes = new CounterTypes();
        gridController.init(lemurController, birdController, gridScroller, queueBubbles, counterTypes,
                            scoreStriker, undoController, goalsReminderController);
        gridScroller.init(gridController);
        birdController.init(gridController.GetComponent<BubbleCreator>());
        undoController.init(gridController);
        touchController.init(gridController, queueBubbles, lemurController, birdController, undoController);
        wheel.init(birdController, queueBubbles);

        FlurryHandler.Instance.startGameScene(birdController, counterTypes);
        SoundController.PlayLevelMusic();
        gridScroller.scrollDown(lemurController.ActiveLemur);
    }

    void OnDestroy()
    {
        // The pop-ups may be destroyed already; their handlers go all the same.
        foreach (KeyValuePair<string, AbstractPopUp> popUp in _popUps)
        {
            EventDispatcher.Instance.RemoveEventHandler("ShowPopUp" + popUp.Key, popUp.Value.show);
            EventDispatcher.Instance.RemoveEventHandler("HidePopUp" + popUp.Key, popUp.Value.hide);
        }
        FlurryHandler.Instance.endGameScene();
        // Boosts are bought for one play; the next play buys its own.
        GlobalDataKeeper.runtime.selectedLevel.buyedBoosts.Clear();
    }
}
