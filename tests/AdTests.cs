/*
 * Checks the game's ad paths after a boot. It covers which MoPub ad units are registered for a
 * screen size, and how MoPubAdManager requests, loads and shows interstitials one at a time. It
 * also covers how TGD_AdManager chooses MoPub or AdColony by the saved age, and how
 * AgeRestrictedButton hides itself. Each test sets device state through the settable statics,
 * calls Boot with or without an age, and advances time with Step. It then reads the console output
 * collected by Capture, or the managers' state.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Disney.LaunchPadFramework.Utility.DesignPatterns;
using Disney.MobileNetwork;
using UnityEngine;
using UnityEngine.UI;
using VelreNor.TheGoodDinosaur;
using Xunit;

namespace Tests
{
    public class AdTests : GameTest
    {
        /// <summary>
        /// Redirects Console.Out into a StringWriter while the action runs and returns what was
        /// written. The finally puts the previous writer back even when the action, or an assertion
        /// inside it, throws, so later output does not keep landing in this writer.
        /// </summary>
        private static string Capture(Action _action)
        {
            TextWriter console = Console.Out;
            var log = new StringWriter();
            Console.SetOut(log);
            try { _action(); } finally { Console.SetOut(console); }
            return log.ToString();
        }

        // The boot's InitActionMoPub hands the configured SKU's sets for this screen size to MoPubAdManager.
        [Theory]
        [InlineData(1280, 720, 320f, "phone")]
        [InlineData(2048, 1536, 264f, "tablet")]
        public void MoPubAdUnits_FollowScreenSizeAndSku(int _width, int _height, float _dpi, string _device)
        {
            // Screen size and dpi are set before Boot, because the ad units registered during the
            // boot depend on them. The two rows give the phone and the tablet sets.
            Screen.width = _width;
            Screen.height = _height;
            Screen.dpi = _dpi;
            // Splitting on '\n' keeps each logged line whole, and the filter keeps only the lines
            // that announce an ad unit.
            string[] added = Capture(() => Boot()).Split('\n').Where(l => l.Contains("Adding MoPub Ad:")).ToArray();

            // Four units are expected for either size, and each must carry the device part of its
            // name. For example, 2048x1536 at 264 dpi gives units named googleplay-tablet-...
            Assert.Equal(4, added.Length);
            Assert.All(added, l => Assert.Contains(" - googleplay-" + _device + "-", l));
            Assert.True(MoPubHelper.IsInterstitalAdReady("googleplay-" + _device + "-berry-bonus"));
        }

        // One request in flight, ready once loaded, the dismiss callback fires once.
        [Fact]
        public void MoPubInterstitials_LoadOneAtATimeAndCallBackOnceOnDismiss()
        {
            Boot();
            MoPubAdManager ads = MoPubAdManager.Instance;
            // The boot preloaded the results ads; showing them uses them up.
            ads.ShowInterstitialAd("JourneyResults", null);
            ads.ShowInterstitialAd("EndlessResults", null);
            string log = Capture(() =>
            {
                // With no request pending, the first request starts loading at once, and its ad
                // stays not ready until a later Step.
                ads.RequestInterstitial("JourneyResults", "");
                Assert.True(ads.IsLoadingAd());
                Assert.False(ads.IsInterstitialAdReady("JourneyResults"));
                // Refused because the journey request is still in flight; the refusal is only
                // logged, which the Contains below checks.
                ads.RequestInterstitial("EndlessResults", "");
            });
            Assert.Contains("Interstitial ad googleplay-phone-journey-results is already being requested.  Cannot request interstitial ad googleplay-phone-endless-results.", log);

            // One frame finishes the pending load. Only the first request was taken, so
            // EndlessResults stays not ready.
            Step(1f / 60f);
            Assert.False(ads.IsLoadingAd());
            Assert.True(ads.IsInterstitialAdReady("JourneyResults"));
            Assert.False(ads.IsInterstitialAdReady("EndlessResults"));

            int dismissed = 0;
            // The dismiss callback runs before ShowInterstitialAd returns, so the count is already
            // 1 on the next line, and the shown ad is used up.
            ads.ShowInterstitialAd("JourneyResults", () => dismissed++);
            Assert.Equal(1, dismissed);
            Assert.False(ads.IsInterstitialAdReady("JourneyResults"));
            // Showing another ad must not call the earlier callback again, so the count stays at
            // 1.
            ads.ShowInterstitialAd("BerryBonus", null);
            Assert.Equal(1, dismissed);
        }

        [Fact]
        public void MoPubInterstitials_UnknownNameFailsAndIsNeverReady()
        {
            Boot();
            MoPubAdManager ads = MoPubAdManager.Instance;
            // An unknown name starts no in-flight request, so IsLoadingAd stays false.
            ads.RequestInterstitial("Unknown", "");
            Assert.False(ads.IsLoadingAd());

            // The failure is logged on the next Step; the doubled space shows that the unit name
            // in the message is empty.
            Assert.Contains("Interstitial ad  failed to load.", Capture(() => Step(1f / 60f)));
            Assert.False(ads.IsInterstitialAdReady("Unknown"));
        }

        // Under age: preloaded MoPub ads show behind the overlay with the sound off.
        [Fact]
        public void AdTrigger_UnderAge_ShowsMoPubBehindTheOverlay()
        {
            // The comma in the model name makes the keywords logged at boot show it replaced:
            // Maker, Model becomes Maker_ Model.
            SystemInfo.deviceModel = "Maker, Model";
            string log = Capture(() => Boot());
            int berry = log.IndexOf("requesting interstitial googleplay-phone-berry-bonus with keywords DAS_rp_age:1,DAS_rp_mon:0,DAS_rp_rot:1,DAS_rp_dev:Maker_ Model");
            int loaded = log.IndexOf("Interstitial ad googleplay-phone-berry-bonus is loaded.");
            // InRange(berry, 0, loaded) asserts that the request was logged (index not -1) and
            // that it came before its load message. The next line puts that load before the
            // bonanza request, so the preloads run one after another.
            Assert.InRange(berry, 0, loaded);
            Assert.True(loaded < log.IndexOf("requesting interstitial googleplay-phone-bonanza-results"));

            TGD_AdManager ads = Singleton<TGD_AdManager>.Instance;
            // The overlay is a private field read by reflection, so renaming m_overlay breaks this
            // test only at run time.
            var overlay = (GameObject)typeof(TGD_AdManager).GetField("m_overlay", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ads);
            Assert.True(ads.IsTriggerReady(EAdTriggers.BERRY_BONUS));
            bool? result = null;
            ads.ShowTrigger(EAdTriggers.BERRY_BONUS, r => result = r);

            // The steps add up: at 0.1 s the ad is showing behind a part-faded overlay, at 0.25 s
            // it has been dismissed with true and sound is back, and by 0.55 s the overlay is
            // gone.
            Step(0.1f);
            Assert.True(overlay.activeSelf);
            Assert.InRange(overlay.GetComponent<Image>().color.a, 0.1f, 0.9f);
            Assert.True(AudioManager.AllDisabled);
            Assert.Null(result);

            Step(0.15f);
            Assert.True(result);
            Assert.False(AudioManager.AllDisabled);

            Step(0.3f);
            Assert.False(overlay.activeSelf);
            // Shown ads are used up, so ready again means the dismiss requested it anew.
            Assert.True(ads.IsTriggerReady(EAdTriggers.BERRY_BONUS));
        }

        // Of age: the same trigger goes through AdColony.
        [Fact]
        public void AdTrigger_OfAge_ShowsAdColony()
        {
            // Boot(13) stores an age of 13, which takes the AdColony path. No MoPub berry-bonus
            // unit is preloaded, yet the trigger still reports ready.
            Boot(13);
            TGD_AdManager ads = Singleton<TGD_AdManager>.Instance;
            Assert.False(MoPubHelper.IsInterstitalAdReady("googleplay-phone-berry-bonus"));
            Assert.True(ads.IsTriggerReady(EAdTriggers.BERRY_BONUS));
            bool? result = null;
            // The capture spans the show and 0.25 s of steps, long enough for the AdColony view to
            // finish and its metric to be logged.
            string log = Capture(() =>
            {
                ads.ShowTrigger(EAdTriggers.BERRY_BONUS, r => result = r);
                Step(0.25f);
            });

            Assert.True(result);
            Assert.Contains("Metric: page view AD_COLONY", log);
            Assert.False(AudioManager.AllDisabled);
        }

        [Fact]
        public void AdTrigger_NotReady_CallsBackFalseAtOnce()
        {
            Boot();
            TGD_AdManager ads = Singleton<TGD_AdManager>.Instance;
            // The results ads are preloaded too; shown outside the manager, one is used up.
            Assert.True(ads.IsTriggerReady(EAdTriggers.ENDLESS_RESULTS) && ads.IsTriggerReady(EAdTriggers.JOURNEY_RESULTS));
            // Showing the journey-results unit directly through MoPubAdManager uses it up without
            // TGD_AdManager, and this is what makes the trigger not ready.
            MoPubAdManager.Instance.ShowInterstitialAd("JourneyResults", null);
            Assert.False(ads.IsTriggerReady(EAdTriggers.JOURNEY_RESULTS));
            bool? result = null;
            // A trigger that is not ready calls back false before ShowTrigger returns, with no
            // Step and without muting audio.
            ads.ShowTrigger(EAdTriggers.JOURNEY_RESULTS, r => result = r);

            Assert.False(result);
            Assert.False(AudioManager.AllDisabled);
        }

        // The button hides itself on Awake unless the saved age is 13 or more.
        [Theory]
        [InlineData(-1, false)]
        [InlineData(12, false)]
        [InlineData(13, true)]
        public void AgeRestrictedButton_HidesUnderAge(int _age, bool _shown)
        {
            // AddComponent alone runs Awake here, so activeSelf is checked straight after, with no
            // Step.
            Boot(_age);
            GameObject button = new GameObject("Button");
            button.AddComponent<AgeRestrictedButton>();

            Assert.Equal(_shown, button.activeSelf);
        }
    }
}
