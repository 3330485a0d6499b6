/*
 * Mirrors bananas, gems and energy into labels: Start writes current values, Awake subscribes to
 * change events and OnDestroy unsubscribes. Each frame the timer's parent object is shown only
 * while energy is not 5, and then the timer is refreshed.
 */
using System;

public class ResourceController : UnityEngine.MonoBehaviour
{
  public UILabel labelBananas, labelJewels, labelEnergy, labelTimer;

  private void Start()
  {
    labelBananas.text = GlobalDataKeeper.runtime.bananas.ToString();
    labelJewels.text = GlobalDataKeeper.runtime.gems.ToString();
    labelEnergy.text = GlobalDataKeeper.runtime.energy.ToString();
  }

  private void Awake()
  {
    GlobalDataKeeper.runtime.event_bananasChanged	+= updateBananas;
    GlobalDataKeeper.runtime.event_gemsChanged		+= updateJewels;
    GlobalDataKeeper.runtime.event_energyChanged	+= updateEnergy;
  }

  private void OnDestroy()
  {
    GlobalDataKeeper.runtime.event_bananasChanged	-= updateBananas;
    GlobalDataKeeper.runtime.event_gemsChanged		-= updateJewels;
    GlobalDataKeeper.runtime.event_energyChanged	-= updateEnergy;
  }

  private void updateBananas(int value)
  {
    labelBananas.text = value.ToString();
  }

  private void updateJewels(int value)
  {
    labelJewels.text = value.ToString();
  }

  private void updateEnergy(int value)
  {
    labelEnergy.text = value.ToString();
  }

  private void updateTimer()
  {
    // Remaining time is time_energyRecharge minus the time elapsed since time_lastEnergyGain.
    int minutes = GlobalDataKeeper.runtime.time_energyRecharge.Subtract(DateTime.Now.Subtract(GlobalDataKeeper.runtime.time_lastEnergyGain)).Minutes;
    int seconds = GlobalDataKeeper.runtime.time_energyRecharge.Subtract(DateTime.Now.Subtract(GlobalDataKeeper.runtime.time_lastEnergyGain)).Seconds;
    int hours = GlobalDataKeeper.runtime.time_energyRecharge.Subtract(DateTime.Now.Subtract(GlobalDataKeeper.runtime.time_lastEnergyGain)).Hours;
	// An exact whole hour, such as 1:00:00, reads as 60:00 instead of 00:00.
	if(minutes == 0 && seconds == 0 && hours != 0) minutes = 60;
    // Seconds passed on are the remaining time plus one hour per missing unit beyond the next.
    // With energy 3 and 10:30 left, that is 630 + 3600 = 4230.
    LocalNotificationHandler.setSecondLastEnergyGain(minutes*60 + seconds + (5 - GlobalDataKeeper.runtime.energy - 1) * 60*60);
    // Only minutes and seconds are shown; the hours component is left out of the label.
    labelTimer.text = minutes.ToString("D2") + ":" + seconds.ToString("D2") + " left";
  }

  private void Update()
  {
    bool isActive = (GlobalDataKeeper.runtime.energy != 5);
    labelTimer.transform.parent.gameObject.SetActive(isActive);
    if (isActive) updateTimer();

  }
}
