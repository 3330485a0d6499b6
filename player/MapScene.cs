// The map scene: the islands map with its own camera, the interface bar, the pop-ups opened over the map, and the
// scene's starters (WinMapSceneStarter and MapScenePopUpHelper) on the UI root.
using System.Collections.Generic;
using UnityEngine;

public static class MapScene
{
    /// <summary>
    /// Order matters: the interface bar is built before the level shop, tutorial and goals-complete
    /// pop-ups because each reads objects out of it, and the tutorial also reads the level shop's
    /// boost slots, so it must follow levelShop.
    /// </summary>
    public static void Build()
    {
        GameObject camera;
        GameObject root = Ui.Root(out camera);
        Ui.PopUpLayers(camera);
        MapScenePopUpHelper helper = root.AddComponent<MapScenePopUpHelper>();
        WinMapSceneStarter starter = root.AddComponent<WinMapSceneStarter>();
        // The avatar prefab is registered under its resource path; it is a background sprite with
        // an avatar texture over it.
        Engine.RegisterPrefab("Prefabs/Interface/PlayerAvatar", () =>
        {
            var avatar = new GameObject("PlayerAvatar");
            Ui.Sprite(avatar, "bg", "icon-user-bg");
            Ui.Add<UITexture>(avatar, "avatar");
            return avatar;
        });
        // One goal item prefab, built by goalItem with no parent, is shared by the interface's
        // goals list and the goals-complete animator.
        GameObject goalItemPrefab = Engine.Asset(() => goalItem(null, "GoalItem").gameObject);

        // The map is made under root rather than under camera like the pop-ups, and gets its own
        // camera in map.
        starter.Map = map(root);
        helper.Interface = interfaceBar(camera, goalItemPrefab);
        helper.LevelPack = levelPack(camera);
        helper.LevelShop = levelShop(camera, helper.Interface);
        helper.BoostsInfo = boostsInfo(camera);

        helper.EnergyShop = Ui.ClosablePopUp<EnergyShopPopUp>(camera, "EnergyShop");
        Ui.Button(helper.EnergyShop, "btnRefill", 0, -200, "EnergyShop-refill", "Refill");


        helper.OutOf = Ui.OutOf(camera);

        // Rate-it carries its message and two buttons stacked at y -100 and -200.
        helper.RateIt = Ui.ClosablePopUp<RateItPopUp>(camera, "RateIt");
        Ui.Label(helper.RateIt.gameObject, "message", "Enjoying the game? Rate us!");
        Ui.Button(helper.RateIt, "btnRateUs", 0, -100, "RateIt-rate", "Rate us");
        Ui.Button(helper.RateIt, "btnLater", 0, -200, "RateIt-later", "Later");

        helper.NewLink = Ui.ClosablePopUp<NewLinkPopUp>(camera, "NewLink");
        Ui.Button(helper.NewLink, "btnContinue", 0, -100, "NewLink-continue", "Continue");
        // Only the sign-in button is stored on the pop-up; the continue button is built but its
        // reference is dropped.
        helper.NewLink.btnFBLogin = Ui.Button(helper.NewLink, "btnFBLogin", 0, -200, "NewLink-facebook", "Sign in");

        helper.TutorialMap = Ui.ClosablePopUp<TutorialMapPopUp>(camera, "TutorialMap");
        // The tutorial arrow prefab carries its sprite on a child with a ping-pong TweenPosition.
        helper.TutorialMap.prefab_arrow = Engine.Asset(() =>
        {
            var arrow = new GameObject("arrow");
            Ui.Sprite(arrow, "sprite", "Tutorial-arrow").gameObject.AddComponent<TweenPosition>().style = UITweener.Style.PingPong;
            return arrow;
        });
        // The tutorial points at objects of other pop-ups: its own plate, the bar's energy label
        // and the level shop's boost sprites.
        helper.TutorialMap.spritesPlate = new[] { Ui.Sprite(helper.TutorialMap.gameObject, "plate", "Tutorial-plate") };
        helper.TutorialMap.labelEnergy = helper.Interface.trResources.GetComponent<ResourceController>().labelEnergy;
        // ConvertAll maps each LevelShopBoostButton to its _spriteBoost, giving three sprites in
        // slot order, btnBoost_1 first.
        helper.TutorialMap.spritesBoost = System.Array.ConvertAll(helper.LevelShop._levelShopBoostController._boosts, b => b._spriteBoost);
        Ui.Button(helper.TutorialMap, "btnNext", 0, -300, "Tutorial-next", "Next");

        helper.FeaturedGoals = Ui.ClosablePopUp<FeaturedGoalsPopUp>(camera, "FeaturedGoals");
        // Both goal pop-ups get their own row of five key slots at y 250.
        helper.FeaturedGoals.progressKeysPlate = keys(helper.FeaturedGoals.gameObject, 250);
        helper.FeaturedGoals.goalItem = goalItem(helper.FeaturedGoals.gameObject, "goalItem");
        helper.FeaturedGoals.btnFeatureTry = Ui.Button(helper.FeaturedGoals, "btnFeaturedTry", 0, -200, "GoalsFeatured-try", "Try it");

        helper.GoalsComplete = Ui.ClosablePopUp<GoalsCompletePopUp>(camera, "GoalsComplete");
        helper.GoalsComplete.progressKeysPlate = keys(helper.GoalsComplete.gameObject, 250);
        // setUpScale rescales the animator's parent and the clip panel above it.
        GameObject clip = Ui.Child(helper.GoalsComplete.gameObject, "clip");
        clip.AddComponent<UIPanel>();
        // The animator sits at clip/goals/animator, so goals is its parent and the clip panel is
        // the object above that.
        helper.GoalsComplete.competeAnimator = Ui.Add<WinGoalCompleteAnimation>(Ui.Child(clip, "goals"), "animator");
        // It shares the goal prefab and reads the InterfaceGoalsItems that interfaceBar added to
        // the goals list object.
        helper.GoalsComplete.competeAnimator.GoalItemPrefab = goalItemPrefab;
        helper.GoalsComplete.competeAnimator.interfaceGoalsItems = helper.Interface.goalsList.GetComponent<InterfaceGoalsItems>();

        helper.GoalsReward = Ui.ClosablePopUp<GoalsRewardPopUp>(camera, "GoalsReward");

        // The settings pop-up belongs to the starter, not the helper; its three buttons run down
        // from y 100 to -100.
        starter.Setting = Ui.ClosablePopUp<SettingPopUp>(camera, "Setting");
        starter.Setting.btnSound = Ui.Button(starter.Setting, "btnSound", 0, 100, "Settings-sound");
        starter.Setting.btnAlert = Ui.Button(starter.Setting, "btnAlert", 0, 0, "Settings-alert");
        // labelFb is the first UILabel found under the sign-in button, inactive ones included.
        starter.Setting.labelFb = Ui.Button(starter.Setting, "btnFb", 0, -100, "Settings-facebook", "SIGN IN").GetComponentsInChildren<UILabel>(true)[0];

        // The loading pop-up is built the same way as on the boot scene.
        helper.Bubbling = Ui.PopUp<BubblingPopUp>(camera, "Bubbling");
        Ui.Sprite(helper.Bubbling.gameObject, "bubble", "Bubbling-bubble");
        Ui.Label(helper.Bubbling.gameObject, "label", "Loading...");

        // FillBlanks runs once everything above exists; only the shadow and the back manager are
        // added after it.
        Engine.FillBlanks(root);
        shadowMap(starter.Map.gameObject);
        // NativeBackManager gets its own object with a null parent, as on the boot scene.
        Ui.Child(null, "NativeBackManager").AddComponent<NativeBackManager>();
    }

