// The level's end in the game flow (008): a won sub-level goes on to the next sub-level, a won level on to
// the next level with the profile advanced and saved, a lost one restarts until the restarts run out and
// then goes to the menu; and the pinned debug options (DebugGame) that drive it in the started game.
using System.Collections.Generic;
using Content.Scripts.CustomLevelStates;
using Modules.Core.Modules.Scripts.Model.User;
using Modules.Core.Modules.Scripts.ReworkModules;
using Raldetra.Core.Ads;
using Raldetra.GameCore.Gameplay;
using Raldetra.GameCore.Gameplay.Interfaces;
using Raldetra.GameCore.Gameplay.Loader;
using Raldetra.GameCore.Gameplay.States;
using Raldetra.GameCore.Main;
using Raldetra.GameCore.UI.Panels;
using UnityEngine;
using Xunit;
using Zenject;

namespace Tests
{
    /// <summary>
    /// Each test boots its own TestGame, starts a level through StartLevel, then drives a win or a
    /// loss through ILevelResult or the debug commands, and checks the states entered, the level
    /// shown and the profile.
    /// </summary>
    public class LevelEndTests
    {
        /// <summary>
        /// Names of the states entered, in order, recorded by the subscription made in StartLevel;
        /// tests clear it at chosen points so that Entered and InLevel see only what follows. xUnit
        /// builds a new instance for each test, so no record carries over between tests.
        /// </summary>
        private readonly List<string> m_entered = new List<string>();

        // Boots, starts the game from the menu and waits for the first level; answers the module's container.
        private DiContainer StartLevel(TestGame game, int levelIndex = 0)
        {
            game.Boot();
            var ui = ProjectContext.Instance.Container.Resolve<UIManager>();
            // The start button is clicked only once the menu is shown and the loading screen is
            // hidden.
            Assert.True(game.RunUntil(() => ui.IsShowed(UIPanels.MenuPanel) && !ui.IsLoadingVisible));
            // The module's own container is reached through the PrefabModuleInstaller above the
            // LevelLoader, not through the project container; User and StateManagerProxy are
            // resolved from it.
            var container = Loader.GetComponentInParent<PrefabModuleInstaller>().Container;
            // Setting the index before the start picks the level that loads: in the tests below, 0
            // gives Level_1_1, 1 gives Level_2_1 and 2 gives Level_2_2.
            container.Resolve<User>().Data.CurrentLevelIndex.Value = levelIndex;
            // The subscription is made before the start, so the start's own states are recorded
            // too; the Clear at the end drops them.
            container.Resolve<StateManagerProxy>().StateEnterSubscribers.Subscribe(state => m_entered.Add(state.GetType().Name));
            Assert.True(Start.Commands.Click("OnStartGame"));
            // The level counts as started once it shows and the last state entered is
            // BaseGameState.
            Assert.True(game.RunUntil(() => Loader.IsLevelShowed && m_entered.Count > 0 && m_entered[^1] == nameof(BaseGameState)));
            // The game runs half a second past that point before the record is cleared, so the
            // caller's checks see only the states entered after this method returns.
            game.Run(0.5f);
            m_entered.Clear();
            return container;
        }

        // The states entered, a state entered again at once (the gameplay state when its level shows) once.
        private List<string> Entered()
        {
            var entered = new List<string>();
            // Only neighbours are compared, so runs collapse: [A, B, B, C] gives [A, B, C], while
            // [A, B, A] stays as it is.
            foreach (var state in m_entered)
                if (entered.Count == 0 || entered[^1] != state)
                    entered.Add(state);
            return entered;
        }

        /// <summary>
        /// This is looked up again with FindObjectOfType on each use, so it follows whichever
        /// LevelLoader is in the scene at that moment.
        /// </summary>
        private static LevelLoader Loader => Object.FindObjectOfType<LevelLoader>();

        // Clicks, as a person would, the named button (or panel method) once it is on the screen.

        // The result panel after a win: Continue pays the coins, then Next closes it and the game goes on.
        private static void ContinueAndNext(TestGame game)
        {
            var ui = ProjectContext.Instance.Container.Resolve<UIManager>();
            // The test fails at once if the result panel never shows within RunUntil's wait,
            // before either click is tried.
            Assert.True(game.RunUntil(() => ui.IsShowed(UIPanels.ResultPanel)));
            game.Click("Wheel/Claim");
            game.Click("Next/Button");
        }

        // The lose panel after a loss: its restart button (OnRestartLevel) or its menu button (OnReturnToMenu).
        private static void OnLosePanel(TestGame game, string method)
        {
            var ui = ProjectContext.Instance.Container.Resolve<UIManager>();
            Assert.True(game.RunUntil(() => ui.IsShowed(UIPanels.LosePanel)));
            // The method name goes straight to game.Click, which takes a button name or a panel
            // method name alike.
            game.Click(method);
        }

