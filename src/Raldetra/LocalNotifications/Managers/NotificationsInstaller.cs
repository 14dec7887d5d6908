/*
 * A Zenject installer that creates the notification manager from its prefab as a single, eagerly
 * built binding. It does this only when the prefab is set and the current platform is in the
 * configured list.
 */
using System.Linq;
using UnityEngine;
using Zenject;

namespace Raldetra.LocalNotifications.Managers
{
	public class NotificationsInstaller : MonoInstaller
	{
		[SerializeField]
		private NotificationManager m_prefab;

		[SerializeField]
		private RuntimePlatform[] m_targetPlatforms;

		public override void InstallBindings()
		{
			if (m_prefab == null || m_targetPlatforms == null || m_targetPlatforms.Contains(Application.platform) == false)
				return;

			Container.Bind(typeof(NotificationManager)).FromComponentInNewPrefab(m_prefab).AsSingle().NonLazy();
		}
	}
}
