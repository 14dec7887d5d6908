/*
 * Checks the macro commands that CustomMacroCommandsFactory builds on a container with
 * CoreLoadingInstaller. A sequence runs its steps one after another and ANDs their results. A
 * parallel starts all its steps and completes once, after the last. Empty ones of both kinds
 * complete with true at once.
 */
using System;
using System.Collections.Generic;
using Modules.Core.Modules.Scripts.Commands;
using Raldetra.Core.Commands.custom;
using Raldetra.Core.Loading.Installers;
using Xunit;
using Zenject;

namespace Tests
{
    public class CommandTests
    {
        private readonly List<string> m_trace = new List<string>();
        /// <summary>
        /// The done callbacks of holding steps, in the order the steps ran, so a test completes
        /// them by index.
        /// </summary>
        private readonly List<Action<bool>> m_pending = new List<Action<bool>>();
        private readonly CustomMacroCommandsFactory m_factory;

        public CommandTests()
        {
            var container = new DiContainer();
            CoreLoadingInstaller.Install(container);
            m_factory = container.Resolve<CustomMacroCommandsFactory>();
        }

        /// <summary>
        /// A step records its name, then either completes with its result or holds its done
        /// callback in m_pending.
        /// </summary>
        private ActionCommand Step(string name, bool result = true, bool holds = false) => new ActionCommand(done =>
        {
            m_trace.Add(name);
            if (holds)
                m_pending.Add(done);
            else
                done(result);
        });

        [Fact]
        public void SequenceRunsEachAfterThePreviousCompletesAndAndsTheResults()
        {
            var sequence = m_factory.Create(MacroCommandType.Sequence);
            bool? result = null;
            sequence.Completed += (_, r) => result = r;
            sequence.Add(Step("a", holds: true));
            sequence.Add(Step("b", false));
            sequence.Add(Step("c"));

            sequence.Execute();
            Assert.Equal(new[] { "a" }, m_trace);
            // Only after a completes do b and c run; b's false does not stop c, but it makes the
            // whole result false.
            m_pending[0](true);

            Assert.IsType<SequenceCommand>(sequence);
            Assert.Equal(new[] { "a", "b", "c" }, m_trace);
            Assert.False(result);
        }

        [Fact]
        public void EmptyMacroCommandsCompleteAtOnce()
        {
            foreach (var type in new[] { MacroCommandType.Sequence, MacroCommandType.Parallel })
            {
                var command = m_factory.Create(type);
                bool? result = null;
                command.Completed += (_, r) => result = r;
                command.Execute();
                Assert.True(result);
            }
        }

        [Fact]
        public void ParallelStartsAllAndCompletesWhenTheLastHas()
        {
            var parallel = m_factory.Create(MacroCommandType.Parallel);
            int completions = 0;
            parallel.Completed += (_, r) => completions++;
            parallel.Add(Step("a", holds: true));
            parallel.Add(Step("b", holds: true));

            parallel.Execute();
            Assert.IsType<ParallelCommand>(parallel);
            Assert.Equal(new[] { "a", "b" }, m_trace);
            // Completing b first leaves the parallel open; it completes, once, only when a
            // completes too.
            m_pending[1](true);
            Assert.False(parallel.IsCompleted);
            m_pending[0](true);
            Assert.True(parallel.IsCompleted);
            Assert.Equal(1, completions);
        }
    }
}
