/*
 * Labels the menu with the level format text, a space, the 1-based level number and a trailing
 * space. With a stored number of 0 and the format "Level", it shows "Level 1 ". It also shows the
 * bonus marker when the scene's LevelLoader holds a CustomLevelInfo flagged as a bonus level.
 */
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
			if (this.m_levelLoader != null)
			{
				CustomLevelInfo levelInfo = this.m_levelLoader.CurrentLevel as CustomLevelInfo;
				if (levelInfo != null)
				{
					this.m_currentLevel = levelInfo;
				}
			}
			// The marker stays hidden when there is no loader or the current level is another
			// type.
			bool isBonusLevel = this.m_currentLevel != null && this.m_currentLevel.IsBonusLevel;
			this.m_bonusLevelGO.SetActive(isBonusLevel);
			this.m_meshPro.text = string.Concat(new string[]
			{
				this.m_levelTextFormat,
				" ",
				(this.m_user.Data.CurrentLevelNumber + 1).ToString()
			});
			this.m_meshPro.text += " ";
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
