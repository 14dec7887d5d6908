// UA and retention analytics (005) in the booted game: the saved AnalyticsData, sessions and days, the
// events, the summaries posted to the REST server once at quit; and Amplitude as an analytics
// back end.
using System;
using System.IO;
using System.Linq;
using CustomPlugins.AdsAndAnalytics.RaldetraAds.Scripts;
using Newtonsoft.Json;
using Raldetra.Core.Ads;
using Raldetra.Core.Analytics;
using Xunit;
using Zenject;

namespace Tests
{
    public class UAEventsTests
    {
        /// <summary>
        /// Reads the AnalyticsData file from the game's data folder on each call, so after a quit
        /// it shows exactly what was saved.
        /// </summary>
        private static AnalyticsData Saved(TestGame game) =>
            JsonConvert.DeserializeObject<AnalyticsData>(File.ReadAllText(Path.Combine(game.DataFolder, "AnalyticsData")));

        /// <summary>
        /// Runs the start's command as typed and throws its output away.
        /// </summary>
        private static void Pause() => Start.Commands.Execute("pause", TextWriter.Null);

        private static void Quit() => Start.Commands.Execute("quit", TextWriter.Null);

        // A pause (also one before the data is read) posts no summary; quit saves and posts global, played and
        // watched, and ends once they are answered.
        [Fact]
        public void EachStartCountsASessionAndQuitEndsOnceItsSummariesAreAnswered()
        {
            using var game = new TestGame();
            using var server = new LocalServer(200, "ok");
            // Points the REST manager at the local server's /events path, so the summaries posted
            // at quit arrive there and can be counted.
            game.SetAsset("PlayerRestManager", $"{{\"$type\": \"PlayerRestManager\", \"m_url\": \"{server.Url}events\"}}");

            game.Boot();
            Pause();
            Assert.True(game.RunUntil(() => game.Logged("UAEventsWaiter complete: True")));
            Pause();
            game.Run(1f);
            Assert.Equal(0, server.Requests);
            // Only log lines written from here on belong to this quit.
            var mark = game.Log.Count;
            Quit();
            // Quit returns only after all three summary requests, one per name, have reached the
            // server.
            Assert.Equal(3, server.Requests);
            Assert.Equal(1, Saved(game).m_sessionsCount);
            foreach (var name in new[] { "global", "played", "watched" })
                Assert.Single(game.Log.Skip(mark), line => line.StartsWith("[REST] POST") && line.Contains("{\"name\":\"" + name + "\""));
            // On this first session the global summary carries count "0" and total "1", sent as
            // strings.
            Assert.True(game.Logged("[REST] POST " + server.Url + "events {\"name\":\"global\",\"parameters\":{\"group\":\"session\",\"custom_data\":{\"count\":\"0\",\"total\":\"1\"}"));

            // Boots again on the same data folder, so the saved data from the first run is read
            // back in; the wait is for the second completion line.
            Start.Program.Boot(game.DataFolder);
            Assert.True(game.RunUntil(() => game.Log.Count(line => line == "UAEventsWaiter complete: True") == 2));
            Quit();
            Assert.Equal(2, Saved(game).m_sessionsCount);
        }

        [Fact]
        public void AStartTheDayAfterTheLastIsADayOneReturn()
        {
            using var game = new TestGame();
            // A little over a day before now, so this start falls on the day after the last
            // launch.
            var yesterday = DateTime.Now.AddDays(-1.01);
            Directory.CreateDirectory(game.DataFolder);
            File.WriteAllText(Path.Combine(game.DataFolder, "AnalyticsData"),
                JsonConvert.SerializeObject(new AnalyticsData { m_firstLaunch = yesterday, m_lastLaunch = yesterday, m_sessionsCount = 1 }));

            game.Boot();
            Assert.True(game.RunUntil(() => game.Logged("UAEventsWaiter complete: True")));

            Assert.True(game.Logged("{\"name\":\"return\",\"parameters\":{\"group\":\"retention_day_1\""));
            Assert.True(game.Logged("\"retention_day_1_return_count\":1"));
            Pause();
            Assert.True(game.Logged(AnalyticsEventConstants.Event1stRetention));
            Quit();
            // After quit, the saved flag is false and the session count has gone up from the
            // seeded 1 to 2.
            Assert.True(Saved(game).m_wasDay1Retention == false && Saved(game).m_sessionsCount == 2);
        }

