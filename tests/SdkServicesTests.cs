// Firebase and its remote configs, Facebook, AppsFlyer, the analytics dispatch to their back ends, and
// the render-look components (015, 016, 018, 014).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Facebook.Unity;
using Raldetra.Analytics.Facebook;
using Raldetra.BaseShaders.Custom;
using Raldetra.BaseShaders.VertexAnimation;
using Raldetra.BaseShaders.Vignette;
using Raldetra.Core.Analytics;
using Raldetra.Core.Modules.Scripts.Proxies;
using Raldetra.Core.RemoteConfigs;
using UnityEngine;
using Xunit;
using Zenject;

namespace Tests
{
    public class SdkServicesTests
    {
        /// <summary>
        /// One field for each kind of remote attribute, each with a default value so a test can see
        /// whether a remote value replaced it; m_badValue keeps 5 when its text does not parse as
        /// an int.
        /// </summary>
        private class KindsConfig : RemoteConfig
        {
            [RemoteFloatField] public float m_speed = 1f;
            [RemoteIntField] public int m_health = 3;
            [RemoteBoolField] public bool m_banner;
            [RemoteIntListField] public List<int> m_showAt;
            [RemoteJSONField] public Vector3 m_offset;
            [RemoteIntField] public int m_badValue = 5;
        }

        /// <summary>
        /// Waits until Firebase has tried its fetch and FB is initialised; both start during boot,
        /// and the remote values and analytics logs depend on them.
        /// </summary>
        private static bool Ready(TestGame game) =>
            game.RunUntil(() => FirebaseManager.Instance.IsFetchTried.Value && FB.IsInitialized);

        [Fact]
        public void FirebaseInitialisesTriesItsFetchAndTheWaiterCompletes()
        {
            using var game = new TestGame();
            game.Boot();
            Assert.True(Ready(game));

            // With no remote file the fetch fails, yet Firebase is ready, IsFetched stays false
            // and the waiter still completes with True, so a failed fetch does not hold up
            // start-up.
            Assert.True(FirebaseManager.Instance.IsReady.Value);
            Assert.False(FirebaseManager.Instance.IsFetched.Value);
            Assert.True(game.RunUntil(() => game.Logged("FirebaseWaiter complete: True")));
            Assert.True(game.Logged("[Firebase] RemoteConfig fetch failed"));
        }

        [Fact]
        public void ARemoteValueOfEachKindReachesAConfigThroughFirebasesFetchAndABadOneIsReported()
        {
            using var game = new TestGame();
            // The file holds one value of each kind, and m_badValue is a word rather than a
            // number; the environment variable points Firebase's fetch at this file.
            var file = Path.Combine(game.DataFolder, "remote.json");
            Directory.CreateDirectory(game.DataFolder);
            File.WriteAllText(file, "{\"m_speed\": 2.5, \"m_health\": 5, \"m_banner\": true, \"m_showAt\": [2, 5, 9], " +
                                    "\"m_offset\": {\"x\": 1, \"y\": 2, \"z\": 3}, \"m_badValue\": \"many\"}");
            Environment.SetEnvironmentVariable("FIREBASE_REMOTE_CONFIG", file);
            // The config is created before Boot, and its fields hold the fetched values
            // afterwards, so an existing config takes in values when the fetch arrives.
            var config = ScriptableObject.CreateInstance<KindsConfig>();
            try
            {
                game.Boot();
                Assert.True(Ready(game));

                Assert.True(FirebaseManager.Instance.IsFetched.Value);
                // GetConfig gives back the raw text, while the config field holds the parsed
                // float.
                Assert.Equal("2.5", FirebaseManager.Instance.GetConfig("m_speed"));
                Assert.Equal(2.5f, config.m_speed);
                Assert.Equal(5, config.m_health);
                Assert.True(config.m_banner);
                Assert.Equal(new List<int> { 2, 5, 9 }, config.m_showAt);
                Assert.Equal(new Vector3(1, 2, 3), config.m_offset);
                Assert.Equal(5, config.m_badValue);
                // The value that does not parse is logged as a remote-config issue whose JSON
                // names the affected parameter.
                Assert.True(game.Logged("[Firebase] remote config issue: {\"applicationVersion\":\"1.0\",\"affectedParameters\":[{\"parameterName\":\"m_badValue\""));
            }
            finally
            {
                // The environment variable, the static remote values and the config are
                // process-wide, so they are reset here in order not to carry over into later
                // tests.
                Environment.SetEnvironmentVariable("FIREBASE_REMOTE_CONFIG", null);
                RemoteConfig.SetRemoteValues(new Dictionary<string, string>());
                UnityEngine.Object.DestroyImmediate(config);
            }
        }

        [Fact]
        public void FacebookInitialisesThenActivatesTheApp()
        {
            using var game = new TestGame();
            game.Boot();
            var facebook = UnityEngine.Object.FindObjectOfType<FacebookManager>();
            Assert.False(facebook.IsInitialized.Value);

            // Not initialised right after boot; once it is, IsUnityShown is true, and the log
            // positions show Init came before ActivateApp.
            Assert.True(game.RunUntil(() => facebook.IsInitialized.Value));

            Assert.True(facebook.IsUnityShown.Value);
            Assert.True(game.Log.IndexOf("[Facebook] Init") < game.Log.IndexOf("[Facebook] ActivateApp"));
        }

