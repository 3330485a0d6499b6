/*
 * On Awake, hooks the map and settings popups to their show and hide events and calls init on
 * every AbstractPopUp beneath this object; OnDestroy removes the same handlers.
 */
using UnityEngine;

public class WinMapSceneStarter : MonoBehaviour
{
    public MapPopUp Map;
    public SettingPopUp Setting;

    void Awake()
    {
        addEventHandlers();

        initPopUps();
    }

    void initPopUps()
    {
        // Passing true includes inactive children, so hidden popups are initialised too.
        AbstractPopUp[] popUps = GetComponentsInChildren<AbstractPopUp>(true);
        foreach (AbstractPopUp popUp in popUps)
        {
            popUp.init();
        }
    }

    void openPopUps()
    {
        PopUpManager.Instance.Open(PopUpID.Map, new PopUpShowEventArgs());
    }

    void addEventHandlers()
    {
        // These names are PopUpID.ShowPrefix or HidePrefix followed by the popup ID.
        EventDispatcher.Instance.AddEventHandler("ShowPopUpMap", Map.show);
        EventDispatcher.Instance.AddEventHandler("HidePopUpMap", Map.hide);

        EventDispatcher.Instance.AddEventHandler("ShowPopUpSetting", Setting.show);
        EventDispatcher.Instance.AddEventHandler("HidePopUpSetting", Setting.hide);
    }

    void removeEventHandlers()
    {
        EventDispatcher.Instance.RemoveEventHandler("ShowPopUpMap", Map.show);
        EventDispatcher.Instance.RemoveEventHandler("HidePopUpMap", Map.hide);

        EventDispatcher.Instance.RemoveEventHandler("ShowPopUpSetting", Setting.show);
        EventDispatcher.Instance.RemoveEventHandler("HidePopUpSetting", Setting.hide);
    }

    void OnDestroy()
    {
        removeEventHandlers();
    }
}
