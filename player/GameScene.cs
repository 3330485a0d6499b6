// The game scene: the field (grid, lemur, bird, queue) in a world of its own under its own camera, the screen's
// buttons and labels under the UI camera, and the scene's pop-ups under its starter, which inits them.
using System.Collections.Generic;
using UnityEngine;

public static class GameScene
{
    public static void Build()
    {
        GameObject camera;
        GameObject root = Ui.Root(out camera);
        camera.tag = "Untagged"; // Camera.main is the field's: score labels keep inside it
        Ui.PopUpLayers(camera);
        // The starter's object holds the pop-ups (it inits its children) and the controllers with no place on screen.
        GameSceneStarter starter = Ui.Add<GameSceneStarter>(root, "GameSceneStarter");
        popUps(starter);

        // The field in UI units, 20 world units a screen high (shots fly 18 a second), away from the UI's world.
        GameObject field = Ui.Child(null, "Field");
        field.transform.position = new Vector3(100, 0, 0);
        field.transform.localScale = Vector3.one * (20f / GameScreenConsts.HeightScene);
        Camera fieldCamera = Ui.Add<Camera>(field, "Camera");
        fieldCamera.orthographicSize = 10f;
        fieldCamera.tag = "MainCamera";

        GridScroller scroller = starter.gridScroller = field.AddComponent<GridScroller>();
        scroller.CommonParent = Ui.Child(field, "CommonParent");
        BubblesGridController grid = starter.gridController = Ui.Add<BubblesGridController>(scroller.CommonParent, "Grid");
        scroller.GridObject = grid.gameObject;
        scroller.BottomObjects = Ui.Child(scroller.CommonParent, "BottomObjects");
        // Blocks the field while a level ends; on the grid's own (Default) layer.
        grid._collider = grid.gameObject.AddComponent<BoxCollider>();
        grid._collider.size = new Vector3(PopUpConsts.WidthScene, PopUpConsts.HeightScene, 1) / GameScreenConsts.ScaleBubbleGrid;
        grid._collider.enabled = false;
        // In grid units: from the top of row 0's bubbles up, wider than the grid.
        box(grid.gameObject, "Roof", "Roof", 0, GameScreenConsts.DiameterBubble / 2 + 50, 2000, 100);

        // The lemur at the aiming point once the grid has scrolled down; shots leave from 60 above its centre.
        LemurController lemur = starter.lemurController = Ui.Add<LemurController>(scroller.BottomObjects, "Lemur");
        IdleVisual idle = lemur.idleVisual = Ui.Add<IdleVisual>(lemur.gameObject, "idle");
        idle.gameObject.AddComponent<UIPanel>();
        idle.lemureSprite = Ui.Sprite(idle.gameObject, "lemur", "Game-lemur");
        idle.hands = Ui.Add<TweenPosition>(idle.gameObject, "hands").gameObject;
        lemur.winVisual = Ui.Sprite(lemur.gameObject, "win", "Game-lemur-win").gameObject;
        lemur.winVisual.SetActive(false);
        lemur.loseVisual = Ui.Sprite(lemur.gameObject, "lose", "Game-lemur-lose").gameObject;
        lemur.loseVisual.SetActive(false);
        TouchController touch = starter.touchController = starter.gameObject.AddComponent<TouchController>();
        touch.aimingController = Ui.Add<AimingController>(lemur.gameObject, "aiming");
        touch.aimingController.camera = fieldCamera;
        touch.shotStart = Ui.At(Ui.Child(lemur.gameObject, "shotStart").transform, 0, GameScreenConsts.DistanceBetweenAimingPointAndLemur);
        starter.queueBubbles = Ui.Add<QueueBubbles>(lemur.gameObject, "queue");
        BirdController bird = starter.birdController = Ui.At(Ui.Add<BirdController>(scroller.BottomObjects, "Bird"), -200, 0);

        Transform falling = field.AddComponent<GameObjectStorages>().FallingBubblesParent = Ui.Child(field, "FallingBubbles").transform;
        box(falling.gameObject, "leftWallsCollider", "Walls", -308, 0, 40, 3000);
        box(falling.gameObject, "rightWallsCollider", "Walls", 308, 0, 40, 3000);
        box(falling.gameObject, "FallingDestroyer", "FallingDestroyer", 0, -700, 2000, 100);
        field.AddComponent<PrefabsStorage>().AimDot = Engine.Asset(() => Ui.Sprite(null, "AimDot", "").gameObject);

        // The screen over the field: score, strike, goal reminder, the pause and undo buttons and the boost wheel.
        // Behind the first pop-up layer's touch block (z 20), as the pop-ups open over it.
        GameObject hud = Ui.Child(camera, "Hud");
        hud.transform.localPosition = new Vector3(0, 0, 30);
        Ui.At(Ui.Add<ScoreController>(hud, "score"), 0, 470);
        starter.scoreStriker = Ui.Add<ScoreStriker>(hud, "strike");
        starter.goalsReminderController = Ui.Add<GoalsReminderController>(hud, "goals");
        GoalsReminder reminder = starter.goalsReminderController.reminder = starter.Pause.goalsReminder = Ui.At(Ui.Add<GoalsReminder>(hud, "GoalsReminder"), 0, 300);
        reminder.gameObject.AddComponent<UIPanel>();
        reminder.gameObject.SetActive(false);
        GameObject pause = Ui.At(Ui.Button<pauseButton>(hud, "btnPause", "Game-pause"), 230, 460).gameObject;
        Wheel wheel = starter.wheel = Ui.At(Ui.Button<Wheel>(hud, "btnWheel", "Game-wheel"), 230, -440);
        bird.buttons = new[] { pause, wheel.gameObject };
        wheel.touchController = touch;
        wheel.slots = new GameObject[10];
        for (int i = 0; i < wheel.slots.Length; i++) wheel.slots[i] = Ui.At(Ui.Button<UIButtonMessage>(wheel.gameObject, "slot_" + (i + 1), ""), 0, 80 * (i + 1)).gameObject;
        wheel.boostPopup = boostPopup(hud);

        starter.undoController = starter.gameObject.AddComponent<UndoController>();
        UIButtonMessage undo = Ui.At(Ui.Button<UIButtonMessage>(hud, "btnUndo", "Game-undo"), 110, 460);
        undo.target = starter.gameObject;
        undo.functionName = "undo";
        starter.gameObject.AddComponent<GoalsController>();
        starter.gameObject.AddComponent<MenuController>();
        // Not on the starter, which would get blank pop-ups for its null fields.
        Engine.FillBlanks(field);
        Engine.FillBlanks(hud);
        foreach (AbstractPopUp popUp in starter.GetComponentsInChildren<AbstractPopUp>(true)) Engine.FillBlanks(popUp.gameObject);
        Ui.Child(null, "NativeBackManager").AddComponent<NativeBackManager>();
    }

