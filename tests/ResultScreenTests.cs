// The result screen (004) and rate-us (019) in the started game: the result panel after a win and its
// coins, the lose panel's restart, menu and countdown, and the rate-us module at its configured levels.
using System.Collections.Generic;
using System.Linq;
using Content.Scripts.CustomLevelStates;
using Modules.Core.Modules.Scripts.Model.User;
using Modules.Core.Modules.Scripts.ReworkModules;
using Raldetra.GameCore.Gameplay;
using Raldetra.GameCore.Gameplay.Interfaces;
using Raldetra.GameCore.Gameplay.Loader;
using Raldetra.GameCore.Gameplay.States;
using Raldetra.GameCore.Main;
using Raldetra.ResultScreen.UI.Data;
using Raldetra.ResultScreen.UI.Widgets;
using UnityEngine;
using Xunit;
using Zenject;

namespace Tests
{
    public class ResultScreenTests
    {
        /// <summary>
        /// Names of the state types entered, in order, filled by the subscription in StartLevel and
        /// cleared once the level runs, so each test sees only the states that its own clicks
        /// cause; xUnit makes a new instance for each test.
        /// </summary>
        private readonly List<string> m_entered = new List<string>();

        /// <summary>
        /// Both are looked up again on every access: the LevelLoader in the scene and the UIManager
        /// in the project container.
        /// </summary>
        private static LevelLoader Loader => Object.FindObjectOfType<LevelLoader>();
        private static UIManager Ui => ProjectContext.Instance.Container.Resolve<UIManager>();

        // Boots, sets the user's level number, starts the first level from the menu; answers the user.
        private User StartLevel(TestGame game, int levelNumber = 0)
        {
            game.Boot();
            Assert.True(game.RunUntil(() => Ui.IsShowed(UIPanels.MenuPanel) && !Ui.IsLoadingVisible));
            var container = Loader.GetComponentInParent<PrefabModuleInstaller>().Container;
            var user = container.Resolve<User>();
            user.Data.CurrentLevelNumber = levelNumber;
            container.Resolve<StateManagerProxy>().StateEnterSubscribers.Subscribe(state => m_entered.Add(state.GetType().Name));
            Assert.True(Start.Commands.Click("OnStartGame"));
            Assert.True(game.RunUntil(() => Loader.IsLevelShowed && m_entered.Count > 0 && m_entered[^1] == nameof(BaseGameState)));
            game.Run(0.5f);
            m_entered.Clear();
            return user;
        }


        /// <summary>
        /// Reads PlayerPrefs.json from the game's data folder, so a test can check what was written
        /// to disk and not only what is in memory.
        /// </summary>
        private static string SavedProfile(TestGame game) => System.IO.File.ReadAllText(System.IO.Path.Combine(game.DataFolder, "PlayerPrefs.json"));

        private void Win(TestGame game)
        {
            // Clicks CompleteLevel and waits for the result panel; Lose does the same with
            // FailLevel and the lose panel.
            Assert.True(Start.Commands.Click("CompleteLevel"));
            Assert.True(game.RunUntil(() => Ui.IsShowed(UIPanels.ResultPanel)));
        }

        private void Lose(TestGame game)
        {
            Assert.True(Start.Commands.Click("FailLevel"));
            Assert.True(game.RunUntil(() => Ui.IsShowed(UIPanels.LosePanel)));
        }

        [Fact]
        public void AfterAWinTheResultPanelShowsItsWidgetsAndTheWheelsClaimPaysTheCoinsOnce()
        {
            using var game = new TestGame();
            var user = StartLevel(game);

            Win(game);
            // The 1.2 seconds let the panel's widgets appear before the screen dump is read.
            game.Run(1.2f);
            var screen = Start.Commands.Screen();
            // The dump indents two spaces per level of nesting, and these assertions match exact
            // substrings, so the indentation is part of what is checked.
            Assert.Contains("  ResultPanel(Clone)\n    Title\n      Win\n", screen);
            Assert.Contains("    Level\n      Text: \"Level 1\"\n", screen);
            Assert.Contains("    Wheel\n      Claim\n      Ads\n      ClaimText: \"100\"\n", screen);
            // Before the claim there is no Next button and no coins are paid; the complete state
            // was entered and no new start state was.
            Assert.DoesNotContain("Next", screen);
            Assert.Equal(0, user.CoinsCount);
            Assert.Contains(nameof(CustomLevelCompleteState), m_entered);
            Assert.DoesNotContain(nameof(CustomLevelStartState), m_entered);

            game.Click("Wheel/Claim");
            // The second Click returns false, so the claim cannot be taken twice and the 100 coins
            // are paid once.
            Assert.False(Start.Commands.Click("Wheel/Claim"));
            Assert.True(game.RunUntil(() => Ui.IsShowed(UIPanels.CoinsPanel) && Start.Commands.Screen().Contains("    Next\n      Button: [button]\n")));
            Assert.Contains("  CoinsPanel(Clone)\n    Target\n    Value: \"100\"\n", Start.Commands.Screen());
            Assert.Equal(100, user.CoinsCount);
            // The profile is stored as a JSON string inside the JSON file, which is why the quotes
            // around Coins are escaped.
            Assert.Contains("\\\"Coins\\\":100.0", SavedProfile(game));

            game.Click("Next/Button");
            // Next loads Level_2_1, and the coin count stays 100, so moving on pays nothing more.
            Assert.True(game.RunUntil(() => Loader.IsLevelShowed && Loader.CurrentLevelId == "Level_2_1" && m_entered[^1] == nameof(BaseGameState)));
            Assert.False(Ui.IsShowed(UIPanels.ResultPanel));
            Assert.Equal(100, user.CoinsCount);
        }

