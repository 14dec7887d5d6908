/*
 * Debug hooks: a static method Unity runs after the first scene loads, and a test crash method.
 */
using System.ComponentModel;
using UnityEngine;

namespace Raldetra.Core.Modules.Scripts.Debug
{
	public class DebugTools
	{
		/// <summary>
		/// The attribute makes Unity call this once without any instance.
		/// </summary>
		[RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.AfterSceneLoad)]
		public static void AfterSceneLoad()
		{
		}

		[Category("Test")]
		public void TestCrash()
		{
		}
	}
}