    /// <summary>The pop-ups the game scene opens (no EnergyShop: nothing here opens it).</summary>
    static void popUps(GameSceneStarter starter)
    {
        GameObject go = starter.gameObject;
        starter.Pause = Ui.ClosablePopUp<PausePopUp>(go, "Pause");
        Ui.Button(starter.Pause, "btnReplay", 0, 100, "Pause-replay", "Replay");
        Ui.Button(starter.Pause, "btnMap", 0, 0, "Pause-map", "Map");
        Ui.Button(starter.Pause, "btnSetting", 0, -100, "Pause-settings", "Settings");

        WinLosePopUp winLose = starter.WinLose = Ui.ClosablePopUp<WinLosePopUp>(go, "WinLose");
        winLose.sprite_stars = new UISprite[3];
        for (int s = 0; s < 3; s++)
        {
            winLose.sprite_stars[s] = Ui.At(Ui.Sprite(winLose.gameObject, "star" + (s + 1), ""), -120 + 120 * s, 250);
            winLose.sprite_stars[s].gameObject.AddComponent<TweenScale>().enabled = false;
        }
        winLose.animationScore = Ui.At(Ui.Label(winLose.gameObject, "score", ""), 0, 100).gameObject.AddComponent<WinLoseLabelAnimation>();
        winLose.animationBananas = Ui.At(Ui.Label(winLose.gameObject, "bananas", ""), 0, 0).gameObject.AddComponent<WinLoseLabelAnimation>();
        winLose.btnRepeat = Ui.Button(winLose, "btnRepeat", -150, -250, "WinLose-repeat", "Repeat");
        winLose.btnNext = Ui.Button(winLose, "btnNext", 150, -250, "WinLose-next", "Next");

        starter.OutOfBubbles = Ui.ClosablePopUp<OutOfBubblesPopUp>(go, "OutOfBubbles");
        Ui.Button(starter.OutOfBubbles, "btnBuy", 0, -200, "OutOfBubbles-buy", "+" + GameScreenConsts.CountExtraBubble);
        starter.LoseMessage = Ui.ClosablePopUp<LoseMessagePopUp>(go, "LoseMessage");

        starter.CurrencyShop = Ui.CurrencyShop(go);
        starter.OutOf = Ui.OutOf(go);

        SettingPopUp setting = starter.Setting = Ui.ClosablePopUp<SettingPopUp>(go, "Setting");
        setting.btnSound = Ui.Button(setting, "btnSound", 0, 100, "Settings-sound");
        setting.btnAlert = Ui.Button(setting, "btnAlert", 0, 0, "Settings-alert");
        setting.labelFb = Ui.Button(setting, "btnFb", 0, -100, "Settings-facebook", "SIGN IN").GetComponentsInChildren<UILabel>(true)[0];

        starter.Bubbling = Ui.PopUp<BubblingPopUp>(go, "Bubbling");
        Ui.Sprite(starter.Bubbling.gameObject, "bubble", "Bubbling-bubble");
        Ui.Label(starter.Bubbling.gameObject, "label", "Loading...");
    }

    /// <summary>The wheel's offer of one boost, inactive until a slot is chosen; its buttons message it.</summary>
    static IngameBoostPopup boostPopup(GameObject hud)
    {
        IngameBoostPopup popup = Ui.Add<IngameBoostPopup>(hud, "IngameBoostPopup");
        popup.gameObject.SetActive(false);
        string[,] buttons = { { "btnBuy", "BuyButtonClicked", "Buy" }, { "btnAdd", "btnAddClick", "+" }, { "btnClose", "ClosePopUp", null } };
        for (int i = 0; i < 3; i++)
        {
            UIButtonMessage message = Ui.At(Ui.Button<UIButtonMessage>(popup.gameObject, buttons[i, 0], "Ingame-" + buttons[i, 0], buttons[i, 2]), -150 + 150 * i, -150);
            message.target = popup.gameObject;
            message.functionName = buttons[i, 1];
        }
        return popup;
    }

    static void box(GameObject parent, string name, string layer, float x, float y, float width, float height)
    {
        BoxCollider box = Ui.At(Ui.Add<BoxCollider>(parent, name), x, y);
        box.gameObject.layer = LayerMask.NameToLayer(layer);
        box.size = new Vector3(width, height, 1);
    }
}