    /// <summary>The map, active from the start: islands, the dots between them, clouds, the head, its camera.</summary>
    static MapPopUp map(GameObject root)
    {
        MapPopUp map = Ui.PopUp<MapPopUp>(root, "Map");
        GameObject go = map.gameObject;
        go.SetActive(true);
        // The map's own camera, which follows the head and zooms; the UI camera and the pop-ups stay.
        map._viewCameraController = Ui.Add<Camera>(root, "MapCamera").gameObject.AddComponent<ViewCameraController>();

        map._levelPacksController = Ui.Add<LevelPacksController>(go, "levelPacks");
        map._dotsController = Ui.Add<DotsController>(go, "dots");
        // Islands are named with two digits from 01, so island 0 is btnLevelPack_01 and island 9
        // is btnLevelPack_10.
        for (int i = 0; i < OverallConsts.CountIsland; i++)
        {
            LevelPackButton pack = Ui.At(Ui.Button<LevelPackButton>(map._levelPacksController.gameObject, "btnLevelPack_" + (i + 1).ToString("D2"), "open"), island(i).x, island(i).y);
            pack._spriteButton = pack.GetComponent<UISprite>();
            pack._labelStars = Ui.Label(Ui.Child(pack.gameObject, "stars"), "label", "");
            pack._friendsAvatars = avatars<FriendsAvatars>(pack.gameObject);
            // The last island has no next one, so it gets no dot: CountIsland islands give
            // CountIsland - 1 dots.
            if (i + 1 == OverallConsts.CountIsland) continue;
            // A dot between two islands: the path points that the head walks through, named path<i>.
            GameObject dot = Ui.Child(map._dotsController.gameObject, "dot_" + (i + 1).ToString("D2"));
            // For i = 0 the dot sits halfway between (-120, -250) and (120, 50), at (0, -100);
            // third is (80, 100), so path1 lands at (-40, -50) and path2 at (40, 50), splitting
            // the gap between the islands into thirds.
            dot.transform.localPosition = (island(i) + island(i + 1)) / 2;
            Vector3 third = (island(i + 1) - island(i)) / 3;
            for (int p = 1; p <= 2; p++) Ui.Sprite(dot, "path" + p, "Map-dot").transform.localPosition = third * (p - 1.5f);
        }
        // One cloud over each area past the first (WinMapAreaController).
        map._cloudsController = Ui.Add<CloundsController>(go, "clouds");
        // areaStarts holds island indices; each cloud is centred in x at that island's height, so
        // cloud_1 sits at island(3).y = 650.
        int[] areaStarts = { 3, 7, 10, 14 };
        for (int i = 0; i < areaStarts.Length; i++) Ui.At(Ui.Sprite(map._cloudsController.gameObject, "cloud_" + (i + 1), "Map-cloud"), 0, island(areaStarts[i]).y);

        // The head carries both icons: PlayerIconController gets fbIcon with its avatar texture
        // and the lemur head sprite.
        GameObject head = Ui.Child(go, "head");
        head.AddComponent<HeadAnimation>();
        PlayerIconController icon = map._playerIconController = head.AddComponent<PlayerIconController>();
        icon.fbIcon = Ui.Add<FBIcon>(head, "fbIcon");
        icon.fbIcon.uiTexture = Ui.Add<UITexture>(icon.fbIcon.gameObject, "avatar");
        icon.lemurIcon = Ui.Sprite(head, "lemurIcon", "Map-lemur-head").gameObject.AddComponent<LemurIcon>();
        return map;
    }

