/*
 * Connects the Tapjoy plugin on Android, shows its offer wall and credits earned tap points as
 * gems. Awake wires up every plugin event and OnDisable unwires them. init must run before
 * showOfferWall or the focus refresh will do anything, and init adds the TapjoyPlugin component to
 * this object. The balance is fetched in Start and whenever the app regains focus. A successful
 * fetch or award triggers QueryTapPoints, and gems are only added and saved in the tapPointsEarned
 * handler.
 */
using UnityEngine;
using com.daltarix.madagascar.flurry;
namespace com.daltarix.madagascar.tapjoy
{
    public class TapjoyHandler : Singleton<TapjoyHandler>
    {
        private bool alredyInit = false;
        public void init()
        {
            if (Application.platform != RuntimePlatform.Android) return;


            if (Application.platform == RuntimePlatform.Android)
            {
                // Attaches the calling thread to the Java VM before the plugin makes its JNI
                // calls.
                AndroidJNI.AttachCurrentThread();
            }


            // We should only ever have one instance of TapjoyPlugin.
            this.gameObject.AddComponent<TapjoyPlugin>();
            
            if (Application.platform == RuntimePlatform.Android)
            {
				TapjoyPlugin.RequestTapjoyConnect("YOUR_TAPJOY_APP_ID","YOUR_TAPJOY_SECRET_KEY");
            }

            // Set only on Android after the connect request, so on other platforms showOfferWall
            // and OnApplicationFocus stay inactive.
            alredyInit = true;
        }
        void Start()
        {
            // Runs whether or not init has been called.
            TapjoyPlugin.GetTapPoints();
        }
        void Awake()
        {
            // Listen to all impression-related events
            TapjoyPlugin.connectCallSucceeded += HandleTapjoyConnectSuccess;
            TapjoyPlugin.connectCallFailed += HandleTapjoyConnectFailed;

            TapjoyPlugin.getTapPointsSucceeded += HandleGetTapPointsSucceeded;
            TapjoyPlugin.getTapPointsFailed += HandleGetTapPointsFailed;

            TapjoyPlugin.awardTapPointsSucceeded += HandleAwardTapPointsSucceeded;
            TapjoyPlugin.awardTapPointsFailed += HandleAwardTapPointsFailed;

            TapjoyPlugin.tapPointsEarned += HandleTapPointsEarned;

            TapjoyPlugin.videoAdStarted += HandleVideoAdStarted;
            TapjoyPlugin.videoAdFailed += HandleVideoAdFailed;
            TapjoyPlugin.videoAdCompleted += HandleVideoAdCompleted;

            TapjoyPlugin.viewOpened += HandleViewOpened;
            TapjoyPlugin.viewClosed += HandleViewClosed;
            TapjoyPlugin.showOffersFailed += HandleShowOffersFailed;
        }


        void OnDisable()
        {
            TapjoyPlugin.connectCallSucceeded -= HandleTapjoyConnectSuccess;
            TapjoyPlugin.connectCallFailed -= HandleTapjoyConnectFailed;
            
            TapjoyPlugin.getTapPointsSucceeded -= HandleGetTapPointsSucceeded;
            TapjoyPlugin.getTapPointsFailed -= HandleGetTapPointsFailed;
            
            TapjoyPlugin.awardTapPointsSucceeded -= HandleAwardTapPointsSucceeded;
            TapjoyPlugin.awardTapPointsFailed -= HandleAwardTapPointsFailed;
            
            TapjoyPlugin.tapPointsEarned -= HandleTapPointsEarned;
            
            TapjoyPlugin.videoAdStarted -= HandleVideoAdStarted;
            TapjoyPlugin.videoAdFailed -= HandleVideoAdFailed;
            TapjoyPlugin.videoAdCompleted -= HandleVideoAdCompleted;
            
            TapjoyPlugin.viewOpened -= HandleViewOpened;
            TapjoyPlugin.viewClosed -= HandleViewClosed;
            TapjoyPlugin.showOffersFailed -= HandleShowOffersFailed;        
        }

        /// <summary>
        /// Connect success and connect failure are received but ignored.
        /// </summary>
        public void HandleTapjoyConnectSuccess()
        {
        }

        public void HandleTapjoyConnectFailed()
        {
          
        }

        public void HandleTapPointsEarned(int points)
        {
            // Earned points are logged, added one-for-one to gems and saved to PlayerPrefs at
            // once, and then the plugin's default earned-currency alert is shown.
            FlurryHandler.Instance.TatJoy(points);
            GlobalDataKeeper.runtime.gems += points;
            PlayerPrefs.SetInt("gems",GlobalDataKeeper.runtime.gems);
            PlayerPrefs.Save();
            TapjoyPlugin.ShowDefaultEarnedCurrencyAlert();
        }

        void HandleGetTapPointsSucceeded(int points)
        {

			// The reported balance is not used here; QueryTapPoints is called instead.
			TapjoyPlugin.QueryTapPoints();
        }

        public void HandleGetTapPointsFailed()
        { }

        public void HandleAwardTapPointsSucceeded()
        {

            
            TapjoyPlugin.QueryTapPoints();
        }

        public void HandleAwardTapPointsFailed()
        {
            
        }

        /// <summary>
        /// Video and view events are received but ignored.
        /// </summary>
        public void HandleVideoAdStarted()
        {
            
        }

        public void HandleVideoAdFailed()
        {
            
        }

        public void HandleVideoAdCompleted()
        {
            
        }

        public void HandleViewOpened(TapjoyViewType viewType)
        {
            
        }

        public void HandleViewClosed(TapjoyViewType viewType)
        {
            
        }

        public void HandleShowOffersFailed()
        {
            
        }

        public void showOfferWall()
        {
			if(!alredyInit)return;
            TapjoyPlugin.ShowOffers();
        }

		void OnApplicationFocus(bool focus)
		{
			if(!alredyInit)return;
            // Regaining focus re-fetches the tap point balance, while losing focus does nothing.
            if (focus)
            {
                TapjoyPlugin.GetTapPoints();
            }
        }
    }
}
