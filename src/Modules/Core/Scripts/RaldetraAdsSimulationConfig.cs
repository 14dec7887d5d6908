using UnityEngine;

namespace Modules.Core.Scripts
{
	// Token: 0x0200000B RID: 11
	[CreateAssetMenu]
	public class RaldetraAdsSimulationConfig : ScriptableObject
	{
		// Token: 0x17000003 RID: 3
		// (get) Token: 0x06000017 RID: 23 RVA: 0x01BF5918
		// (set) Token: 0x06000018 RID: 24 RVA: 0x01BF5920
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

		// Token: 0x17000004 RID: 4
		// (get) Token: 0x06000019 RID: 25 RVA: 0x01BF5928
		public float DelayToEndAds
		{
			get
			{
				return m_delayToEndAds;
			}
		}

		// Token: 0x0400000A RID: 10
		[SerializeField]
		private RaldetraAdsSimulationConfig.AdsRewardCase m_rewardCase;

		// Token: 0x0400000B RID: 11
		[SerializeField]
		private float m_delayToEndAds;

		// Token: 0x0200000C RID: 12
		public enum AdsRewardCase
		{
			// Token: 0x0400000D RID: 13
			None,
			// Token: 0x0400000E RID: 14
			RewardWatched,
			// Token: 0x0400000F RID: 15
			CloseReward,
			// Token: 0x04000010 RID: 16
			NoInternet
		}
	}
}
