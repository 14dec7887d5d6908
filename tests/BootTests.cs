/*
 * Checks startup. The booted game fills the progress bar after its waiters and sub-loaders. On a
 * bare container with CoreLoadingInstaller, waiters start one at a time by Order and gate
 * readiness, and sub-loader progress is averaged into the bar.
 */
using System;
using System.Collections.Generic;
using Modules.Core.Scripts.Waiters;
using Raldetra.Core.Commands;
using Raldetra.Core.Interfaces;
using Raldetra.Core.Loading.Installers;
using Raldetra.Modules.Core.Loading;
using Raldetra.Modules.Core.Scripts.Interfaces;
using UniRx;
using Xunit;
using Zenject;

namespace Tests
{
    public class BootTests
    {
        [Fact]
        public void TheStartedGameLoadsToAFullBarAfterItsWaiters()
        {
            using var game = new TestGame();
            game.Boot();
            Assert.True(game.RunUntil(() => Start.Commands.Screen().Contains("ProgressBar: bar 100%")));
            Assert.Contains("GameNameText", Start.Commands.Screen());

            // The IP lookup waiter completes with false, yet loading still goes on to the ready
            // and finished lines.
            Assert.True(game.Logged("IpApiWaiter complete: False"));
            Assert.True(game.Logged("Startup waiters ready"));
            Assert.True(game.Logged("App sub-loaders finished"));
            Assert.True(game.RunUntil(() => !Start.Commands.Screen().Contains("LoadingScreen")));
        }

        private class RecordingWaiter : AbstractWaiter
        {
            /// <summary>
            /// Static, so every instance in a test appends to one list; each test clears it first.
            /// </summary>
            public static readonly List<int> Started = new List<int>();
            /// <summary>
            /// Holds the completion, so a test can finish a waiter that was created to hold.
            /// </summary>
            public Action<bool> Finish;
            private readonly int m_order;
            private readonly bool m_holds;

            public RecordingWaiter(int order, bool holds)
            {
                m_order = order;
                m_holds = holds;
            }

            public override int Order => m_order;

            protected override void Execute()
            {
                Started.Add(m_order);
                Finish = Complete;
                if (!m_holds)
                    Complete(true);
            }
        }

        [Fact]
        public void WaitersRunOneAfterAnotherByOrderAndGateLoading()
        {
            using var game = new TestGame();
            RecordingWaiter.Started.Clear();
            var container = new DiContainer();
            CoreLoadingInstaller.Install(container);
            var holding = new RecordingWaiter(5, true);
            // Bound in the order 9, 5, 1, so the run order can only come from Order.
            container.Bind<IWaiter>().FromInstance(new RecordingWaiter(9, false));
            container.Bind<IWaiter>().FromInstance(holding);
            container.Bind<IWaiter>().FromInstance(new RecordingWaiter(1, false));
            container.Inject(holding);
            foreach (var waiter in container.ResolveAll<IWaiter>())
                container.Inject(waiter);

            // Resolving the controller starts the waiters: 1 runs and completes, then 5 starts and
            // holds, so 9 waits.
            var controller = container.Resolve<IWaitersController>();

            Assert.Equal(new[] { 1, 5 }, RecordingWaiter.Started);
            Assert.False(controller.AreReady());
            // Completing 5, even with false, starts 9, which completes at once, and the controller
            // then reports ready.
            holding.Finish(false);
            Assert.Equal(new[] { 1, 5, 9 }, RecordingWaiter.Started);
            Assert.True(controller.AreReady());
        }

        private class StepLoader : IAppSubLoader
        {
            public ReactiveProperty<float> LoadingProgress { get; } = new ReactiveProperty<float>(0f);
            /// <summary>
            /// Completes with true as soon as it runs, so Execute finishes the controller's loader
            /// without waiting.
            /// </summary>
            public AbstractCommand GetLoader() => new Raldetra.Core.Commands.custom.ActionCommand(done => done(true));
        }

        [Fact]
        public void SubLoadersProgressIsAveragedIntoTheLoadingBar()
        {
            using var game = new TestGame();
            var container = new DiContainer();
            CoreLoadingInstaller.Install(container);
            var first = new StepLoader();
            var second = new StepLoader();
            container.Bind<IAppSubLoader>().FromInstance(first);
            container.Bind<IAppSubLoader>().FromInstance(second);
            var controller = container.Resolve<AppSubLoadersController>();

            var loader = controller.GetLoader();
            first.LoadingProgress.Value = 1f;
            second.LoadingProgress.Value = 0.5f;
            // The progress values are set before Execute: (1 + 0.5) / 2 = 0.75.
            loader.Execute();

            Assert.Equal(0.75f, controller.LoadingProgress.Value);
            Assert.True(loader.IsCompleted);
        }
    }
}
