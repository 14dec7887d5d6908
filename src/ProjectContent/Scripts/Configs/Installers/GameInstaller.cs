/*
 * A Zenject configs installer, stored as an asset, that holds five serialized configs: player
 * health, player movement, outline, custom game and quality analyzer settings. InstallBindings
 * first runs the ConfigsInstaller base and then four private steps in a fixed order: controllers,
 * configs, signals, then the quality system.
 */
using Content.Configs;
using Content.Scripts.Game;
using Content.Scripts.Signals;
using Raldetra.GameCore.Model;
using Raldetra.QualitySystem.Analyzer;
using Modules.Core.Modules.Scripts.Installers;
using Modules.Core.Modules.Scripts.ReworkModules;
using Raldetra.GameCore.Gameplay.Interfaces;
using Raldetra.GameCore.Main;
using UnityEngine;
using Zenject;
using Content.Scripts.Outlines;

namespace ProjectContent.Scripts.Configs.Installers
{
    /// <summary>
    /// The menu entry lets this installer be created as an asset from the ProjectContent/Installers
    /// menu, so the serialized configs below live in that asset.
    /// </summary>
    [CreateAssetMenu(fileName = "GameInstaller", menuName = "ProjectContent/Installers/GameInstaller")]
    public class GameInstaller : ConfigsInstaller
    {
        /// <summary>
        /// These references are assigned in the Inspector, and each defaults to null until set
        /// there.
        /// </summary>
        [SerializeField] private PlayerHealthConfig m_playerHealthConfig = default(PlayerHealthConfig);
        [SerializeField] private PlayerMovementConfig m_playerMovementConfig = default(PlayerMovementConfig);
        [SerializeField] private OutlineConfig m_outlineConfig = default(OutlineConfig);
        [SerializeField] private CustomGameConfig m_customGameConfig = default(CustomGameConfig);
        [SerializeField] private QualityAnalyzerSettings m_qualityAnalyzerSettings = default(QualityAnalyzerSettings);

        /// <summary>
        /// The four private steps run after the base bindings and each only registers bindings;
        /// Zenject builds the bound objects later, when something first asks for them.
        /// </summary>
        public override void InstallBindings()
        {
            // Calling the base first puts ConfigsInstaller's own bindings into the container.
            // Dropping this call would leave them out entirely, because an override does not run
            // the base on its own.
            base.InstallBindings();
            BindControllers();
            BindConfigs();
            BindSignals();
            BindQualitySystem();
        }

        private void BindControllers()
        {
            // ILevelResult is not built here: the factory resolves ModulesContainer, takes the
            // module registered under the name "GameCoreModule" (from nameof), and asks that
            // module's own container for its ILevelResult. With AsSingle this lookup runs once, on
            // first request, and every later injection gets the same object.
            Container.Bind<ILevelResult>().FromMethod(context =>
                context.Container.Resolve<ModulesContainer>().GetModule(nameof(GameCoreModule)).Container.Resolve<ILevelResult>()).AsSingle();
            // BindInterfacesAndSelfTo registers the class and every interface it implements
            // against one shared instance, so injecting either the concrete type or an interface
            // gives the same controller.
            Container.BindInterfacesAndSelfTo<LevelController>().AsSingle();
            Container.BindInterfacesAndSelfTo<CoinsController>().AsSingle();
            // SkinData comes from DataModel.Load, fed with the IStorage resolved from the
            // container. AsSingle means the load happens once, on first request, so an IStorage
            // binding must be resolvable by then.
            Container.Bind<AssetsContent.Scripts.Game.Skins.Data.SkinData>().FromMethod(context => global::Modules.Core.Modules.Scripts.Model.Common.DataModel.Load<AssetsContent.Scripts.Game.Skins.Data.SkinData>(context.Container.Resolve<Raldetra.Storage.IStorage>())).AsSingle();
            // The shop and reward-skin models are plain single bindings: Zenject constructs each
            // once and fills its injected dependencies.
            Container.Bind<AssetsContent.Scripts.UI.Panels.Shop.ShopModel>().AsSingle();
            Container.Bind<AssetsContent.Scripts.UI.Panels.RewardSkin.RewardSkinModel>().AsSingle();
        }

