/*
 * Switches between two tutorial display roots. At start and after the player leaves, only the
 * inactive root shows, and only if the tutorial is enabled. While the player is inside, only the
 * active root shows, under the same condition.
 */
using Raldetra.GameCore.Model;
using Modules.Core.Modules.Scripts.Model.User;
using UnityEngine;
using Zenject;

public class BaseTutorialController : MonoBehaviour
{
	[SerializeField]
	private bool m_isTutorialEnabled;

	[SerializeField]
	private GameObject m_inactiveStateRoot;

	[SerializeField]
	private GameObject m_activeStateRoot;

	[Inject]
	private User m_user { get; }

	[Inject]
	protected GameCoreConfig GameConfig { get; }

	private void Start()
	{
		ShowTutorialRoots(m_isTutorialEnabled, false);
	}

	public void OnPlayerEnter()
	{
		ShowTutorialRoots(false, m_isTutorialEnabled);
	}

	public void OnPlayerExit()
	{
		ShowTutorialRoots(m_isTutorialEnabled, false);
	}

	/// <summary>
	/// Both roots are set on every call, so at most one is ever visible.
	/// </summary>
	private void ShowTutorialRoots(bool showInactiveRoot, bool showActiveRoot)
	{
		m_inactiveStateRoot.SetActive(showInactiveRoot);
		m_activeStateRoot.SetActive(showActiveRoot);
	}
}
