/*
 * Collects the injected sub-loaders into one sequential command and combines their progress values
 * into a single averaged progress. GetLoader registers each sub-loader's reactive progress and
 * appends its command in list order. Every progress change recomputes the sum of all registered
 * values, divided by the number registered so far. Dispose must be called after loading to release
 * those subscriptions.
 */
using System;
using System.Collections.Generic;
using Raldetra.Core.Commands;
using Raldetra.Modules.Core.Scripts.Interfaces;
using Modules.Core.Modules.Scripts.Commands;
using UniRx;
using Zenject;

namespace Raldetra.Modules.Core.Loading
{
    public class AppSubLoadersController
    {
        private readonly List<IDisposable> m_disposables = new List<IDisposable>();
        private readonly List<ReactiveProperty<float>> m_progresses = new List<ReactiveProperty<float>>();

        [Inject] private CustomMacroCommandsFactory MacroCommandsFactory { get; }
        /// <summary>
        /// Optional injection, so this stays null when nothing is bound; GetLoader then returns an
        /// empty sequence and progress stays 0.
        /// </summary>
        [InjectOptional] private List<IAppSubLoader> AppSubLoaders { get; }

        public ReactiveProperty<float> LoadingProgress { get; } = new ReactiveProperty<float>(0f);
        
        public AbstractCommand GetLoader()
        {
            var loadingCommand = MacroCommandsFactory.Create(MacroCommandType.Sequence);

            int subLoadersCount = 0;
            float totalProgress = 0f;

            AppSubLoaders?.ForEach(subLoader =>
            {
                var progress = subLoader.LoadingProgress;
                m_progresses.Add(progress);

                subLoadersCount += 1;

                // The average uses the count captured by the closure, so two sub-loaders at 0.5
                // and 1.0 give 1.5 / 2 = 0.75.
                var subscription = progress.Subscribe(property =>
                {
                    totalProgress = 0f;
                    m_progresses.ForEach(progressProperty => totalProgress += progressProperty.Value);
                    LoaderChangeProgress(totalProgress / subLoadersCount);
                });

                m_disposables.Add(subscription);

                loadingCommand.Add(subLoader.GetLoader());
            });

            return loadingCommand;
        }

        public void Dispose()
        {
            m_disposables.ForEach(disposable => disposable.Dispose());
        }

        void LoaderChangeProgress(float value) => LoadingProgress.Value = value;
    }
}
