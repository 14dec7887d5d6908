/*
 * Checks services through the booted game's container and the static remote-config store: an
 * analytics event gains parameters from a registered filler, remote values replace only the
 * attributed fields whose text parses, and the start-up country lookup reads a local HTTP server.
 * The geo tests write an IpApiConfig asset that points at that server before Boot, then wait for
 * the start-up waiters to report ready. The remote-config test runs without a game and clears the
 * process-wide values in a finally block.
 */
using System.Collections.Generic;
using Raldetra.Core.Analytics;
using Raldetra.Core.RemoteConfigs;
using Raldetra.Modules.Core.Scripts.Services;
using UnityEngine;
using Xunit;
using Zenject;

namespace Tests
{
    public class ServicesTests
    {
        [Fact]
        public void AnEventReachesTheBoundAnalyticsWithItsDefaultParameters()
        {
            using var game = new TestGame();
            game.Boot();
            Assert.True(game.RunUntil(() => FirebaseManager.Instance.IsReady.Value && Facebook.Unity.FB.IsInitialized));
            var analytics = ProjectContext.Instance.Container.Resolve<IAnalytics>();
            // Each filler receives the event's parameter dictionary and returns it with defaults
            // added; here level_id 3 is appended after the event's own coins.
            analytics.ParametersFiller.Add(parameters =>
            {
                parameters["level_id"] = 3;
                return parameters;
            });

            analytics.CustomEvent(new AnalyticsEvent("shop_open").AddParameter("coins", 40));
            // This call to Firebase alone logs only its own parameter, without level_id.
            analytics.CustomEvent("no_defaults", new Dictionary<string, object> { ["a"] = 1 }, AnalyticsType.Firebase, false);

            Assert.True(game.Logged("[Facebook] LogAppEvent shop_open {[coins, 40], [level_id, 3]}"));
            Assert.True(game.Logged("[Firebase] LogEvent no_defaults {[a, 1]}"));
        }

        /// <summary>
        /// Keys are renamed here, to Health through the constructor and to ShowAt through the key
        /// property, so the remote names differ from the field names; m_unmarked has no attribute
        /// and keeps 7 even though a value under its name is supplied.
        /// </summary>
        private class KindsConfig : RemoteConfig
        {
            [RemoteFloatField] public float m_speed = 1f;
            [RemoteIntField("Health", false)] public int m_health = 3;
            [RemoteBoolField] public bool m_banner;
            [RemoteIntListField(key = "ShowAt")] public List<int> m_showAt;
            [RemoteJSONField] public Vector3 m_offset;
            [RemoteIntField] public int m_badValue = 5;
            public int m_unmarked = 7;
        }

        [Fact]
        public void RemoteValuesOverrideOnlyTheMarkedFieldsThatParse()
        {
            var config = ScriptableObject.CreateInstance<KindsConfig>();
            try
            {
                // Setting the values applies them at once to the config instance that already
                // exists, with no fetch involved.
                RemoteConfig.SetRemoteValues(new Dictionary<string, string>
                {
                    ["m_speed"] = "2.5", ["Health"] = "5", ["m_banner"] = "true", ["ShowAt"] = "[2, 5, 9]",
                    ["m_offset"] = "{\"x\":1,\"y\":2,\"z\":3}", ["m_badValue"] = "many", ["m_unmarked"] = "9"
                });

                Assert.Equal(2.5f, config.m_speed);
                Assert.Equal(5, config.m_health);
                Assert.True(config.m_banner);
                Assert.Equal(new List<int> { 2, 5, 9 }, config.m_showAt);
                Assert.Equal(new Vector3(1, 2, 3), config.m_offset);
                Assert.Equal(5, config.m_badValue);
                Assert.Equal(7, config.m_unmarked);
            }
            finally
            {
                RemoteConfig.SetRemoteValues(new Dictionary<string, string>());
            }
        }

        private static void BootWithGeoServer(TestGame game, LocalServer server)
        {
            // The asset names its type through $type and sets m_url to the server's URL followed
            // by "json".
            game.SetAsset("IpApiConfig", "{\"$type\":\"Raldetra.Modules.Core.Scripts.Services.Scripts.IpApiConfig\",\"m_url\":\"" + server.Url + "json\"}");
            game.Boot();
            Assert.True(game.RunUntil(() => game.Logged("Startup waiters ready")));
        }

        [Fact]
        public void TheCountryIsLookedUpAtStartup()
        {
            using var game = new TestGame();
            // The answer names a gdpr dialog and the country FR, which the service reports as
            // inside the EU.
            using var server = new LocalServer(200, "{\"dialog_type\":\"gdpr\",\"min_age\":\"16\",\"country\":\"FR\"}");
            BootWithGeoServer(game, server);

            var geo = ProjectContext.Instance.Container.Resolve<IpApiService>().GeoData;
            Assert.True(game.Logged("IpApiWaiter complete: True"));
            Assert.True(geo.InEu);
            Assert.Equal("gdpr", geo.DialogType);
        }

        [Fact]
        public void AnUnreadableAnswerStillCompletesTheWaiter()
        {
            using var game = new TestGame();
            // A 502 with an HTML body completes the waiter with False and leaves GeoData null, but
            // start-up still reports its waiters ready.
            using var server = new LocalServer(502, "<html>bad gateway</html>");
            BootWithGeoServer(game, server);

            Assert.True(game.Logged("IpApiWaiter complete: False"));
            Assert.Null(ProjectContext.Instance.Container.Resolve<IpApiService>().GeoData);
        }
    }
}
