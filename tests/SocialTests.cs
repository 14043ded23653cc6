/*
 * Tests SocialGameServicesManager and the Google Play Games platform it installs as Social.Active.
 * It covers the ID tables, sign-in and its saved status, leaderboard submit and load, user
 * look-ups and achievement progress. PlayGameServices is scripted per test (refusing sign-in,
 * seeding scores and achievements) and read back afterwards. EncryptedPlayerPrefs is reloaded to
 * see what the manager saved. Auth and Report expect their callback to have run before the call
 * returns; otherwise result.Value throws InvalidOperationException.
 */
using System;
using System.IO;
using System.Linq;
using Disney.MobileNetwork;
using Prime31;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using VelreNor.TheGoodDinosaur;
using VelreNor.TheGoodDinosaur.SocialServices;
using VelreNor.TheGoodDinosaur.SocialServices.P31GPG;
using Xunit;

namespace Tests
{
    public class SocialTests : GameTest
    {
        /// <summary>
        /// Preference key for the saved auth status. The tests read 1 after a sign-in and 2 after a
        /// refused one, and the CheckAuth rows seed it before Boot.
        /// </summary>
        private const string AUTH_KEY = "velrenor.gooddino.socialservicesauthstatus";
        /// <summary>
        /// The ID SocialEnums gives for ELeaderboard.ENDLESS, also used to seed and show that
        /// leaderboard's scores.
        /// </summary>
        private const string ENDLESS_ID = "CgkI1LXM9qEHEAIQAQ";

        private static SocialGameServicesManager Manager { get { return SocialGameServicesManager.Instance; } }

        private static bool Auth()
        {
            bool? result = null;
            Manager.Authenticate(s => result = s);
            return result.Value;
        }

        private static bool Report(string _id, double _progress)
        {
            bool? result = null;
            Social.ReportProgress(_id, _progress, s => result = s);
            return result.Value;
        }

        private static GPGAchievementMetadata Ach(string _id, int _type, int _done, int _total, bool _unlocked = false)
        {
            return new GPGAchievementMetadata { achievementId = _id, type = _type, completedSteps = _done, numberOfSteps = _total, unlocked = _unlocked };
        }

        private static GPGAchievementMetadata Get(string _id)
        {
            return PlayGameServices.getAllAchievementMetadata().Find(a => a.achievementId == _id);
        }

        private static bool OverlayShown()
        {
            // A missing overlay child counts as not shown rather than throwing.
            Transform overlay = DialogManager.Instance.transform.FindChild("Overlay");
            return overlay != null && overlay.gameObject.activeSelf;
        }

