/*
 * Editor-created asset holding the simulated ad outcome and how long a simulated ad lasts; the
 * outcome can also be changed at runtime, while the delay is read only from serialized data.
 */
using UnityEngine;

namespace Modules.Core.Scripts
{
	[CreateAssetMenu]
	public class RaldetraAdsSimulationConfig : ScriptableObject
	{
		public RaldetraAdsSimulationConfig.AdsRewardCase RewardCase
		{
			get
			{
				return m_rewardCase;
			}
			set
			{
				m_rewardCase = value;
			}
		}

		public float DelayToEndAds
		{
			get
			{
				return m_delayToEndAds;
			}
		}

		[SerializeField]
		private RaldetraAdsSimulationConfig.AdsRewardCase m_rewardCase;

		[SerializeField]
		private float m_delayToEndAds;

		public enum AdsRewardCase
		{
			None,
			RewardWatched,
			CloseReward,
			NoInternet
		}
	}
}
