/*
 * Checks the game core end to end, each test in a fresh TestGame disposed by using. It covers four
 * things: a boot reaching the menu, the start command loading the first level, analytics events
 * picking up level parameters, and LevelsConfig ordering its authored sublevels before repeat
 * levels of the chosen repeat type. It also checks that the target level follows the saved index.
 * Tests that need running services call Boot and then poll with RunUntil, whose result is asserted
 * so that a condition never met fails the test. The level-order tests only load assets and never
 * boot.
 */
using System.Linq;
using Content.Scripts.CustomLevelStates;
using Modules.Core.Modules.Scripts.Model.User;
using Raldetra.GameCore.Configs;
using Raldetra.GameCore.Extensions;
using Raldetra.GameCore.Gameplay.Interfaces;
using Raldetra.GameCore.Gameplay.Loader;
using Raldetra.GameCore.Gameplay.States;
using Raldetra.GameCore.Model;
using Raldetra.GameCore.UI.Panels;
using UnityEngine;
using Xunit;
using Zenject;

namespace Tests
{
    public class GameCoreTests
    {
        [Fact]
        public void TheGameGoesFromLoadingToTheMenuAndOnStartIntoTheLevel()
        {
            using var game = new TestGame();
            game.Boot();
            var ui = ProjectContext.Instance.Container.Resolve<UIManager>();
            Assert.True(game.RunUntil(() => ui.IsShowed(UIPanels.MenuPanel) && !ui.IsLoadingVisible));
            // IGameState is resolved from the container of the PrefabModuleInstaller that holds
            // the LevelLoader, rather than from the project container.
            var gameState = Object.FindObjectOfType<LevelLoader>().GetComponentInParent<Modules.Core.Modules.Scripts.ReworkModules.PrefabModuleInstaller>()
                .Container.Resolve<IGameState>();
            Assert.IsType<CustomMenuState>(gameState.CurrentState);

            Assert.True(Start.Commands.Click("OnStartGame"));
            Assert.True(game.RunUntil(() => Object.FindObjectOfType<LevelLoader>().IsLevelShowed));

            Assert.Equal("Level_1_1", Object.FindObjectOfType<LevelLoader>().CurrentLevelId);
            // The same state object is checked again and must no longer be in the menu state once
            // the level shows.
            Assert.IsNotType<CustomMenuState>(gameState.CurrentState);
            Assert.False(ui.IsShowed(UIPanels.MenuPanel));
        }

        [Fact]
        public void EveryAnalyticsEventCarriesTheLevelParameters()
        {
            using var game = new TestGame();
            game.Boot();
            var ui = ProjectContext.Instance.Container.Resolve<UIManager>();
            Assert.True(game.RunUntil(() => ui.IsShowed(UIPanels.MenuPanel)));

            ProjectContext.Instance.Container.Resolve<Raldetra.Core.Analytics.IAnalytics>().CustomEvent("menu_open");

            // The event is fired bare, so the three level parameters in the expected line must be
            // added on its way to the log.
            Assert.True(game.Logged("menu_open {[level_id, 0], [sublevel_id, 1], [level_name, 0]}"));
        }

        private static LevelsConfig Levels(TestGame game, string repeatType)
        {
            // The repeat config asset is replaced by JSON whose $type picks the concrete class by
            // name, and this is done before LevelsConfig is loaded.
            game.SetAsset("RepeatLevelsConfig", "{\"$type\":\"Raldetra.GameCore.Configs." + repeatType + "\"}");
            return Resources.Load<LevelsConfig>("LevelsConfig");
        }

        [Fact]
        public void AuthoredSubLevelsComeFirstThenTheQueueOfRepeatLevels()
        {
            using var game = new TestGame();
            var levels = Levels(game, "RepeatQueueLevelsConfig");

            // Indexes 0 to 5 are the six authored sublevels; from 6 on the queue alternates, so
            // indexes 6, 7 and 8 give Level_3_1, Level_4_1 and Level_3_1.
            var ids = Enumerable.Range(0, 9).Select(i => levels.GetLevelConfig(i).LevelId);

            Assert.Equal(new[] { "Level_1_1", "Level_2_1", "Level_2_2", "Level_3_1", "Level_4_1", "Level_4_2", "Level_3_1", "Level_4_1", "Level_3_1" }, ids);
        }

        [Fact]
        public void RandomRepeatsPickOnlyRepeatLevels()
        {
            using var game = new TestGame();
            var levels = Levels(game, "RepeatRandomLevelsConfig");

            // Indexes 6 through 25 all lie past the authored entries, so every pick must come from
            // the two repeat levels.
            var ids = Enumerable.Range(6, 20).Select(i => levels.GetLevelConfig(i).LevelId).ToList();

            Assert.All(ids, id => Assert.Contains(id, new[] { "Level_3_1", "Level_4_1" }));
        }

        [Fact]
        public void UniqueRandomRepeatsKeepTheirPickAndUseEveryLevelBeforeRepeating()
        {
            using var game = new TestGame();
            var levels = Levels(game, "RepeatRandomUniqueLevelsConfig");

            var first = levels.GetLevelConfig(6).LevelId;
            // Asking for the same index twice must return the stored pick, not a fresh draw.
            Assert.Equal(first, levels.GetLevelConfig(6).LevelId);
            var second = levels.GetLevelConfig(7).LevelId;

            // With two repeat levels, the next index must take the one not used yet.
            Assert.NotEqual(first, second);
        }

        [Fact]
        public void TheTargetLevelFollowsTheSavedLevelIndex()
        {
            using var game = new TestGame();
            game.Boot();
            var user = ProjectContext.Instance.Container.Resolve<User>();
            user.Data.CurrentLevelIndex.Value = 2;
            var config = ScriptableObject.CreateInstance<GameCoreConfig>();
            // CreateInstance gives an empty config, so its serialized m_levelsConfig field is
            // filled from JSON before the lookup.
            JsonUtility.FromJsonOverwrite("{\"m_levelsConfig\":\"LevelsConfig\"}", config);

            // Saved index 2 is the third authored entry: Level_1_1, Level_2_1, then Level_2_2.
            Assert.Equal("Level_2_2", user.GetTargetLevelId(config));
        }
    }
}
