/*
 * Drives the Fetch Attribution button of UsingExample against a LocalServer, reached by mapping
 * the service host to its port through GAME_HOSTS. The tests check that a 200 body is logged whole
 * and that a 500 is logged as an exception.
 */
using System;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class AttributionTests
    {
        private static void ClickFetch(TestGame game, LocalServer server)
        {
            Environment.SetEnvironmentVariable("GAME_HOSTS", $"live.service.example=127.0.0.1:{server.Port}");
            new GameObject("UsingExample").AddComponent<UsingExample>();
            Assert.True(Start.Commands.Click("Fetch Attribution"));
            // Steps the player loop every 10 ms, at most 200 times (about 2 s), until a line with
            // the campaign or an exception has been logged.
            for (int i = 0; i < 200 && !game.Log.Exists(line => line.Contains("campaign") || line.StartsWith("[Exception]")); i++)
            {
                System.Threading.Thread.Sleep(10);
                PlayerLoop.Step();
            }
        }

        [Fact]
        public void TheButtonFetchesTheAttributionAndLogsIt()
        {
            using var game = new TestGame();
            using var server = new LocalServer(200, "{\"campaign\":\"spring\"}");
            ClickFetch(game, server);
            Assert.Contains("{\"campaign\":\"spring\"}", game.Log);
        }

        [Fact]
        public void AFailedFetchIsLoggedAsAnError()
        {
            using var game = new TestGame();
            using var server = new LocalServer(500, "down");
            ClickFetch(game, server);
            Assert.Contains(game.Log, line => line.StartsWith("[Exception]") && line.Contains("500"));
        }
    }
}