        private void BindConfigs()
        {
            // BindInstance binds each asset under its concrete type, so any class can inject, for
            // example, PlayerHealthConfig and receive this exact serialized object.
            Container.BindInstance(m_playerHealthConfig);
            Container.BindInstance(m_playerMovementConfig);
            Container.BindInstance(m_outlineConfig);
            Container.BindInstance(m_customGameConfig);
            Container.BindInstance(m_qualityAnalyzerSettings);
        }

        private void BindSignals() 
        {
            // SignalBus only handles signal types declared in the container. JoystickActivator
            // subscribes to LevelStart, ActivateJoystick, PlayerEnterFinish and PlayerDead, so
            // those four declarations must stay for its Start to work.
            Container.DeclareSignal<LevelStart>();
            Container.DeclareSignal<PlayerEnterFinish>();
            Container.DeclareSignal<PlayerDead>();
            Container.DeclareSignal<ChangePlayerHealthValue>();
            Container.DeclareSignal<PlayerGetIncome>();
            Container.DeclareSignal<PlayerEnterItem>();
            Container.DeclareSignal<PlayerExitItem>();
            Container.DeclareSignal<PlayerInteractWithItem>();
            Container.DeclareSignal<PlayerChangeSound>();
            Container.DeclareSignal<PlayerDetectedState>();
            // JoystickActivator sends ActivateJoystick to the same handler as LevelStart. Either
            // signal re-allows the joystick without starting a level.
            Container.DeclareSignal<ActivateJoystick>();
            Container.DeclareSignal<FingerDown>();
            Container.DeclareSignal<FingerUp>();
            Container.DeclareSignal<JoystickStateChanged>();
            Container.DeclareSignal<VolumeChangeSignal>();
            // The cannon and level-event signal types come from other namespaces and are declared
            // here by their full names.
            Container.DeclareSignal<Content.Scripts.Game.Items.ItemsRealisation.Movable_Objects.Cannon.StartRocketShootingSignalMessage>();
            Container.DeclareSignal<Content.Scripts.Game.Items.ItemsRealisation.Movable_Objects.Cannon.EndRocketShootingSignalMessage>();
            Container.DeclareSignal<SignalForShowWidgetKillAll>();
            Container.DeclareSignal<SignalForHideWidgetKillAll>();
            Container.DeclareSignal<SignalForShowKillCounter>();
            Container.DeclareSignal<SignalForEnemyDeadContainBonusLevelWidget>();
            Container.DeclareSignal<global::Modules.LevelEvent.Scripts.Model.User.Signals.AwaitStarsSignal>();
            Container.DeclareSignal<global::Modules.LevelEvent.Scripts.Model.User.Signals.AwaitCustomStarsSignal>();
            Container.DeclareSignal<global::Modules.LevelEvent.Scripts.Model.User.Signals.AnalyticsShowPanelSignal>();
            Container.DeclareSignal<global::Modules.LevelEvent.Scripts.Model.User.Signals.FlyMoneyEffectSignal>();
            Container.DeclareSignal<global::Modules.LevelEvent.Scripts.Model.User.Signals.ActivateMoneyParticleSignal>();
            Container.DeclareSignal<AssetsContent.Scripts.UI.Panels.Shop.VideoRewardWatchedSignal>();
            Container.DeclareSignal<Content.Scripts.UI.Panels.UpgradePanel.OpenUpgradePanelSignal>();
            Container.DeclareSignal<AnalyticSignals.UI.BreakZone>();
            Container.DeclareSignal<AnalyticSignals.UI.ButtonPressed>();
        }

        private void BindQualitySystem()
        {
            // Both quality types use the same single-instance pattern as the controllers, so all
            // of their interfaces share one object each.
            Container.BindInterfacesAndSelfTo<QualityAnalyzer>().AsSingle();
            Container.BindInterfacesAndSelfTo<QualitySystem>().AsSingle();
        }
    }
}