    /// <summary>
    /// Islands zigzag: even indices at x -120, odd at 120, each 300 higher than the last from y
    /// -250, so island(2) is (-120, 350).
    /// </summary>
    static Vector3 island(int i) { return new Vector3(i % 2 == 0 ? -120 : 120, -250 + 300 * i, 0); }

    /// <summary>The map's zoom shadow; made after FillBlanks, which would give its tween a blank event receiver.</summary>
    static void shadowMap(GameObject map)
    {
        GameObject shadow = Ui.Child(map, "shadowMap");
        // The shadow is scaled to the scene width and height from PopUpConsts.
        shadow.transform.localScale = new Vector3(PopUpConsts.WidthScene, PopUpConsts.HeightScene, 1);
        // It starts fully transparent with its alpha tween disabled, so nothing shows until the
        // tween runs.
        shadow.AddComponent<UIPanel>().alpha = 0f;
        shadow.AddComponent<TweenAlpha>().enabled = false;
        shadow.AddComponent<ShadowMap>();
        Ui.Sprite(shadow, "sprite", "shadow");
    }

    /// <summary>The bar over the map: resources, the side buttons and the goals list of a level pack.</summary>
    static InterfacePopUp interfaceBar(GameObject camera, GameObject goalItemPrefab)
    {
        InterfacePopUp bar = Ui.PopUp<InterfacePopUp>(camera, "Interface");
        GameObject go = bar.gameObject;
        // Resources sit at y 460, with the bananas and pearls labels at x -220 and -80 and the
        // energy button at 120.
        ResourceController resources = Ui.At(Ui.Add<ResourceController>(go, "resources"), 0, 460);
        bar.trResources = resources.transform;
        resources.labelBananas = Ui.At(Ui.Label(resources.gameObject, "bananas", ""), -220, 0);
        resources.labelJewels = Ui.At(Ui.Label(resources.gameObject, "pearls", ""), -80, 0);
        // labelEnergy is the first UILabel under btnEnergy, inactive included; the tutorial and
        // the level shop's energy animation read it later.
        resources.labelEnergy = Ui.Button(resources, "btnEnergy", 120, 0, "Map-energy", "").GetComponentsInChildren<UILabel>(true)[0];
        // The timer's parent is shown only while energy is not full.
        resources.labelTimer = Ui.Label(Ui.At(Ui.Child(resources.gameObject, "timer"), 120, -40), "label", "");

        // Side buttons form two columns at x -230 and 230, with rows at y -180, -300 and -420.
        bar.btnsParent = Ui.Child(go, "buttons").transform;
        GameObject buttons = bar.btnsParent.gameObject;
        bar.btnFb = Ui.At(Ui.Button<InterfaceButton>(buttons, "btnFb", "Map-facebook", "Sign in"), -230, -300);
        bar.btnGoals = Ui.At(Ui.Button<InterfaceButton>(buttons, "btnGoals", "Map-goals", "Goals"), -230, -420);
        bar.btnStub = Ui.At(Ui.Button<InterfaceButton>(buttons, "btnStub", "Map-stub"), -230, -180);
        bar.btnTapJoy = Ui.At(Ui.Button<InterfaceButton>(buttons, "btnTapJoy", "Map-offers", "Free pearls"), 230, -300);
        bar.btnSetting = Ui.At(Ui.Button<InterfaceButton>(buttons, "btnSetting", "Map-settings", "Settings"), 230, -420);
        bar.btnZoom = Ui.At(Ui.Button<InterfaceButton>(buttons, "btnZoom", "Map-zoom", "Map"), 230, -180);

        // The goals list: items and its roll button go under its first child, which rolls up and down.
        bar.goalsList = Ui.At(Ui.Add<InterfaceGoalsList>(go, "goalsList"), 0, -330);
        GameObject list = bar.goalsList.gameObject;
        // The goals list object carries its panel, the items component with the shared goal
        // prefab, and its alpha and position controllers together.
        list.AddComponent<UIPanel>();
        list.AddComponent<InterfaceGoalsItems>().GoalItemPrefab = goalItemPrefab;
        list.AddComponent<InterfaceGoalsListAlpha>();
        list.AddComponent<InterfaceGoalsListPosition>();
        // The roll button goes at y 120 inside an items child of the list.
        bar.goalsList.btnGoalsListClose = Ui.At(Ui.Button<PopUpBaseButton>(Ui.Child(list, "items"), "btnGoalsListClose", "Map-goals-arrow"), 0, 120);
        return bar;
    }

