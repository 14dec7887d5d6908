using Content.Scripts.Game;
using Raldetra.GameCore.Gameplay;
using Raldetra.GameCore.Gameplay.Loader;
using Modules.Core.Modules.Scripts.Model.User;
using TMPro;
using UnityEngine;
using Zenject;
using Content.Scripts.Extensions;
using Raldetra.Core.Utils.Extensions;

namespace AssetsContent.Scripts.UI.Widgets
{
	public class MenuPanelLevelWidget : MonoBehaviour
	{
		private void Start()
		{
			bool flag = this.m_levelLoader != null;
			if (flag)
			{
				CustomLevelInfo componentFromBehaviour = this.m_levelLoader.GetComponentFromBehaviour<CustomLevelInfo>();
				bool flag2 = componentFromBehaviour != null;
				if (flag2)
				{
					this.m_currentLevel = componentFromBehaviour;
				}
			}
			bool condition = this.m_currentLevel.Index >= 60 && this.m_currentLevel.ProfitModificator == 2.0;
			this.m_bonusLevelGO.SetActive(condition);
			TextMeshProUGUI meshPro = this.m_meshPro;
			Transform levelImitation = this.m_currentLevel.LevelImitation;
			int? num;
			if (levelImitation == null)
			{
				num = null;
			}
			else
			{
				Transform parent = levelImitation.parent;
				num = ((parent != null) ? new int?(parent.childCount) : null);
			}
			meshPro.text = string.Concat(new string[]
			{
				this.m_levelTextFormat,
				" ",
				(this.m_user.Level.CurrentLevelNumber + 1).ToString(),
				"/",
				num.ToString()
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
