/*
 * Shows a leaderboard place as text with a smaller "place" suffix. It sets the crown image from
 * the config's sprite collection for positions below 4 and clears the image for any other
 * position.
 */
using Raldetra.ResultScreen.Configs;
using Raldetra.Core.Ui.Widgets;
using Raldetra.ResultScreen.UI.Data;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Raldetra.ResultScreen.UI.Widgets
{
	public class LeaderboardPositionWidget : UiAnimatedWidget<LeaderboardPositionData>
	{
		[SerializeField] private Image m_crownImage;
		[SerializeField] private TextMeshProUGUI m_progressValueTextMeshProUGUI;
		[SerializeField] private string[] m_ordinalNumbers;

		[Inject] private ResultScreenConfig m_resultScreenConfig;

		public override void ShowWidget(UIPanelData data, bool immediate = false)
		{
			base.ShowWidget(data, immediate);
			
			m_crownImage.sprite = Data.Position < 4
				? m_resultScreenConfig.CupSpritesCollection.GetSprite(Data.Position)
				: null;
			m_progressValueTextMeshProUGUI.text = GetPositionText(Data.Position);
		}
		
		private string GetPositionText(int position)
		{
			string number = position.ToString();
			// Positions 1 to 3 read their label from m_ordinalNumbers by zero-based index, so that
			// array needs at least three entries. Any other position, e.g. 7, is printed as its
			// number: "7 <size=50%>place</size>".
			if (position >= 1 && position <= 3)
			{
				number = m_ordinalNumbers[position - 1];
			}
			
			return $"{number} <size=50%>place</size>";
		}
	}
}