    static LevelPackPopUp levelPack(GameObject camera)
    {
        LevelPackPopUp pack = Ui.ClosablePopUp<LevelPackPopUp>(camera, "LevelPack");
        pack._levelsController = Ui.Add<LevelsController>(pack.gameObject, "levels");
        // Levels form a grid of three columns: x is -150, 0 or 150 by i % 3, and each row i / 3 is
        // 130 lower from y 250, so btnLevel_05 (i = 4) sits at (0, 120).
        for (int i = 0; i < OverallConsts.CountLevelsInPack; i++)
        {
            LevelButton level = Ui.At(Ui.Button<LevelButton>(pack._levelsController.gameObject, "btnLevel_" + (i + 1).ToString("D2"), "lvl_locked"), -150 + 150 * (i % 3), 250 - 130 * (i / 3));
            level._spriteButton = level.GetComponent<UISprite>();
            level._labelLevel = Ui.Label(level.gameObject, "label", "");
            level._starsPlate = Ui.Add<LevelPackStarsPlate>(level.gameObject, "stars");
            // Three stars per level, 30 apart at x -30, 0 and 30 and 40 below the level centre,
            // each with an empty sprite name until set.
            level._starsPlate._stars = new UISprite[3];
            for (int s = 0; s < 3; s++) level._starsPlate._stars[s] = Ui.At(Ui.Sprite(level._starsPlate.gameObject, "star" + (s + 1), ""), -30 + 30 * s, -40);
            level._friendsAvatars = avatars<FriendsAvatarInLevelPack>(level.gameObject);
        }
        return pack;
    }

