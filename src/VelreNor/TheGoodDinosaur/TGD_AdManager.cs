using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Disney.MobileNetwork;
using Disney.LaunchPadFramework;
using Disney.LaunchPadFramework.Utility.DesignPatterns;

namespace VelreNor.TheGoodDinosaur
{
    public class TGD_AdManager : Singleton<TGD_AdManager>
    {
        private const string        JOURNEY_RESULTS_KEY = "JourneyResults";
        private const string        ENDLESS_RESULTS_KEY = "EndlessResults";
        private const string        BONANZA_RESULTS_KEY = "BonanzaResults";
        private const string        BERRY_BONUS_KEY     = "BerryBonus";

        private GameObject          m_overlay;

        private string              m_currentShowing;
        private static Action<bool>  m_currentCallback;

        private void Awake()
        {
            m_overlay = Instantiate(Resources.Load<GameObject>("UI/AdOverlay"));

            DontDestroyOnLoad(m_overlay);

            m_overlay.SetActive(false);
        }


        /// <summary>
        /// This is called once the ad manager has been initialised.
        /// </summary>
        public void Prepare()
        {
            // Players under the age gate get MoPub interstitials; older players use AdColony,
            // which is not preloaded here.
            if(!AgeGateManager.IsOldEnough)
                StartCoroutine(LoadMoPub());
        }

        /// <summary>
        /// Loads in the MoPub ads
        /// </summary>
        private IEnumerator LoadMoPub()
        {
            // Ads are requested one at a time because the manager rejects a request while another
            // is loading.
            string[] adsToLoad = { BERRY_BONUS_KEY, BONANZA_RESULTS_KEY, JOURNEY_RESULTS_KEY, ENDLESS_RESULTS_KEY };
            foreach(string name in adsToLoad)
            {
                Disney.LaunchPadFramework.Logger.LogInfo(MoPubAdManager.Instance, "Loading ad: " + name);
                MoPubAdManager.Instance.RequestInterstitial(name, GetMoPubKeywords() );
                // Polls every 0.1 seconds until the load succeeds or fails before moving to the
                // next ad.
                while(MoPubAdManager.Instance.IsLoadingAd())
                {
                    yield return new WaitForSeconds(0.1f);
                }
            }
        }

        private string GetMoPubKeywords()
        {
            string keyvalue = string.Empty;

            int age = this.GetParameterValueAge();
            keyvalue += "DAS_rp_age:"+age.ToString();
            // Keywords are comma separated, which is why the device model below has its commas
            // replaced.
            keyvalue += ","; // delimiter

            // Month is always sent as 0.
            int mon = 0; // 0 is defined as unknown
            keyvalue += "DAS_rp_mon:"+mon.ToString();
            keyvalue += ","; // delimiter

            // Any orientation other than the two landscape ones, including face up or unknown, is
            // sent as 0.
            int rot = ((Screen.orientation == ScreenOrientation.LandscapeLeft ||
                        Screen.orientation == ScreenOrientation.LandscapeRight) ? 1 : 0);
            keyvalue += "DAS_rp_rot:"+rot.ToString();
            keyvalue += ","; // delimiter

            string dev = EnvironmentManager.DeviceModel;
            dev = dev.Replace(',', '_');
            keyvalue += "DAS_rp_dev:"+dev;

            return keyvalue;
        }

        /// <summary>
        /// Maps the user's age onto the age bracket used by the ad keywords.
        /// </summary>
        protected int GetParameterValueAge()
        {
            int bracket = 0;
            int age = new AgeGateManager().GetUsersAge();

            // Brackets run from 1 for under 4 up to 12 for 65 and over; an age of 8 gives 3 and 30
            // gives 8.
            if(age < 4)
                bracket = 1;
            else if(age < 7)
                bracket = 2;
            else if(age < 10)
                bracket = 3;
            else if(age < 13)
                bracket = 4;
            else if(age < 16)
                bracket = 5;
            else if(age < 18)
                bracket = 6;
            else if(age < 25)
                bracket = 7;
            else if(age < 35)
                bracket = 8;
            else if(age < 45)
                bracket = 9;
            else if(age < 55)
                bracket = 10;
            else if(age < 65)
                bracket = 11;
            else
                bracket = 12;

            return bracket;
        }


        /// <summary>
        /// Make sure you always query before showing.
        /// On iPhone you do NOT need to do any management but
        /// On any MoPub platform you NEED to re-query if you leave the game (or at any point really).
        /// Just make sure that when you're about to show you've got a continuous IsReady from when the button press was allowed right up until Show is called to save any mishaps.
        /// </summary>
        public bool IsTriggerReady(EAdTriggers _trigger)
        {
            return this.IsKeyReady(this.GetKey(_trigger));
        }

        /// <summary>
        /// Make sure you always query before showing.
        /// On iPhone you do NOT need to do any management but
        /// On any MoPub platform you NEED to re-query if you leave the game (or at any point really).
        /// Just make sure that when you're about to show you've got a continuous IsReady from when the button press was allowed right up until Show is called to save any mishaps.
        /// </summary>
        private bool IsKeyReady(string _key)
        {
            // The network is picked by the age gate at the moment of asking, so the answer can
            // change if the gate result changes.
            if(!AgeGateManager.IsOldEnough && MoPubAdManager.Instance != null)
            {
                return MoPubAdManager.Instance.IsInterstitialAdReady(_key);
            }
            else if(AgeGateManager.IsOldEnough && ADCAdManager.Instance != null)
            {
                // Zone keys are the same strings as the MoPub ad unit names.
                return ADCAdManager.IsVideoAvailableByZoneKey( _key );
            }
            return false;
        }

