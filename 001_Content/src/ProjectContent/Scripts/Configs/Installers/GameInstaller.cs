/*
 * A Zenject configs installer, stored as an asset, that holds five serialized configs: player
 * health, player movement, outline, custom game and quality analyzer settings. InstallBindings
 * first runs the ConfigsInstaller base and then four private steps in a fixed order: controllers,
 * configs, signals, then the quality system.
 */
using Content.Configs;
using Content.Scripts.Services;
using Raldetra.GameCore.Model;
using Newtonsoft.Json;
using Raldetra.Core.Common.Utilities;
using Raldetra.Core.Modules;
using Raldetra.Core.RemoteConfigs;
using Raldetra.Core.Signals;
using Raldetra.GameCore.Data;
using Raldetra.GameCore.Data.DataConfigurations;
using Raldetra.GameCore.RemoteConfigs;
using Raldetra.GameCore.Signals;
using Raldetra.LocalNotifications.Service;
using Raldetra.QualitySystem.Analyzer;
using Raldetra.QualitySystem.Tweaker;
using Modules.Core.Modules.Scripts.Installers;
using Modules.Core.Modules.Scripts.Services;
using Modules.Notifications.Scripts.Data;
using Modules.Notifications.Scripts.Data.FormattingLogic;
using UnityEngine;
using Zenject;
using Content.Scripts.Outlines;
using Content.Scripts.Services.Storages;

namespace ProjectContent.Scripts.Configs.Installers
{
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
            
        }

        private void BindConfigs()
        {
            
        }

        private void BindSignals() 
        {
            
        }

        private void BindQualitySystem()
        {
        }
    }
}