    static LevelShopPopUp levelShop(GameObject camera, InterfacePopUp bar)
    {
        LevelShopPopUp shop = Ui.ClosablePopUp<LevelShopPopUp>(camera, "LevelShop");
        GameObject go = shop.gameObject;
        // The header shows the level number as a label sprite and two digit sprites at x 40 and
        // 80, both empty until set.
        LevelShopHeaderController header = shop._levelShopHeaderController = Ui.At(Ui.Add<LevelShopHeaderController>(go, "header"), 0, 380);
        header.label = Ui.At(Ui.Sprite(header.gameObject, "label", "Level-header"), -60, 0);
        header.firstDigit = Ui.At(Ui.Sprite(header.gameObject, "firstDigit", ""), 40, 0);
        header.secondDigit = Ui.At(Ui.Sprite(header.gameObject, "secondDigit", ""), 80, 0);

        shop._levelShopStarsController = Ui.At(Ui.Add<LevelShopStarsController>(go, "stars"), 0, 290);
        shop._levelShopStarsController._spritesStars = new UISprite[3];
        // The shop's three stars are 80 apart, at x -80, 0 and 80, on the stars object at y 290.
        for (int s = 0; s < 3; s++) shop._levelShopStarsController._spritesStars[s] = Ui.At(Ui.Sprite(shop._levelShopStarsController.gameObject, "star" + (s + 1), ""), -80 + 80 * s, 0);

        LevelShopBoostController boosts = shop._levelShopBoostController = Ui.Add<LevelShopBoostController>(go, "boosts");
        // The info button is a child of the shop, not of the boosts object, although the boost
        // controller holds it.
        boosts._boostInfoButton = Ui.Button(shop, "btnInfo", 230, 180, "Level-info");
        boosts._boosts = new LevelShopBoostButton[3];
        // Three boost slots at x -160, 0 and 160, each with a boost sprite, a checkmark, and a
        // currency sprite and price label side by side 50 below the slot.
        for (int i = 0; i < 3; i++)
        {
            LevelShopBoostButton slot = boosts._boosts[i] = Ui.At(Ui.Button<LevelShopBoostButton>(boosts.gameObject, "btnBoost_" + (i + 1), "Level-boost-slot"), -160 + 160 * i, 100);
            slot._spriteBoost = Ui.Sprite(slot.gameObject, "boost", "");
            slot._spriteCheckmark = Ui.Sprite(slot.gameObject, "checkmark", "Level-checkmark");
            slot._spriteCurrency = Ui.At(Ui.Sprite(slot.gameObject, "currency", ""), -20, -50);
            slot._labelPrice = Ui.At(Ui.Label(slot.gameObject, "price", ""), 20, -50);
        }

        // The scoreboard: its first collider is the swipe area, its avatars row a clipped panel.
        LevelShopScoreboardController board = shop._levelShopScoreboardController = Ui.Add<LevelShopScoreboardController>(go, "scoreboard");
        // The swipe collider is as wide as the scene and 100 high.
        Ui.Child(board.gameObject, "swipe").AddComponent<BoxCollider>().size = new Vector3(PopUpConsts.WidthScene, 100, 1);
        board.ojParentAvatars = Ui.Child(board.gameObject, "avatars");
        board.ojParentAvatars.AddComponent<UIPanel>();
        // The alpha and scale controllers share the avatars object with its panel; the alpha one
        // also reads the bar's goals list.
        shop._levelShopScoreboardAlpha = board.ojParentAvatars.AddComponent<LevelShopScoreboardAlpha>();
        shop._levelShopScoreboardAlpha.interfaceGoalsList = bar.goalsList;
        shop._levelShopScoreboardScale = board.ojParentAvatars.AddComponent<LevelShopScoreboardScale>();
        // The border prefab is an empty object; the avatar prefab has a picture with its score 60
        // below and its name 60 above.
        board.prefabBorder = Engine.Asset(() => new GameObject("border"));
        board.prefabAvatar = Engine.Asset(() =>
        {
            LeaderBoard_Avatar avatar = Ui.Add<LeaderBoard_Avatar>(null, "avatar");
            avatar.picture = Ui.Sprite(avatar.gameObject, "picture", "");
            avatar.score = Ui.At(Ui.Label(avatar.gameObject, "score", ""), 0, -60);
            avatar.nameLabel = Ui.At(Ui.Label(avatar.gameObject, "name", ""), 0, 60);
            return avatar.gameObject;
        });

        // The play button's own energy sprite, 60 left of its centre, becomes the end point of the
        // energy animation.
        PopUpBaseButton play = Ui.Button(shop, "btnPlay", 0, -250, "Level-play", "Play");
        shop._spriteEnergyOnButton = Ui.At(Ui.Sprite(play.gameObject, "energy", "Level-energy"), -60, 0);
        // Playing flies an energy from the bar's counter to the one on the play button.
        shop._levelShopAnimationController = Ui.Add<LevelShopAnimationController>(go, "energyAnimation");
        shop._levelShopAnimationController._prefabEnergy = Engine.Asset(() => Ui.Sprite(null, "energy", "Level-energy").gameObject);
        // The start point is the parent transform of the bar's energy label, so the bar must
        // already hold labelEnergy when the shop is built.
        shop._levelShopAnimationController._spriteEnergyStart = bar.trResources.GetComponent<ResourceController>().labelEnergy.transform.parent;
        shop._levelShopAnimationController._spriteEnergyEnd = shop._spriteEnergyOnButton.transform;
        return shop;
    }