        /// <summary>
        /// A level counts only if it shows and the last state entered is BaseGameState, so a level
        /// that has loaded before its gameplay state is entered does not count.
        /// </summary>
        private bool InLevel(string levelId) =>
            Loader.IsLevelShowed && Loader.CurrentLevelId == levelId && m_entered.Count > 0 && m_entered[^1] == nameof(BaseGameState);

        [Fact]
        public void AWonSubLevelWithSubLevelsLeftShowsTheNextSubLevel()
        {
            using var game = new TestGame();
            // Index 1 starts the first sub-level of the second level, Level_2_1.
            var container = StartLevel(game, 1);
            Assert.Equal("Level_2_1", Loader.CurrentLevelId);

            // Between sub-levels no panel has to be clicked; the win goes on by itself.
            container.Resolve<ILevelResult>().OnLevelComplete();

            Assert.True(game.RunUntil(() => InLevel("Level_2_2")));
            // A sub-level win passes only through SubLevelCompleteState and SubLevelStartState,
            // with no CustomLevelCompleteState and no interstitial.
            Assert.Equal(new[] { nameof(SubLevelCompleteState), nameof(SubLevelStartState), nameof(BaseGameState) }, Entered());
            var user = container.Resolve<User>();
            // The index moves from 1 to 2 and the sub-level counter to 1, while CurrentLevelNumber
            // stays 0, so a sub-level win is not counted as a finished level.
            Assert.Equal(2, user.Data.CurrentLevelIndex.Value);
            Assert.Equal(1, user.Data.CurrentSubLevel.Value);
            Assert.Equal(0, user.Data.CurrentLevelNumber);
        }

        [Fact]
        public void AWonLastSubLevelCompletesTheLevelAdvancesAndSavesTheProfileAndStartsTheNextLevel()
        {
            // The data folder is kept past the first game's disposal, so that the second game can
            // boot from the profile the first one saved.
            string dataFolder;
            using (var game = new TestGame())
            {
                dataFolder = game.DataFolder;
                var container = StartLevel(game, 2);
                Assert.Equal("Level_2_2", Loader.CurrentLevelId);

                container.Resolve<ILevelResult>().OnLevelComplete();
                // A completed level shows the result panel, which has to be claimed and left
                // before the next level starts.
                ContinueAndNext(game);

                Assert.True(game.RunUntil(() => InLevel("Level_3_1")));
                // This is the full level-end path: the level completes, an interstitial runs, then
                // the next level and its first sub-level start.
                Assert.Equal(new[] { nameof(SubLevelCompleteState), nameof(CustomLevelCompleteState), nameof(InterstitialState),
                    nameof(CustomLevelStartState), nameof(SubLevelStartState), nameof(BaseGameState) }, Entered());
                Assert.True(container.Resolve<DataModel>().LastSessionData.IsWin);
                // CurrentLevelNumber goes from 0 to 1 for the finished level.
                Assert.Equal(1, container.Resolve<User>().Data.CurrentLevelNumber);
            }

            using (var game = new TestGame())
            {
                // The game boots from the first game's data folder, so what it finds is what the
                // first game saved.
                Start.Program.Boot(dataFolder, RuntimePlatform.Android);
                Assert.True(game.RunUntil(() => ProjectContext.Instance.Container.Resolve<UIManager>().IsShowed(UIPanels.MenuPanel)));
                var user = ProjectContext.Instance.Container.Resolve<User>();
                // Index 3 and level number 1 come back from disk, and starting from the menu then
                // loads Level_3_1.
                Assert.Equal(3, user.Data.CurrentLevelIndex.Value);
                Assert.Equal(1, user.Data.CurrentLevelNumber);

                Assert.True(Start.Commands.Click("OnStartGame"));
                Assert.True(game.RunUntil(() => Loader.IsLevelShowed));
                Assert.Equal("Level_3_1", Loader.CurrentLevelId);
            }
        }

        [Fact]
        public void ALostLevelGoesToLevelFailAndRestartsTheLevel()
        {
            using var game = new TestGame();
            var container = StartLevel(game);
            // This is kept to check that the restart builds a new level object rather than showing
            // the same one again.
            var firstLevel = Loader.CurrentLevel;

            container.Resolve<ILevelResult>().OnLevelFail();
            OnLosePanel(game, "OnRestartLevel");

            Assert.True(game.RunUntil(() => InLevel("Level_1_1")));
            // A loss goes through CustomLevelFailState and then starts the whole level again, with
            // no SubLevelCompleteState.
            Assert.Equal(new[] { nameof(CustomLevelFailState), nameof(CustomLevelStartState), nameof(SubLevelStartState), nameof(BaseGameState) }, Entered());
            Assert.NotSame(firstLevel, Loader.CurrentLevel);
            Assert.False(container.Resolve<DataModel>().LastSessionData.IsWin);
            // The index stays 0, so a loss does not advance the profile.
            Assert.Equal(0, container.Resolve<User>().Data.CurrentLevelIndex.Value);
        }

