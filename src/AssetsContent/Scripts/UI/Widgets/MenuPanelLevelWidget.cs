using Content.Scripts.Game;
using Raldetra.GameCore.Gameplay;
using Raldetra.GameCore.Gameplay.Loader;
using Modules.Core.Modules.Scripts.Model.User;
using TMPro;
using UnityEngine;
using Zenject;

namespace AssetsContent.Scripts.UI.Widgets
{
	public class MenuPanelLevelWidget : MonoBehaviour
	{
		private void Start()
		{
			this.m_levelLoader = FindObjectOfType<LevelLoader>();
			bool flag = this.m_levelLoader != null;
			if (flag)
			{
				CustomLevelInfo componentFromBehaviour = this.m_levelLoader.CurrentLevel as CustomLevelInfo;
				bool flag2 = componentFromBehaviour != null;
				if (flag2)
				{
					this.m_currentLevel = componentFromBehaviour;
				}
			}
			bool condition = this.m_currentLevel != null && this.m_currentLevel.IsBonusLevel;
			this.m_bonusLevelGO.SetActive(condition);
			TextMeshProUGUI meshPro = this.m_meshPro;
			meshPro.text = string.Concat(new string[]
			{
				this.m_levelTextFormat,
				" ",
				(this.m_user.Data.CurrentLevelNumber + 1).ToString()
			});
			TextMeshProUGUI meshPro2 = this.m_meshPro;
			meshPro2.text += " ";
		}

		[SerializeField]
		private TextMeshProUGUI m_meshPro;

		[SerializeField]
		private GameObject m_bonusLevelGO;

		[SerializeField]
		private string m_levelTextFormat;

		[Inject]
		private User m_user;

		private LevelLoader m_levelLoader;

		private CustomLevelInfo m_currentLevel;
	}
}