    static BoostsInfoPopUp boostsInfo(GameObject camera)
    {
        BoostsInfoPopUp info = Ui.ClosablePopUp<BoostsInfoPopUp>(camera, "BoostsInfo");
        // Each info panel prefab puts the icon 180 to the left, the name 40 up and the description
        // at the centre.
        info.pref_boostInfoPanel = Engine.Asset(() =>
        {
            BoostInfoPanel panel = Ui.Add<BoostInfoPanel>(null, "boostInfo");
            panel.icon = Ui.At(Ui.Sprite(panel.gameObject, "icon", ""), -180, 0);
            panel.name = Ui.At(Ui.Label(panel.gameObject, "name", ""), 0, 40);
            panel.description = Ui.Label(panel.gameObject, "description", "");
            return panel.gameObject;
        });
        return info;
    }

    /// <summary>A goal in a list (GoalsListItem): description, reward in keys, the "new" mark.</summary>
    static GoalsListItem goalItem(GameObject parent, string name)
    {
        // Called with null for the shared prefab and with the FeaturedGoals pop-up for that
        // pop-up's own item.
        GoalsListItem item = Ui.Add<GoalsListItem>(parent, name);
        item.labelDescription = Ui.Label(item.gameObject, "description", "");
        // The key sprite at x 200 and the reward label at 240 form the right end; markNew stores
        // the sprite's GameObject, not the sprite.
        item.spriteKey = Ui.At(Ui.Sprite(item.gameObject, "key", "GoalsFeatured-Key"), 200, 0);
        item.labelReward = Ui.At(Ui.Label(item.gameObject, "reward", ""), 240, 0);
        item.markNew = Ui.Sprite(item.gameObject, "new", "Goals-new").gameObject;
        return item;
    }

    /// <summary>The five key slots towards the treasure chest.</summary>
    static ProgressKeyPlate keys(GameObject parent, float y)
    {
        ProgressKeyPlate plate = Ui.At(Ui.Add<ProgressKeyPlate>(parent, "keys"), 0, y);
        // Slots at x -160, -80, 0, 80 and 160, all showing the empty key sprite, are appended to
        // plate.keys in order.
        for (int i = 0; i < 5; i++) plate.keys.Add(Ui.At(Ui.Sprite(plate.gameObject, "key" + (i + 1), "GoalsFeatured-EmptyKey"), -160 + 80 * i, 0));
        return plate;
    }

    /// <summary>Friends' avatars over an island or a level: slots "1".."3", each with an "avatar" texture.</summary>
    static T avatars<T>(GameObject parent) where T : Component
    {
        GameObject go = Ui.Child(parent, "friends");
        for (int i = 1; i <= 3; i++) Ui.Add<UITexture>(Ui.Child(go, i.ToString()), "avatar");
        // T is added after the three slots exist, on the friends object that holds them.
        return go.AddComponent<T>();
    }
}