        [Fact]
        public void WhenTheRestartsRunOutALostLevelReturnsToTheMenu()
        {
            using var game = new TestGame();
            var container = StartLevel(game);
            var ui = ProjectContext.Instance.Container.Resolve<UIManager>();

            // Two losses are answered with a restart; the third loss is answered with the menu
            // button.
            for (int restart = 1; restart <= 2; restart++)
            {
                container.Resolve<ILevelResult>().OnLevelFail();
                OnLosePanel(game, "OnRestartLevel");
                Assert.True(game.RunUntil(() => InLevel("Level_1_1")));
                game.Run(0.5f);
                // RestartsCount reads 0 after the first restart and 1 after the second, one behind
                // the loop counter.
                Assert.Equal(restart - 1, container.Resolve<DataModel>().LastSessionData.RestartsCount);
                // The record is cleared each round, so the final Entered check holds only the last
                // loss.
                m_entered.Clear();
            }
            container.Resolve<ILevelResult>().OnLevelFail();
            OnLosePanel(game, "OnReturnToMenu");

            Assert.True(game.RunUntil(() => ui.IsShowed(UIPanels.MenuPanel)));
            // Only CustomLevelFailState and CustomMenuState are entered, and no level stays shown.
            Assert.Equal(new[] { nameof(CustomLevelFailState), nameof(CustomMenuState) }, Entered());
            Assert.False(Loader.IsLevelShowed);
        }

        [Fact]
        public void ThePinnedDebugOptionsShowOnTheScreenAndCompleteOrFailTheLevelSetTheCoinsSaveAndRunTheAds()
        {
            using var game = new TestGame();
            var container = StartLevel(game);
            var user = container.Resolve<User>();
            // IAds comes from the project container, not from the module's container.
            var ads = ProjectContext.Instance.Container.Resolve<IAds>();
            var adEvents = new List<string>();
            // Both ad events are recorded in the order they fire, so the order of the ads shown
            // below can be checked.
            ads.EventInterstitialAdClosed += () => adEvents.Add("interstitial closed");
            ads.EventRewardedVideoAdRewarded += () => adEvents.Add("rewarded");

            // Screen answers the rendered text of the debug options; its pinned block lists
            // IsSkipRewardedVideo with its value, and CompleteLevel.
            var screen = Start.Commands.Screen();
            Assert.Contains("pinned:\n", screen);
            Assert.Contains("  IsSkipRewardedVideo = False\n", screen);
            Assert.Contains("  CompleteLevel\n", screen);

            // CompleteLevel on level 0 goes through the same result panel as a real win and ends
            // at Level_2_1 with index 1.
            Assert.True(Start.Commands.Click("CompleteLevel"));
            ContinueAndNext(game);
            Assert.True(game.RunUntil(() => InLevel("Level_2_1")));
            Assert.Equal(1, user.Data.CurrentLevelIndex.Value);
            game.Run(0.5f);

            m_entered.Clear();
            // FailLevel is clicked right after the record is emptied, so m_entered[0] below is the
            // first state it causes.
            Assert.True(Start.Commands.Click("FailLevel"));
            OnLosePanel(game, "OnRestartLevel");
            Assert.True(game.RunUntil(() => m_entered.Contains(nameof(CustomLevelStartState)) && InLevel("Level_2_1")));
            Assert.Equal(nameof(CustomLevelFailState), m_entered[0]);
            // The lose panel restarts behind an interstitial, which starts its cooldown: clear both to try the ads below.
            Assert.True(game.RunUntil(() => adEvents.Contains("interstitial closed")));
            adEvents.Clear();
            Assert.True(Start.Commands.Click("ClearInterstitialTimer"));

            // Clicking IsSkipRewardedVideo with no value turns it from False to True, as the
            // screen then shows; IsSkipInterstitial is set with an explicit true.
            Assert.True(Start.Commands.Click("IsSkipRewardedVideo"));
            Assert.True(Start.Commands.Click("IsSkipInterstitial true"));
            Assert.True(ads.IsSkipRewardedVideo && ads.IsSkipInterstitial);
            Assert.Contains("  IsSkipRewardedVideo = True\n", Start.Commands.Screen());

            // With both skips on, the interstitial and the rewarded video each fire their event;
            // the wait expects exactly two, in this order.
            Assert.True(Start.Commands.Click("ShowInterstitial"));
            Assert.True(Start.Commands.Click("ShowRewardedVideo"));
            Assert.True(game.RunUntil(() => adEvents.Count == 2));
            Assert.Equal(new[] { "interstitial closed", "rewarded" }, adEvents);

            // The coin count is set by a debug command with its value after a space, and UserSave
            // writes it to PlayerPrefs.json in the game's data folder.
            Assert.True(Start.Commands.Click("CoinsCount 50"));
            Assert.Equal(50, user.CoinsCount);
            Assert.True(Start.Commands.Click("UserSave"));
            // The profile is stored as a JSON string inside JSON, so its quotes appear
            // backslashed, and the coins are written as a float, 50.0.
            Assert.Contains("\\\"Coins\\\":50.0", System.IO.File.ReadAllText(System.IO.Path.Combine(game.DataFolder, "PlayerPrefs.json")));
        }
    }
}
