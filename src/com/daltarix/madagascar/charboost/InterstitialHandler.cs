/*
 * Shows an interstitial ad on every third tryShow call once the ad SDK has been initialised. Both
 * methods do nothing in the Unity editor, and init runs the SDK setup only once.
 */
using UnityEngine;
using com.daltarix.madagascar.flurry;
namespace com.daltarix.madagascar.charboost
{
    public class InterstitialHandler : Singleton<InterstitialHandler>
    {

        private int _currentPoints = 0;

        private bool alredyInit = false;
        public void init()
        {
            if( PlatformUtils.runOnUnityEditor() ) return;

            if(alredyInit)return;

            AppLovin.SetSdkKey ("YOUR_APPLOVIN_SDK_KEY");
     
            AppLovin.InitializeSdk ();

            alredyInit = true;
        }

        public void tryShow()
        {
            if( PlatformUtils.runOnUnityEditor() ) return;

            _currentPoints++;
            // At a count of 3 or more, if an ad is already preloaded it is shown and the count
            // resets. Otherwise a preload is requested and the count is kept, so the next call
            // tries again.
            if(_currentPoints >= 3)
            {
                if (AppLovin.HasPreloadedInterstitial ())                                              
                {                                                                                 
                    AppLovin.ShowInterstitial();
                    _currentPoints = 0;
               
                }
                else{  
                    AppLovin.PreloadInterstitial ();
		            }
            }
        }
    }
}
