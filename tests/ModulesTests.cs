using System.Linq;
using Modules.Core.Modules.Scripts.Model.Item.Currency;
using Modules.Core.Modules.Scripts.Model.User;
using Modules.Core.Modules.Scripts.ReworkModules;
using Modules.Core.Modules.Scripts.ReworkModules.Modules;
using UnityEngine;
using Xunit;
using Zenject;

namespace Tests
{
    public class ArgsModule : ModuleWithArgs<ArgsModule.ShowArgs>
    {
        public class ShowArgs : BaseModule.AbstractArgs
        {
            public int Value { get; set; }
        }
    }

    public class ArgsValidator : ModuleShowValidatorArgs<ArgsModule.ShowArgs>
    {
        protected override bool CanShowArgs(ArgsModule.ShowArgs args) => args.Value > 0;
    }

    public class ModulesTests
    {
        private static T Resolve<T>() => ProjectContext.Instance.Container.Resolve<T>();

        private static void BootWithArgsModule(TestGame game)
        {
            game.SetAsset("LoaderConfigs", "{\"$type\":\"Modules.Core.Modules.Scripts.Loading.LoaderConfigs\",\"m_mainModuleConfig\":\"GameCoreModuleConfig\",\"m_configs\":[\"GameCoreModuleConfig\",\"ArgsModuleConfig\"]}");
            game.SetAsset("ArgsModuleConfig", "{\"$type\":\"Modules.Core.Modules.Scripts.Loading.LoadingModuleConfig\",\"m_name\":\"ArgsModule\",\"m_moduleRef\":\"ArgsModulePrefab\",\"m_validator\":\"ArgsValidator\"}");
            game.SetAsset("ArgsValidator", "{\"$type\":\"Tests.ArgsValidator\"}");
            game.SetAsset("ArgsModulePrefab", "{\"name\":\"Args\",\"components\":{\"Modules.Core.Modules.Scripts.ReworkModules.PrefabModuleInstaller\":{}},\"children\":[{\"name\":\"ArgsModule\",\"components\":{\"Tests.ArgsModule\":{}}}]}");
            game.Boot();
            Assert.True(game.RunUntil(() => game.Logged("App sub-loaders finished")));
        }

        [Fact]
        public void AModuleIsLoadedShownWithItsArgsAndHidden()
        {
            using var game = new TestGame();
            BootWithArgsModule(game);
            var controller = Resolve<ModulesController>();

            controller.ShowModule("ArgsModule", new ArgsModule.ShowArgs { Value = 4 });
            Assert.True(game.RunUntil(() => controller.ActiveModules.OfType<ArgsModule>().Any()));
            var module = controller.ActiveModules.OfType<ArgsModule>().Single();
            Assert.Equal(4, module.Args.Value);

            controller.HideModule(module);
            game.Run(0.5f);
            Assert.False(module.IsShowed.Value);
            Assert.Null(module.Args);
        }

        [Fact]
        public void AValidatorDecidesWhetherAModuleMayBeShown()
        {
            using var game = new TestGame();
            BootWithArgsModule(game);
            var loader = Resolve<ModulesLoader>();
            var container = Resolve<ModulesContainer>();

            Assert.True(loader.IsCanShow("ArgsModule", container, new ArgsModule.ShowArgs { Value = 1 }));
            Assert.False(loader.IsCanShow("ArgsModule", container, new ArgsModule.ShowArgs { Value = 0 }));
            Assert.False(loader.IsCanShow("NoSuchModule", container));
        }

        [Fact]
        public void APanelOpensByItsIdAndClosesThroughTheUIManager()
        {
            using var game = new TestGame();
            game.Boot();
            var ui = Resolve<UIManager>();
            Assert.True(ui.IsLoadingVisible || game.RunUntil(() => ui.IsLoadingVisible));
            Assert.True(game.RunUntil(() => ui.IsShowed(UIPanels.MenuPanel) && !ui.IsLoadingVisible));
            var menu = Object.FindObjectOfType<UIPanel>();

            ui.HidePanel(UIPanels.MenuPanel);
            Assert.False(ui.IsShowed(UIPanels.MenuPanel));
            ui.ShowPanel(UIPanels.MenuPanel);
            Assert.True(ui.IsShowed(UIPanels.MenuPanel));
            Assert.Same(menu, Object.FindObjectOfType<UIPanel>());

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

            game.Boot();
            var restored = Resolve<User>();

            Assert.NotSame(user, restored);
            Assert.Equal(120, restored.CoinsCount);
            Assert.Equal(3, restored.Data.CurrentLevelIndex.Value);
            Assert.Equal(1, restored.Data.AttemptsCount);
            var coins = Assert.IsType<CoinsCurrency>(restored.GetItem("coins"));
            Assert.Equal(7, coins.Value);
            Assert.True(restored.IsEquippedItem(coins));
        }
    }
}
