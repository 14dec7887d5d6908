/*
 * Disposable scope around UnityEngine.Random. Dispose writes the stored state back into the global
 * Random.state, so random draws after disposal continue from that state.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Raldetra.Core.Utils
{
    public class PredictableRandom : IDisposable
    {
        private readonly Random.State m_savedState;

        public PredictableRandom(int seed)
        {
            m_savedState = Random.state;
            Random.InitState(seed);
        }

        public void Dispose()
        {
            Random.state = m_savedState;
        }
    }
}
