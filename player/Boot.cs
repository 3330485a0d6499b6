// The boot scene: GlobalDataKeeper and the objects around it, the splash menu and loading pop-ups, and the
// scene's starter.
using UnityEngine;
using com.daltarix.madagascar.inapps;

public static class Boot
{
    /// <summary>
    /// The clips are made from these names in this order, the first list into SoundController.music
    /// and the second into SoundController.sound.
    /// </summary>
    static readonly string[] musics = { "menu_music", "forest", "cave", "ice", "water", "mystical" };
    static readonly string[] sounds = { "bubble_pop", "goal_completed", "lose", "menu_button", "negative", "new_high_score", "win" };

    public static void Build()
    {
        GameObject camera;
        GameObject root = Ui.Root(out camera);
        Ui.PopUpLayers(camera);
        // The starter sits on the UI root and is handed the splash menu and the loading pop-up,
        // which are built next.
        PreloaderSceneStarter starter = root.AddComponent<PreloaderSceneStarter>();

        starter.SplashMenu = Ui.PopUp<SplashMenuPopUp>(camera, "SplashMenu");
        GameObject splash = starter.SplashMenu.gameObject;
        Ui.Add<UITexture>(splash, "background").gameObject.AddComponent<SplashTexture>();
        // Play and sign-in are stacked at the centre, 100 apart, at y -200 and -300.
        Ui.Button(starter.SplashMenu, "btnPlay", 0, -200, "Splash-play", "Play");
        Ui.Button(starter.SplashMenu, "btnSignIn", 0, -300, "Splash-facebook", "Sign in");

        starter.Bubbling = Ui.PopUp<BubblingPopUp>(camera, "Bubbling");
        Ui.Sprite(starter.Bubbling.gameObject, "bubble", "Bubbling-bubble");
        Ui.Label(starter.Bubbling.gameObject, "label", "Loading...");

        // The billing handler lives on the kept GlobalDataKeeper object: it never keeps itself.
        GameObject keeper = Ui.Child(null, "GlobalDataKeeper");
        keeper.AddComponent<GlobalDataKeeper>();
        keeper.AddComponent<OpenIABHandler>();
        // SoundController, the notification handlers, NativeBackManager and ParticleStorage each
        // get their own object, made with a null parent rather than under the UI root.
        SoundController sound = Ui.Child(null, "SoundController").AddComponent<SoundController>();
        sound.music = clips(musics);
        sound.sound = clips(sounds);
        GameObject notifications = Ui.Child(null, "LocalNotificationHandler");
        notifications.AddComponent<PushNotificationsAndroid>();
        // Both notification components share the one LocalNotificationHandler object.
        notifications.AddComponent<LocalNotificationHandler>();
        Ui.Child(null, "NativeBackManager").AddComponent<NativeBackManager>();
        particles(Ui.Child(null, "ParticleStorage").AddComponent<ParticleStorage>());
    }

    /// <summary>
    /// Returns one empty clip per name, in the same order and of the same length; an empty name
    /// list gives an empty array.
    /// </summary>
    static AudioClip[] clips(string[] names)
    {
        var clips = new AudioClip[names.Length];
        for (int i = 0; i < names.Length; i++) clips[i] = new AudioClip { name = names[i] };
        return clips;
    }

    /// <summary>Each effect a prefab that returns itself to the pool after a second.</summary>
    static void particles(ParticleStorage storage)
    {
        // Reflection walks the public fields of ParticleStorage: each GameObject field is set to
        // its own effect named after the field, and fields of any other type are left alone, so
        // adding a GameObject field to ParticleStorage adds an effect here.
        foreach (var field in typeof(ParticleStorage).GetFields())
        {
            if (field.FieldType != typeof(GameObject)) continue;
            field.SetValue(storage, Engine.Asset(() =>
            {
                var effect = new GameObject(field.Name);
                effect.AddComponent<ParticleSystem>();
                effect.AddComponent<ParticleItem>().timeLife = 1f;
                return effect;
            }));
        }
    }
}