        // Days on, a level complete whose session count is none of the points sends no retention and keeps the last launch.
        [Fact]
        public void ALevelCompleteOffTheSessionPointsSendsNoRetention()
        {
            using var game = new TestGame();
            var fourDaysAgo = DateTime.Now.AddDays(-4);
            Directory.CreateDirectory(game.DataFolder);
            File.WriteAllText(Path.Combine(game.DataFolder, "AnalyticsData"), JsonConvert.SerializeObject(
                new AnalyticsData { m_firstLaunch = fourDaysAgo, m_lastLaunch = fourDaysAgo, m_sessionsCount = 1, m_loggedSession = 1 }));

            game.Boot();
            Assert.True(game.RunUntil(() => game.Logged("UAEventsWaiter complete: True")));
            // The listener is taken from the project container of the booted game.
            ProjectContext.Instance.Container.Resolve<ILevelCompleteListener>().OnLevelComplete(2);

            Assert.False(game.Logged(AnalyticsEventConstants.Event2ndRetention));
            Quit();
            // The launch date seeded four days ago must come back unchanged after the JSON round
            // trip.
            Assert.Equal(fourDaysAgo, Saved(game).m_lastLaunch);
        }

        [Fact]
        public void ALevelCompleteSendsTheSessionAndLevelEventsAndAdClicksAndClosesAreCounted()
        {
            using var game = new TestGame();
            // With no seeded data this boot is a first start.
            game.Boot();
            Assert.True(game.RunUntil(() => game.Logged("UAEventsWaiter complete: True")));
            var container = ProjectContext.Instance.Container;

            container.Resolve<ILevelCompleteListener>().OnLevelComplete(1);
            Assert.True(game.Logged(AnalyticsEventConstants.Event1stLongSessions));
            Assert.True(game.Logged(AnalyticsEventConstants.EventLevelCompleteName));

            var ads = container.Resolve<IAds>();
            // Waits in real time until the ads back end has a rewarded video ready.
            Assert.True(game.RunUntil(() => ads.IsRewardedVideoAvailable));
            ads.TryShowRewardedVideo(null, null, null, null, "test");
            game.Run(1f);
            // Click returns true only if ClickAd is showing, here inside the rewarded video just
            // opened.
            Assert.True(Start.Commands.Click("ClickAd"));
            Assert.True(game.Logged(AnalyticsEventConstants.AdvertisementRewardClickName));
            // Leaves time for the ad to close before the quit saves the counts.
            game.Run(3f);
            Quit();
            Assert.Equal(1, Saved(game).m_watchedAdsCount);
            Assert.Equal(1, Saved(game).m_loggedSet);
        }

        [Fact]
        public void AmplitudeInitialisesWithItsKeyAndSendsEventsWhileAllowed()
        {
            using var game = new TestGame();
            game.Boot();
            // Boot defaults to Android, so the Android key is expected.
            Assert.True(game.Logged("[Amplitude] initialised with key 'fake-amplitude-android-key' for 'com.raldetra.game'"));
            var amplitude = AnalyticsManager.Managers.OfType<AmplitudeAnalyticsManager>().Last();

            amplitude.CustomEvent("shop_open", new System.Collections.Generic.Dictionary<string, object> { ["coins"] = 40 }, AnalyticsType.Amplitude);
            Assert.True(game.Logged("[Amplitude] event shop_open {\"coins\":40}"));

            // Withdrawing the sharing consent turns Amplitude's opt-out on, after which events are
            // no longer logged.
            amplitude.OnShareAnalyticsDataValueSet(AnalyticsStatus.Disabled);
            amplitude.CustomEvent("shop_close", null, AnalyticsType.Amplitude);
            Assert.True(game.Logged("[Amplitude] opt out True"));
            Assert.False(game.Logged("[Amplitude] event shop_close"));
        }
    }
}
