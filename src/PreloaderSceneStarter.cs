using UnityEngine;

/// <summary>
/// Initialises the boot scene pop-ups and wires their show and hide events, as WinMapSceneStarter
/// does for the map scene. Nothing can be open from a scene that is gone, so the pop-up manager
/// starts afresh.
/// </summary>
public class PreloaderSceneStarter : MonoBehaviour
{
    public SplashMenuPopUp SplashMenu;
    public BubblingPopUp Bubbling;

    void Awake()
    {
        PopUpManager.clear();
        addEventHandlers();

        AbstractPopUp[] popUps = GetComponentsInChildren<AbstractPopUp>(true);
        foreach (AbstractPopUp popUp in popUps)
        {
            popUp.init();
        }
    }

    void addEventHandlers()
    {
        EventDispatcher.Instance.AddEventHandler("ShowPopUpSplashMenu", SplashMenu.show);
        EventDispatcher.Instance.AddEventHandler("HidePopUpSplashMenu", SplashMenu.hide);

        EventDispatcher.Instance.AddEventHandler("ShowPopUpBubbling", Bubbling.show);
        EventDispatcher.Instance.AddEventHandler("HidePopUpBubbling", Bubbling.hide);
    }

    void removeEventHandlers()
    {
        EventDispatcher.Instance.RemoveEventHandler("ShowPopUpSplashMenu", SplashMenu.show);
        EventDispatcher.Instance.RemoveEventHandler("HidePopUpSplashMenu", SplashMenu.hide);

        EventDispatcher.Instance.RemoveEventHandler("ShowPopUpBubbling", Bubbling.show);
        EventDispatcher.Instance.RemoveEventHandler("HidePopUpBubbling", Bubbling.hide);
    }

    void OnDestroy()
    {
        removeEventHandlers();
    }
}