        [Fact]
        public void SocialEnumsGiveTheGoogleIds()
        {
            Boot();
            // Values are mapped in enum order, so indexing by (int)STORY_COMPLETE holds only while
            // the values run 0, 1, 2 and so on. 31 distinct IDs with the shared prefix means no
            // two achievements share an ID.
            string[] ids = Enum.GetValues(typeof(EAchievement)).Cast<EAchievement>().Select(SocialEnums.GetAchievementID).ToArray();
            Assert.Equal(31, ids.Where(id => id.StartsWith("CgkI1LXM9qEHEAIQ")).Distinct().Count());
            Assert.Equal("CgkI1LXM9qEHEAIQAA", ids[(int)EAchievement.STORY_COMPLETE]);
            Assert.Equal("CgkI1LXM9qEHEAIQEw", SocialEnums.GetAchievementID(EAchievement.CONTINUE_AD));

            var log = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(log);
            try
            {
                // An unmapped value gives an empty string and a log line, not an exception; the
                // leaderboard look-up below also gives empty for an unmapped value.
                Assert.Equal("", SocialEnums.GetAchievementID((EAchievement)99));
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Contains("Invalid Achievement ID for this platform: 99", log.ToString());
            Assert.Equal(ENDLESS_ID, SocialEnums.GetLeaderboardID(ELeaderboard.ENDLESS));
            Assert.Equal("", SocialEnums.GetLeaderboardID((ELeaderboard)1));
        }

        [Fact]
        public void AuthenticateOfAgeSignsInAndSavesTheStatus()
        {
            // Boot(20) is of age, so the Prime31 platform is installed as Social.Active, but with
            // no saved status the boot does not sign in.
            Boot(20);
            Assert.Same(Prime31GooglePlayGames.Instance, Social.Active);
            Assert.False(Manager.IsAuthenticated());

            Assert.True(Auth());
            Assert.True(Manager.IsAuthenticated());
            Assert.Equal(SocialGameServicesManager.EAuthStatus.DID_AUTH, Manager.GetAuthStatus());
            // Reloaded, so the value checked is the stored one.
            EncryptedPlayerPrefs.Load();
            Assert.Equal(1, EncryptedPlayerPrefs.GetInt(AUTH_KEY, 0));
        }

        [Fact]
        public void RefusedSignInSavesAndShowsTheDialogUnlessSuppressed()
        {
            Boot(20);
            PlayGameServices.setSignInRefused(true);
            // SuppressMessages is set by the caller; the refusal still returns false either way,
            // and only the dialog depends on it.
            Manager.SuppressMessages = true;
            Assert.False(Auth());
            Assert.False(DialogManager.Instance.DialogShown);

            Manager.SuppressMessages = false;
            Assert.False(Auth());
            Assert.Contains("Could not sign in to Google Play Games.", DialogManager.Instance.GetComponentsInChildren<Text>().Select(t => t.text));
            EncryptedPlayerPrefs.Load();
            Assert.Equal(2, EncryptedPlayerPrefs.GetInt(AUTH_KEY, 0));

            // Once signed in, the answer is true at once, whatever the service would say now.
            PlayGameServices.setSignInRefused(false);
            Assert.True(Auth());
            PlayGameServices.setSignInRefused(true);
            Assert.True(Auth());
        }

        [Fact]
        public void UnderAgeNeverSignsIn()
        {
            // Boot with no age takes the under-age path: sign-in fails without reaching the
            // service, and SubmitScore calls back false at once.
            Boot();
            Assert.False(Auth());
            bool? submitted = null;
            Manager.SubmitScore(ELeaderboard.ENDLESS, 400, s => submitted = s);
            Assert.False(submitted);
            Assert.False(PlayGameServices.isSignedIn());
            Assert.Equal(SocialGameServicesManager.EAuthStatus.NONE, Manager.GetAuthStatus());
            Assert.False(DialogManager.Instance.DialogShown);
        }

        [Theory]
        [InlineData(1, 20, false, true)]
        [InlineData(0, 20, false, false)]
        [InlineData(1, 12, false, false)]
        [InlineData(1, 20, true, false)]
        public void CheckAuthSilentlySignsInOnlyAPlayerWhoDid(int _status, int _age, bool _refused, bool _signedIn)
        {
            // The status is saved before Boot, so the boot's silent check reads it. Saved 1 at age
            // 20 signs in; saved 0, age 12, or a refusing service does not; and no row shows a
            // dialog.
            EncryptedPlayerPrefs.SetInt(AUTH_KEY, _status);
            EncryptedPlayerPrefs.Save();
            PlayGameServices.setSignInRefused(_refused);
            Boot(_age);
            Assert.Equal(_signedIn, PlayGameServices.isSignedIn());
            Assert.False(DialogManager.Instance.DialogShown);
            Assert.False(Manager.SuppressMessages);
        }

        [Fact]
        public void LeaderboardsSubmitLoadAndDisplay()
        {
            Boot(20);
            PlayGameServices.setScore(ENDLESS_ID, "p2", "Bo", 500);
            PlayGameServices.setScore(ENDLESS_ID, "p3", "Cy", 300);
            bool? overlayWhileSubmitting = null, submitted = null;
            // Reads the overlay from inside the service's success event, that is, while the submit
            // is still in progress. The handler is removed at once because the event is static and
            // would otherwise reach later tests.
            Action<string, System.Collections.Generic.Dictionary<string, object>> watch = (id, what) => overlayWhileSubmitting = OverlayShown();
            GPGManager.submitScoreSucceededEvent += watch;
            Manager.SubmitScore(ELeaderboard.ENDLESS, 400, s => submitted = s);
            GPGManager.submitScoreSucceededEvent -= watch;
            Assert.True(submitted);
            Assert.True(overlayWhileSubmitting);
            Assert.False(OverlayShown());

            SocialGameServicesManager.ScoreEntry[] entries = null;
            // Scores arrive after a Step and are ranked by value. 500, 400 and 300 give ranks 1, 2
            // and 3, with the local 400 submitted above in the middle.
            Manager.LoadLeaderboard(ELeaderboard.ENDLESS, e => entries = e);
            Step(1f / 60f);
            Assert.Equal(new[] { "Bo", "Local Player", "Cy" }, entries.Select(e => e.userName));
            Assert.Equal(new long[] { 500, 400, 300 }, entries.Select(e => e.score));
            Assert.Equal(new long[] { 1, 2, 3 }, entries.Select(e => e.rank));

            Manager.DisplayLeaderboard(ELeaderboard.ENDLESS);
            Assert.Equal(ENDLESS_ID, PlayGameServices.leaderboardShown);

            // Look-ups in flight together each get their own players; an unknown player fails its own.
            IUserProfile[] both = null, one = null, unknown = null;
            // All three look-ups are issued before the one Step, so they are pending together.
            Social.LoadUsers(new[] { "p2", PlayGameServices.LOCAL_PLAYER_ID }, u => both = u);
            Social.LoadUsers(new[] { "p3" }, u => one = u);
            Social.LoadUsers(new[] { "nobody" }, u => unknown = u);
            Step(1f / 60f);
            Assert.Equal(new[] { "Bo", "Local Player" }, both.Select(u => u.userName));
            Assert.Equal("Cy", one.Single().userName);
            Assert.Empty(unknown);
        }

        [Fact]
        public void LeaderboardRefusalsAndRange()
        {
            Boot(20);
            PlayGameServices.setScore(ENDLESS_ID, "p2", "Bo", 500);
            PlayGameServices.setScore(ENDLESS_ID, "p3", "Cy", 300);
            bool called = false;
            SocialGameServicesManager.ScoreEntry[] entries = new SocialGameServicesManager.ScoreEntry[0];
            // Not signed in yet, so the callback runs at once with null; the empty-array sentinel
            // tells a null answer apart from no call.
            Manager.LoadLeaderboard(ELeaderboard.ENDLESS, e => { called = true; entries = e; });
            Assert.True(called);
            Assert.Null(entries);
            // A maxNumResults of 101 is rejected with ArgumentException rather than a callback.
            Assert.Throws<ArgumentException>(() => Manager.LoadLeaderboard(ELeaderboard.ENDLESS, e => { }, maxNumResults: 101));

            // A refused sign-in makes SubmitScore call back false without leaving the overlay up.
            PlayGameServices.setSignInRefused(true);
            bool? submitted = null;
            Manager.SubmitScore(ELeaderboard.ENDLESS, 400, s => submitted = s);
            Assert.False(submitted);
            Assert.False(OverlayShown());

            PlayGameServices.setSignInRefused(false);
            Auth();
            // startRange counts from 1: starting at 2 with one result gives the second of Bo 500
            // and Cy 300, so Cy at rank 2. No local score was submitted in this test.
            Manager.LoadLeaderboard(ELeaderboard.ENDLESS, e => entries = e, startRange: 2, maxNumResults: 1);
            Step(1f / 60f);
            Assert.Equal("Cy", Assert.Single(entries).userName);
            Assert.Equal(2, entries[0].rank);
        }

        [Fact]
        public void AchievementsReportDisplayAndResume()
        {
            Boot(20);
            // A and C are type 0 with no steps, and B is type 1 at 5 of 10 steps; C starts
            // unlocked.
            PlayGameServices.setAchievements(Ach("A", 0, 0, 0), Ach("B", 1, 5, 10), Ach("C", 0, 0, 0, true));
            Auth();
            Assert.True(Report("A", 100));
            Assert.True(Get("A").unlocked);
            // 80% of B's 10 steps is 8, so the recorded steps move from 5 to 8.
            Assert.True(Report("B", 80));
            Assert.Equal(8, Get("B").completedSteps);

            Manager.DisplayAchievements();
            Assert.True(PlayGameServices.achievementsShown);

            // The service loses C: the tracker's cache from the sign-in unlocks it again on resume only.
            PlayGameServices.setAchievements(Ach("C", 0, 0, 0));
            // Sends Unity's pause callback by name: true pauses, and the false below resumes.
            Manager.gameObject.SendMessage("OnApplicationPause", true);
            Assert.False(Get("C").unlocked);
            Manager.gameObject.SendMessage("OnApplicationPause", false);
            Assert.True(Get("C").unlocked);
        }

        [Fact]
        public void ReportProgressRefusals()
        {
            Boot(20);
            PlayGameServices.setAchievements(Ach("B", 1, 5, 10), Ach("N", 0, 0, 0));
            // Refused before sign-in, and the service's steps stay at 5.
            Assert.False(Report("B", 100));
            Auth();
            // After sign-in, step progress is refused when it does not go forward: 40% of 10 is 4,
            // below 5, and 50% is 5, equal.
            Assert.False(Report("B", 40));
            Assert.False(Report("B", 50));
            // A partial report on a type 0 achievement is refused, and so is any report on an
            // unknown ID, even at 100.
            Assert.False(Report("N", 50));
            Assert.False(Report("X", 50));
            Assert.False(Report("X", 100));
            Assert.Equal(5, Get("B").completedSteps);
            Assert.False(Get("N").unlocked);
        }
    }
}