        /// <summary>
        /// The callback is returned as follows:
        /// -With AdColony, _callback is executed with whether the video was watched.
        /// -With MoPub, _callback is executed with true once the ad is dismissed.
        /// -If the ad isn't ready, _callback is executed with false.
        /// </summary>
        public void ShowTrigger(EAdTriggers _trigger, Action<bool> _callback)
        {
            ShowAdWithZone(this.GetKey(_trigger), _callback);
        }

        private string GetKey(EAdTriggers _trigger)
        {
            // An unlisted trigger yields an empty key, which then looks up an empty ad unit ID.
            string returnKey = string.Empty;

            switch(_trigger)
            {
                case EAdTriggers.JOURNEY_RESULTS:
                    returnKey = JOURNEY_RESULTS_KEY;
                    break;
                
                case EAdTriggers.ENDLESS_RESULTS:
                    returnKey = ENDLESS_RESULTS_KEY;
                    break;
                
                case EAdTriggers.BONANZA_RESULTS:
                    returnKey = BONANZA_RESULTS_KEY;
                    break;
                
                case EAdTriggers.BERRY_BONUS:
                    returnKey = BERRY_BONUS_KEY;
                    break;
            }

            return returnKey;
        }

        /// <summary>
        /// Basically the function that runs the core of both MoPub and AdColony.
        /// Ensures that the above handler doesn't have to do any kind of homework.
        /// </summary>
        private void ShowAdWithZone(string _zonekey, Action<bool> _callback)
        {
            StartCoroutine(DoAsyncShow(_zonekey,_callback));
        }

        /// <summary>
        /// Async loader to ensure that we have a consitant load.
        /// </summary>
        private IEnumerator DoAsyncShow(string _zonekey, Action<bool> _callback)
        {
            if(!IsKeyReady(_zonekey))
            {
                Debug.LogWarning("Attempting to show an ad that isn't ready. Please check the state of the ad and hide UI accordingly. You can ignore this in the editor.");
                // A null callback throws here, whereas the shown path tolerates null.
                _callback.Invoke(false);
            }
            else
            {
                m_currentShowing = _zonekey;
                // The callback is static and single, so a second ad started before the first
                // finishes replaces it and the first is never told.
                m_currentCallback = _callback;

                ShowOverlay();
                AudioHelper.ForceDisableAll(true);

                // Gives the 0.2 second overlay fade time to cover the screen before the ad
                // appears.
                yield return new WaitForSeconds(0.2f);

                // Display ad based on age
                if(AgeGateManager.IsOldEnough)
                {
                    ShowAdColony(_zonekey);
                }
                else
                {
                    ShowMoPub(_zonekey);
                }
            }

            yield return null;
        }

        private void ShowMoPub(string _zonekey)
        {
            Metric.PageView(ENavigation.MOPUB);

            MoPubAdManager.Instance.ShowInterstitialAd(_zonekey, OnMoPubDismiss);
        }

        private void ShowAdColony(string _zonekey)
        {
            Metric.PageView(ENavigation.AD_COLONY);

            ADCAdManager.AddOnVideoFinishedMethod(OnADCWatched);
            ADCAdManager.ShowVideoAdByZoneKey(_zonekey, false, false);
        }

        // Called by MoPub as an OnInterstitalDismissed call.
        private void OnMoPubDismiss()
        {
            // Requests the next ad for the same zone right away so it is ready the next time this
            // trigger is queried.
            MoPubAdManager.Instance.RequestInterstitial(m_currentShowing,GetMoPubKeywords());
            OnWatched(true);
        }

        // Called by ADCAdManager as an Action.
        private void OnADCWatched(bool _didWatch)
        {
            // Unsubscribes first so a later AdColony ad does not fire this handler twice.
            ADCAdManager.RemoveOnVideoFinishedMethod(OnADCWatched);
            OnWatched(_didWatch);
        }

        // Called by either of the above.
        private void OnWatched(bool _didWatch)
        {
            m_currentShowing = string.Empty;

            // Audio and the overlay are restored before the caller runs, so the callback sees the
            // game in its normal state.
            AudioHelper.ForceDisableAll(false);
            HideOverlay();
            DoCallback(_didWatch);
        }

        private void DoCallback(bool _result)
        {
            if(m_currentCallback != null)
            {
                // Cleared before the call, so an ad that the callback starts keeps its own callback.
                Action<bool> callback = m_currentCallback;
                m_currentCallback = null;
                callback(_result);
            }
        }

        /// <summary>
        /// Displays the overlay in both programs.
        /// </summary>
        private void ShowOverlay()
        {
            m_overlay.GetComponent<AdOverlay>().Show();
        }

        /// <summary>
        /// Hides the overlay in both programs.
        /// </summary>
        private void HideOverlay()
        {
            m_overlay.GetComponent<AdOverlay>().Hide();
        }
    }
}