        [Fact]
        public void AppsFlyerStartsWithThePlatformsKeyAndAppId()
        {
            using var game = new TestGame();
            // Booting as an iPhone player picks the iOS key and app id; FindAll keeps only the
            // AppsFlyer lines in log order, so the assertion fixes both the values and their
            // order: key, app id, init, ad-revenue start.
            game.Boot(RuntimePlatform.IPhonePlayer);
            game.Run(0.1f);

            Assert.Equal(new[] { "[AppsFlyer] setAppsFlyerKey af-dev-key-ios", "[AppsFlyer] setAppID id0000000000", "[AppsFlyer] init", "[AppsFlyer] AdRevenue start" },
                game.Log.FindAll(line => line.StartsWith("[AppsFlyer]")));
        }

        [Fact]
        public void AnEventReachesOnlyTheBackEndsItsFlagsNameWhileConsentAllows()
        {
            using var game = new TestGame();
            game.Boot();
            Assert.True(Ready(game));
            var analytics = ProjectContext.Instance.Container.Resolve<IAnalytics>();
            Assert.IsType<RaldetraAnalyticsProxy>(analytics);

            // An event flagged UA reaches Firebase and AppsFlyer but not Facebook; once consent is
            // set to Disabled, even an event flagged All logs nothing.
            analytics.CustomEvent("bought", new Dictionary<string, object> { ["coins"] = 40 }, AnalyticsType.UA, false);
            analytics.OnShareAnalyticsDataValueSet(AnalyticsStatus.Disabled);
            analytics.CustomEvent("hidden", null, AnalyticsType.All, false);

            Assert.True(game.Logged("[Firebase] LogEvent bought {[coins, 40]}"));
            Assert.True(game.Logged("[AppsFlyer] sendEvent bought {[coins, 40]}"));
            Assert.False(game.Logged("[Facebook] LogAppEvent bought"));
            Assert.False(game.Logged("hidden"));
        }

        [Fact]
        public void TheSettingBindsTheLoggingDummy()
        {
            using var game = new TestGame();
            // With the dummy setting the proxy forwards to a default logger, and an event sent
            // with only a name logs an empty parameter set.
            game.UseAnalyticsDummy();
            game.Boot();
            var analytics = ProjectContext.Instance.Container.Resolve<IAnalytics>();

            Assert.IsType<RaldetraAnalyticsProxy>(analytics);
            analytics.CustomEvent("menu_open");
            Assert.True(game.Logged("[Analytics Default] menu_open {}"));
        }

        /// <summary>
        /// Writes a private instance field by reflection; it wires the shifter's fields before the
        /// shifter is activated.
        /// </summary>
        private static void Set(object target, string field, object value) =>
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

        // The render look placed on the shipped level: the light settings, the camera's vignette, the floor's
        // colour mixer; the vertex shift on a mesh of its own.
        [Fact]
        public void TheLevelsRenderLookPushesItsValuesAndBuildsTheVignette()
        {
            using var game = new TestGame();
            // The shipped level has already pushed its light settings on start: a fog start of 40,
            // 32 LUT colours and the screen-space fog keyword.
            ItemTests.StartLevel(game);
            Assert.Equal(40f, Shader.GetGlobalFloat(Shader.PropertyToID("_FogStart")));
            Assert.Equal(32, Shader.GetGlobalInt(Shader.PropertyToID("_LutColors")));
            Assert.True(Shader.IsKeywordEnabled("_SCREEN_SPACE_FOG"));
            var light = UnityEngine.Object.FindObjectOfType<LightSettings>();
            // Turning grayscale on enables the global _GRAYSCALE keyword, and the fog top colour
            // is written straight to the global shader colour.
            light.SetGrayscale(true, 0.5f);
            light.SetFogTopColor(Color.red);
            Assert.Equal(Color.red, Shader.GetGlobalColor(Shader.PropertyToID("_FogTopColor")));
            Assert.True(Shader.IsKeywordEnabled("_GRAYSCALE"));

            var mixer = UnityEngine.Object.FindObjectOfType<ColorMixer>();
            mixer.SetColors(Color.red, Color.green, Color.blue, Color.white);
            Assert.Equal(Color.green, mixer.GetComponent<MeshRenderer>().material.GetColor(Shader.PropertyToID("_Color2")));
            // With colours red, green and blue, the ratio (0.5, 0.5, 0) mixes to 0.5·red +
            // 0.5·green = (0.5, 0.5, 0) with alpha 1.
            Assert.Equal(new Color(0.5f, 0.5f, 0f, 1f), mixer.MixFinalColorFromRatio(new Vector3(0.5f, 0.5f, 0f)));

            // The vignette lives under a camera; its mesh is a four-vertex quad, and SetWidth
            // writes _Width to the shared material.
            var vignette = UnityEngine.Object.FindObjectOfType<VignetteRenderer>();
            Assert.NotNull(vignette.GetComponentInParent<Camera>());
            vignette.SetWidth(0.7f);
            Assert.Equal(4, vignette.GetComponent<MeshFilter>().sharedMesh.vertexCount);
            Assert.Equal(0.7f, vignette.GetComponent<MeshRenderer>().sharedMaterial.GetFloat(Shader.PropertyToID("_Width")));

            var shifted = new GameObject("Shifted");
            // The object starts inactive so both fields are set before the shifter wakes up; on
            // activation it writes the offset into UV channel 1 as (12, 0) for each of the three
            // vertices.
            shifted.SetActive(false);
            var filter = shifted.AddComponent<MeshFilter>();
            filter.sharedMesh = new Mesh { vertices = new Vector3[3] };
            var shifter = shifted.AddComponent<VertexAnimationShifter>();
            Set(shifter, "filter", filter);
            Set(shifter, "offset", 12);
            shifted.SetActive(true);
            var offsets = new List<Vector2>();
            filter.mesh.GetUVs(1, offsets);
            Assert.Equal(new[] { new Vector2(12, 0), new Vector2(12, 0), new Vector2(12, 0) }, offsets);
        }
    }
}
