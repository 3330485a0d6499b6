using UnityEngine;

public static class GameScene
{
    const float S = 20f / 1024f;
    public static GameObject fieldCam;

    static T comp<T>(GameObject parent, string name, Vector3 pos) where T : Component
    {
        GameObject go = Ui.Child(parent, name);
        go.transform.localPosition = pos;
        return go.AddComponent<T>();
    }

    static BoxCollider box(GameObject parent, string name, string layer, Vector3 pos, Vector3 size)
    {
        GameObject go = Ui.Child(parent, name);
        go.layer = LayerMask.NameToLayer(layer);
        go.transform.localPosition = pos;
        BoxCollider c = go.AddComponent<BoxCollider>();
        c.size = size;
        return c;
    }

    static UISprite star(GameObject p, string n) { UISprite s = Ui.Sprite(p, n, ""); s.gameObject.AddComponent<TweenScale>().enabled = false; return s; }

    public static void Build()
    {
        GameObject camera;
        GameObject root = Ui.Root(out camera);
        Ui.PopUpLayers(camera);
        GameObject starterGo = Ui.Child(root, "GameSceneStarter");
        GameSceneStarter starter = starterGo.AddComponent<GameSceneStarter>();
        root.AddComponent<MenuController>();

        starter.Pause = Ui.PopUp<PausePopUp>(starterGo, "Pause");
        starter.WinLose = Ui.PopUp<WinLosePopUp>(starterGo, "WinLose");
        starter.WinLose.sprite_stars = new[] { star(starter.WinLose.gameObject, "s1"), star(starter.WinLose.gameObject, "s2"), star(starter.WinLose.gameObject, "s3") };
        Ui.Button<PopUpBaseButton>(starter.WinLose.gameObject, "btnClose", "x");
        starter.WinLose.btnNext = Ui.Button<PopUpBaseButton>(starter.WinLose.gameObject, "btnNext", "n");
        starter.WinLose.btnRepeat = Ui.Button<PopUpBaseButton>(starter.WinLose.gameObject, "btnRepeat", "r");
        starter.WinLose.btnRepeat.transform.localPosition = new Vector3(-200, -200, 0);
        starter.WinLose.btnNext.transform.localPosition = new Vector3(200, -200, 0);
        starter.OutOfBubbles = Ui.PopUp<OutOfBubblesPopUp>(starterGo, "OutOfBubbles");
        Ui.Button<PopUpBaseButton>(starter.OutOfBubbles.gameObject, "btnBuy", "buy");
        Ui.Button<PopUpBaseButton>(starter.OutOfBubbles.gameObject, "btnClose", "x");
        starter.LoseMessage = Ui.PopUp<LoseMessagePopUp>(starterGo, "LoseMessage");
        starter.Bubbling = Ui.PopUp<BubblingPopUp>(starterGo, "Bubbling");

        // The game field: its own world, 20 units high, seen by its own camera.
        GameObject field = Ui.Child(null, "Field");
        field.transform.position = new Vector3(100, 0, 0);
        field.transform.localScale = new Vector3(S, S, S);
        fieldCam = Ui.Child(null, "FieldCamera");
        fieldCam.transform.position = new Vector3(100, 0, -10);
        Camera fc = fieldCam.AddComponent<Camera>();
        fc.orthographicSize = 10f;

        GameObject common = Ui.Child(field, "CommonParent");
        GameObject grid = Ui.Child(common, "Grid");
        BubblesGridController gridController = grid.AddComponent<BubblesGridController>();
        gridController._collider = grid.AddComponent<BoxCollider>();
        gridController._collider.size = new Vector3(1000, 2000, 1);
        gridController._collider.enabled = false;
        box(grid, "Roof", "Roof", new Vector3(0, 84, 0), new Vector3(700, 60, 1));
        GameObject bottom = Ui.Child(common, "BottomObjects");
        GridScroller scroller = field.AddComponent<GridScroller>();
        scroller.CommonParent = common; scroller.GridObject = grid; scroller.BottomObjects = bottom;

        LemurController lemur = comp<LemurController>(bottom, "Lemur", Vector3.zero);
        IdleVisual idle = comp<IdleVisual>(lemur.gameObject, "Idle", Vector3.zero);
        lemur.idleVisual = idle;
        idle.lemureSprite = Ui.Sprite(idle.gameObject, "lemur", "lemur_idle");
        idle.gameObject.AddComponent<UIPanel>();
        idle.hands = Ui.Child(idle.gameObject, "hands");
        idle.hands.AddComponent<TweenPosition>().enabled = false;
        lemur.winVisual = Ui.Sprite(lemur.gameObject, "win", "lemur_win").gameObject;
        lemur.loseVisual = Ui.Sprite(lemur.gameObject, "lose", "lemur_lose").gameObject;
        AimingController aiming = comp<AimingController>(lemur.gameObject, "Aiming", Vector3.zero);
        aiming.camera = fc;
        GameObject shotStart = Ui.Child(lemur.gameObject, "ShotStart");
        shotStart.transform.localPosition = new Vector3(0, 60, 0);

        BirdController bird = comp<BirdController>(bottom, "Bird", new Vector3(-200, 0, 0));
        bird.labelCount = Ui.Label(bird.gameObject, "count", "");
        bird.labelDelta = Ui.Label(bird.gameObject, "delta", "");
        QueueBubbles queue = comp<QueueBubbles>(bottom, "Queue", Vector3.zero);
        queue.current = Ui.Sprite(queue.gameObject, "current", "");
        queue.next = Ui.Sprite(queue.gameObject, "next", "");

        GameObject falling = Ui.Child(field, "FallingBubbles");
        GameObjectStorages storages = field.AddComponent<GameObjectStorages>();
        storages.FallingBubblesParent = falling.transform;
        box(falling, "leftWallsCollider", "Walls", new Vector3(-320, 0, 0), new Vector3(40, 3000, 1));
        box(falling, "rightWallsCollider", "Walls", new Vector3(320, 0, 0), new Vector3(40, 3000, 1));
        box(falling, "FallingDestroyer", "FallingDestroyer", new Vector3(0, -700, 0), new Vector3(2000, 100, 1));
        PrefabsStorage prefabs = field.AddComponent<PrefabsStorage>();
        prefabs.AimDot = Engine.Asset(() => { var d = new GameObject("AimDot"); d.AddComponent<UISprite>(); return d; });

        ScoreController score = root.AddComponent<ScoreController>();
        score.labelScore = Ui.Label(root, "score", "");
        root.AddComponent<GoalsController>();
        GoalsReminderController reminder = root.AddComponent<GoalsReminderController>();
        reminder.reminder = comp<GoalsReminder>(root, "GoalsReminder", Vector3.zero);
        reminder.reminder.labelGoal = Ui.Label(reminder.reminder.gameObject, "goal", "");
        reminder.reminder.labelProgress = Ui.Label(reminder.reminder.gameObject, "progress", "");
        starter.Pause.goalsReminder = reminder.reminder;
        ScoreStriker striker = root.AddComponent<ScoreStriker>();
        striker.label = Ui.Label(root, "strike", "");
        UndoController undo = root.AddComponent<UndoController>();
        TouchController touch = root.AddComponent<TouchController>();
        touch.aimingController = aiming; touch.shotStart = shotStart.transform;

        Wheel wheel = Ui.Button<Wheel>(root, "btnWheel", "wheel");
        wheel.transform.localPosition = new Vector3(250, -450, 0);
        wheel.touchController = touch;
        wheel.slots = new GameObject[3];
        for (int i = 0; i < 3; i++) { wheel.slots[i] = Ui.Button<Transform>(wheel.gameObject, "slot" + i, "").gameObject; wheel.slots[i].transform.localPosition = new Vector3(0, 80 * (i + 1), 0); }
        IngameBoostPopup popup = comp<IngameBoostPopup>(root, "IngameBoostPopup", Vector3.zero);
        popup.gameObject.SetActive(false);
        wheel.boostPopup = popup;
        GameObject pause = Ui.Button<pauseButton>(root, "btnPause", "pause").gameObject;
        pause.transform.localPosition = new Vector3(300, 480, 0);
        bird.buttons = new[] { wheel.gameObject, pause };

        starter.gridController = gridController; starter.gridScroller = scroller; starter.lemurController = lemur;
        starter.birdController = bird; starter.queueBubbles = queue; starter.scoreStriker = striker; starter.undoController = undo;
        starter.goalsReminderController = reminder; starter.touchController = touch; starter.wheel = wheel;
        starter.OutOfBubbles.labelTimer = Ui.Label(starter.OutOfBubbles.gameObject, "timer", "");
        starter.LoseMessage.labelMessage = Ui.Label(starter.LoseMessage.gameObject, "message", "");
        starter.WinLose.animationScore = Ui.Label(starter.WinLose.gameObject, "score", "").gameObject.AddComponent<WinLoseLabelAnimation>();
        starter.WinLose.animationBananas = Ui.Label(starter.WinLose.gameObject, "bananas", "").gameObject.AddComponent<WinLoseLabelAnimation>();
        Engine.FillBlanks(starter.WinLose.gameObject);
        Engine.FillBlanks(popup.gameObject);
    }
}