        [Fact]
        public void TheLosePanelsRestartRestartsTheLevel()
        {
            using var game = new TestGame();
            var user = StartLevel(game);
            // Kept so the test can show that the restart builds a new level object (NotSame) with
            // the same id Level_1_1 and a level index still at 0.
            var firstLevel = Loader.CurrentLevel;

            Lose(game);
            Assert.Contains("  LosePanel(Clone)\n    TimerWidget\n", Start.Commands.Screen());
            game.Click("OnRestartLevel");

            Assert.True(game.RunUntil(() => Loader.IsLevelShowed && m_entered.Contains(nameof(CustomLevelStartState)) && m_entered[^1] == nameof(BaseGameState)));
            // StartLevel cleared the list, so entry 0 is the first state after the loss, which
            // must be the fail state.
            Assert.Equal(nameof(CustomLevelFailState), m_entered[0]);
            Assert.Equal("Level_1_1", Loader.CurrentLevelId);
            Assert.NotSame(firstLevel, Loader.CurrentLevel);
            Assert.False(Ui.IsShowed(UIPanels.LosePanel));
            Assert.Equal(0, user.Data.CurrentLevelIndex.Value);
        }

        [Fact]
        public void TheLosePanelsMenuReturnsToTheMenu()
        {
            using var game = new TestGame();
            StartLevel(game);

            Lose(game);
            game.Click("OnReturnToMenu");

            Assert.True(game.RunUntil(() => Ui.IsShowed(UIPanels.MenuPanel)));
            Assert.Contains(nameof(CustomMenuState), m_entered);
            Assert.DoesNotContain(nameof(CustomLevelStartState), m_entered);
            Assert.False(Ui.IsShowed(UIPanels.LosePanel));
            Assert.False(Loader.IsLevelShowed);
        }

        [Fact]
        public void TheLosePanelsCountdownReturnsToTheMenuWhenItEnds()
        {
            using var game = new TestGame();
            StartLevel(game);

            Lose(game);
            // After 5 seconds the lose panel is still shown; after 5.5 seconds more the menu
            // appears, so the countdown ends between 5 and 10.5 seconds after the panel opens.
            game.Run(5f);
            Assert.True(Ui.IsShowed(UIPanels.LosePanel));
            Assert.False(Ui.IsShowed(UIPanels.MenuPanel));

            game.Run(5.5f);
            Assert.True(game.RunUntil(() => Ui.IsShowed(UIPanels.MenuPanel)));
            Assert.Contains(nameof(CustomMenuState), m_entered);
            Assert.DoesNotContain(nameof(CustomLevelStartState), m_entered);
            Assert.False(Ui.IsShowed(UIPanels.LosePanel));
        }

        // A model widget given a model of the panel's own (no copy) hides with it and shows that model again.
        [Fact]
        public void AModelWidgetHidesAndShowsItsGivenModelAgain()
        {
            using var game = new TestGame();
            // The widget prefab is loaded and instantiated; the model is a new GameObject that
            // belongs to the test.
            var widget = Object.Instantiate((Model3DWidget)AssetDatabase.LoadOrPlaceholder("Model3DWidget", typeof(Model3DWidget)));
            var data = new ModelData { Model3d = new GameObject("Skin") };

            widget.ShowWidget(data, true);
            widget.HideWidget(true);
            game.Run(0.1f);
            Assert.False(widget.gameObject.activeSelf);
            // Unity's bool conversion of an object is true while it is not destroyed, so hiding
            // the widget kept the given model alive.
            Assert.True(data.Model3d);

            widget.ShowWidget(data, true);
            game.Run(0.1f);
            Assert.True(widget.gameObject.activeSelf);
            Assert.True(data.Model3d);
            // The model ends up two levels under the widget: its parent's parent is the widget's
            // transform.
            Assert.Same(widget.transform, data.Model3d.transform.parent.parent);
        }

        [Theory]
        [InlineData(4, true)]
        [InlineData(0, false)]
        [InlineData(5, false)]
        public void RateUsShowsAfterAConfiguredLevel(int levelNumberBefore, bool shows)
        {
            using var game = new TestGame();
            var user = StartLevel(game, levelNumberBefore);

            Win(game);
            game.Run(1f);

            Assert.Equal(levelNumberBefore + 1, user.Data.CurrentLevelNumber);
            Assert.Equal(shows, game.Logged("[GooglePlayReview] RequestReviewInfo"));
            Assert.Equal(shows, game.Logged("[GooglePlayReview] LaunchReviewFlow"));
        }

        // The result panel is kept and shown again: two configured levels won in one session each ask.
        [Fact]
        public void RateUsAsksAtEachConfiguredLevelWonInOneSession()
        {
            using var game = new TestGame();
            // The rate-us config is replaced with one listing levels 1 and 2 before Boot; over the
            // run the test expects exactly two launches of the review flow.
            game.SetAsset("RateUsConfig", "{ \"$type\": \"RateUsConfig\", \"RateUsShowAt\": [ 1, 2 ] }");
            StartLevel(game);

            Win(game);
            game.Click("Wheel/Claim");
            game.Click("Next/Button");
            Assert.True(game.RunUntil(() => Loader.CurrentLevelId == "Level_2_1" && m_entered[^1] == nameof(BaseGameState)));
            Assert.True(Start.Commands.Click("CompleteLevel"));
            Assert.True(game.RunUntil(() => Loader.CurrentLevelId == "Level_2_2" && m_entered[^1] == nameof(BaseGameState)));
            Win(game);
            game.Run(1f);

            Assert.Equal(2, game.Log.Count(line => line.Contains("[GooglePlayReview] LaunchReviewFlow")));
        }
    }
}
