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
	}

	public void OnPlayerEnter()
	{
	}

	public void OnPlayerExit()
	{
	}

	private void ShowTutorialRoots(bool inactiveRoot, bool activeRoot)
	{
	}
}
