/*
 * Tests the module and panel layers in the started game: ModulesController shows and hides a
 * loaded module, UIManager opens and closes a panel by its id, the User profile survives a second
 * boot, and LoadModuleSceneCommand calls each module's extra bindings once. The first three tests
 * boot a TestGame and resolve services from the project container; the last one builds its
 * GameObjects by hand and does not boot.
 */
using System.Linq;
using Modules.Core.Modules.Scripts.Commands.custom;
using Modules.Core.Modules.Scripts.Model.Item.Currency;
using Modules.Core.Modules.Scripts.Model.User;
using Modules.Core.Modules.Scripts.ReworkModules;
using Modules.Core.Modules.Scripts.ReworkModules.Modules;
using Raldetra.GameCore.Gameplay;
using Raldetra.ResultScreen;
using UnityEngine;
using Xunit;
using Zenject;

namespace Tests
{
    public class ModulesTests
    {
        /// <summary>
        /// Each call resolves from the project container as it stands at that moment, so after a
        /// second Boot it answers the new instances.
        /// </summary>
        private static T Resolve<T>() => ProjectContext.Instance.Container.Resolve<T>();

        // The result screen's module, loaded as its config says, is shown with the session's args and hidden
        // again; a module that no config names is never shown.
        [Fact]
        public void AModuleIsShownWithItsArgsAndHiddenAndAnUnknownOneIsNot()
        {
            using var game = new TestGame();
            game.Boot();
            // The module is shown only once the app's sub-loaders have logged that they finished.
            Assert.True(game.RunUntil(() => game.Logged("App sub-loaders finished")));
            var controller = Resolve<ModulesController>();
            var args = new SessionArgs { IsWin = true };

            controller.ShowModule(nameof(ResultScreenModule), args);
            Assert.True(game.RunUntil(() => controller.ActiveModules.OfType<ResultScreenModule>().Any()));
            var module = controller.ActiveModules.OfType<ResultScreenModule>().Single();
            // The module holds the very args object it was given.
            Assert.Same(args, module.Args);

            controller.HideModule(module);
            game.Run(0.5f);
            Assert.False(module.IsShowed.Value);
            // Hiding resets IsShowed and drops the args.
            Assert.Null(module.Args);
            // IsCanShow is asked directly with the modules container, without going through
            // ShowModule.
            Assert.False(Resolve<ModulesLoader>().IsCanShow("NoSuchModule", Resolve<ModulesContainer>()));
        }

        [Fact]
        public void APanelOpensByItsIdAndClosesThroughTheUIManager()
        {
            using var game = new TestGame();
            game.Boot();
            var ui = Resolve<UIManager>();
            // The loading screen has to appear at some point after boot, either at once or within
            // the wait.
            Assert.True(ui.IsLoadingVisible || game.RunUntil(() => ui.IsLoadingVisible));
            Assert.True(game.RunUntil(() => ui.IsShowed(UIPanels.MenuPanel) && !ui.IsLoadingVisible));
            var menu = Object.FindObjectOfType<UIPanel>();

            ui.HidePanel(UIPanels.MenuPanel);
            Assert.False(ui.IsShowed(UIPanels.MenuPanel));
            ui.ShowPanel(UIPanels.MenuPanel);
            Assert.True(ui.IsShowed(UIPanels.MenuPanel));
            // Showing the panel again reuses the same panel object rather than building a new one.
            Assert.Same(menu, Object.FindObjectOfType<UIPanel>());

            // PreCloseWindows hides the menu panel as well.
            ui.PreCloseWindows();
            Assert.False(ui.IsShowed(UIPanels.MenuPanel));
        }

        [Fact]
        public void TheProfileIsSavedAndRestoredOnTheNextStart()
        {
            using var game = new TestGame();
            game.Boot();
            var user = Resolve<User>();
            user.CoinsCount = 120;
            user.Data.CurrentLevelIndex.Value = 3;
            user.AddItem(new CoinsCurrency { Id = "coins", Value = 7 });
            user.IncAttemptsCount();

            // A second Boot in the same TestGame reads back what the first one left and gives a
            // new User instance.
            game.Boot();
            var restored = Resolve<User>();

            Assert.NotSame(user, restored);
            Assert.Equal(120, restored.CoinsCount);
            Assert.Equal(3, restored.Data.CurrentLevelIndex.Value);
            Assert.Equal(1, restored.Data.AttemptsCount);
            var coins = Assert.IsType<CoinsCurrency>(restored.GetItem("coins"));
            Assert.Equal(7, coins.Value);
            // The restored coins item is equipped, although only AddItem was called on it.
            Assert.True(restored.IsEquippedItem(coins));

            // A timed bonus ends once its time has passed.
            restored.Data.SetBonusTime(2, 0.2f);
            // With a bonus time of 0.2 seconds, the multiplier is back to 1 once the bonus ends;
            // the 2 second wait leaves room for that.
            Assert.True(restored.Data.IsBonusTimeActive.Value);
            Assert.True(game.RunUntil(() => !restored.Data.IsBonusTimeActive.Value, 2f));
            Assert.Equal(1f, restored.Data.GetBonusMultiplier());
        }

        /// <summary>
        /// Counts its ExtraBindings calls, to check how often the scene loader reaches each module.
        /// </summary>
        private class BindingsModule : Module
        {
            public int Bindings;
            public override void ExtraBindings(DiContainer container) => Bindings++;
        }

        // A module scene's modules each add their extra bindings once, with or without children.
        [Fact]
        public void EachModuleOfASceneAddsItsExtraBindingsOnce()
        {
            using var game = new TestGame();
            var parent = new GameObject("Parent").AddComponent<BindingsModule>();
            new GameObject("Child1").transform.SetParent(parent.transform);
            new GameObject("Child2").transform.SetParent(parent.transform);
            var alone = new GameObject("Alone").AddComponent<BindingsModule>();

            // The parent has two child objects without modules and still gets one call, not one
            // per child.
            LoadModuleSceneCommand.ExtraBindingsFromGameObjects(new DiContainer(), new[] { parent.gameObject, alone.gameObject });
            Assert.Equal(1, parent.Bindings);
            Assert.Equal(1, alone.Bindings);
        }
    }
}
