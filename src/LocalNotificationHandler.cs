/*
 * Schedules local reminder notifications when the app is paused or quit on Android or iOS, and
 * clears them when it resumes. Awake keeps one persistent object on those platforms and destroys
 * it everywhere else. The plugin component on the same object does the actual scheduling and
 * clearing. Game code reports the seconds until energy refills through setSecondLastEnergyGain,
 * and the static field keeps that value across scenes.
 */
using UnityEngine;


public class LocalNotificationHandler : MonoBehaviour {
	private static LocalNotificationHandler Instance = null;

	private static PushNotificationsAndroid _instancePluginAndroid;

	private static int _lastEnergyGain = -1;
	void Awake () {
		// GetComponent is called on this same object, so Instance ends up being this component.
		Instance = this.GetComponent<LocalNotificationHandler>();
		_instancePluginAndroid = this.GetComponent<PushNotificationsAndroid>();
		
		//Only intervene on supported platform
		//Android or iOS
		
		if ((Application.platform != RuntimePlatform.Android && Application.platform 
		     != RuntimePlatform.IPhonePlayer) || Instance == null) 
		{
			Destroy(this.gameObject);
		} 
		else 
		{
			//The game object must persist for callFromJava() purposes
			GameObject.DontDestroyOnLoad(this.gameObject);
			_instancePluginAndroid.init();
					
			//clears any prior notifications
			Instance.turnOffNotification();
		}
	}
	
	//if App closed or paused, notification with delay turns on
	//if resumed, notification turns off
	private void turnOnNotification () {
		// Nothing is scheduled while the game data is missing or alerts are switched off.
		if(GlobalDataKeeper.runtime == null ||!GlobalDataKeeper.runtime.isAlertOn)
		{
			return;
		}

		if (Application.platform != RuntimePlatform.Android && Application.platform 
		    != RuntimePlatform.IPhonePlayer) 
			return;

		// Three days come to 259200 seconds.
		int secndsFor3Days = 60 * 60 * 24 * 3;

		_instancePluginAndroid.scheduleLocalNotification("Come back and save babe lemurs!",secndsFor3Days);

		// The energy reminder is added only after a refill time has been reported and while energy
		// is not 5, and it uses that reported number of seconds as its delay.
		if(_lastEnergyGain != -1)
		{
			if(GlobalDataKeeper.runtime != null && GlobalDataKeeper.runtime.energy != 5)
			{
				_instancePluginAndroid.scheduleLocalNotification("Your energy is full! Come back to save baby lemurs!",_lastEnergyGain);
			}
		}
	}


	
	private void turnOffNotification () {
		if (Application.platform != RuntimePlatform.Android && Application.platform 
		    != RuntimePlatform.IPhonePlayer) 
			return;
		_instancePluginAndroid.clearLocalNotifications();
	}

	public static void setSecondLastEnergyGain(int seconds)
	{
		_lastEnergyGain = seconds;
	}
	
	public void OnApplicationPause(bool pause)
	{
		if (Application.platform != RuntimePlatform.Android && Application.platform 
		    != RuntimePlatform.IPhonePlayer) 
			return;

		if (pause){
			//sets notification timer when going into the background
			//if and when the user chooses to return
			turnOnNotification();
		}
		else{
			//clears any existing notifications
			turnOffNotification();
		}
	}
	
	//sets a notification when application is forcibly closed
	private void OnApplicationQuit()
	{
		if(Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
			return;
		turnOnNotification();
	}
}
