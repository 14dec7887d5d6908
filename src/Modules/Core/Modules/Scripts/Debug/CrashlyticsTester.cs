/*
 * Unity component with one inspector-set count of updates, and Start and Update callbacks that
 * Unity runs once and then every frame.
 */
using UnityEngine;

namespace Modules.Core.Modules.Scripts.Debug
{
	public class CrashlyticsTester : MonoBehaviour
	{
		[SerializeField] private int m_updatesBeforeException;
		
        private void Start()
        {
        }

        private void Update()
        {
        }

        private void ThrowExceptionEvery60Updates()
        {
        }
    }
}
