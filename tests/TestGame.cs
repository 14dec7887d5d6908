// Helpers for the tests: a fresh engine and save folder, the game's log, and a small HTTP server on
// this machine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public sealed class TestGame : IDisposable
    {
        public readonly List<string> Log = new List<string>();
        public readonly string DataFolder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

        // A test game starts with the GDPR consent stored (accepted, sharing allowed), as a returning player;
        // storeConsent: false starts it as a first start, which stops at the consent dialog.
        public TestGame(bool storeConsent = true)
        {
            PlayerLoop.Reset();
            Application.persistentDataPath = DataFolder;
            Debug.Logged += OnLogged;
            if (!storeConsent)
                return;
            foreach (var key in new[] { "GDPR_AcceptPrivacyPolicy", "GDPR_ShareAdvertisementData", "GDPR_ShareAnalyticsAndSupportData" })
                PlayerPrefs.SetInt(key, 1);
            PlayerPrefs.Save();
        }

        public void Boot(RuntimePlatform platform = RuntimePlatform.Android) => Start.Program.Boot(DataFolder, platform);

        public void Run(float seconds) => PlayerLoop.Run(seconds);

        // Steps frames, letting real time pass for network answers, until the condition holds.
        public bool RunUntil(Func<bool> condition, float realSeconds = 10f)
        {
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (!condition())
            {
                if (clock.Elapsed.TotalSeconds > realSeconds)
                    return false;
                PlayerLoop.Step();
                System.Threading.Thread.Sleep(2);
            }
            return true;
        }

        // Replaces an asset's file for this game (in a copy of Assets/), as a setting would.
        public void SetAsset(string key, string json)
        {
            var root = Path.Combine(DataFolder, "Assets");
            if (!Directory.Exists(root))
            {
                foreach (var file in Directory.GetFiles(AssetDatabase.Root, "*", SearchOption.AllDirectories))
                {
                    var target = Path.Combine(root, Path.GetRelativePath(AssetDatabase.Root, file));
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    File.Copy(file, target);
                }
            }
            File.WriteAllText(Path.Combine(root, key + ".json"), json);
            AssetDatabase.Root = root;
        }

        public bool Logged(string text) => Log.Exists(line => line.Contains(text));

        // Clicks as the start's `click` does, once the thing to click shows.
        public void Click(string name) => Assert.True(RunUntil(() => Start.Commands.Click(name)), name + " never showed");

        // The setting GAME_ADS=simulator: the game binds the project's ads simulator as IAds (until Dispose).
        public void UseAdsSimulator() => Environment.SetEnvironmentVariable("GAME_ADS", "simulator");

        // The setting GAME_ANALYTICS=dummy: the game binds the logging analytics dummy as IAnalytics (until Dispose).
        public void UseAnalyticsDummy() => Environment.SetEnvironmentVariable("GAME_ANALYTICS", "dummy");

        private void OnLogged(string text, LogType type) => Log.Add(text);

        public void Dispose()
        {
            Debug.Logged -= OnLogged;
            Environment.SetEnvironmentVariable("GAME_ANALYTICS", null);
            Environment.SetEnvironmentVariable("GAME_ADS", null);
            PlayerLoop.Reset();
            AssetDatabase.Root = null;
        }
    }

    // Answers every GET with the status and body the test gives, on 127.0.0.1.
    public sealed class LocalServer : IDisposable
    {
        private readonly HttpListener m_listener = new HttpListener();

        public LocalServer(int status, string body)
        {
            Port = new System.Random().Next(20000, 40000);
            m_listener.Prefixes.Add($"http://127.0.0.1:{Port}/");
            m_listener.Start();
            Task.Run(async () =>
            {
                while (m_listener.IsListening)
                {
                    var context = await m_listener.GetContextAsync();
                    Interlocked.Increment(ref m_requests);
                    context.Response.StatusCode = status;
                    var bytes = System.Text.Encoding.UTF8.GetBytes(body);
                    await context.Response.OutputStream.WriteAsync(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
            });
        }

        private int m_requests;

        // The requests received so far.
        public int Requests => m_requests;

        public int Port { get; }
        public string Url => $"http://127.0.0.1:{Port}/";

        public void Dispose() => m_listener.Close();
    }
}
