/*
 * Serialized settings for the result screen: the panels it can show, each flagged for defeat and
 * for win, plus a retry timer length, a lose-panel switch and a cup sprite collection. Each
 * setting is private and is exposed through a read-only property.
 */
using System;
using Raldetra.Core.RemoteConfigs;
using Modules.Core.Modules.Scripts.CustomAttributes;
using Modules.Core.Modules.Scripts.Utils.Addressables;
using UnityEngine;
namespace Raldetra.ResultScreen.Configs
{
    [CreateAssetMenu(fileName = "ResultScreenConfig", menuName = "Raldetra/Modules/ResultScreen/ResultScreenConfig")]
    public class ResultScreenConfig : RemoteConfig
    {
        [Serializable]
        public class ResultScreenItem
        {
            [ConditionalField(true, "true", true)]
            public string m_moduleName;
            [ConditionalField(true, "true", true)]
            public PanelAssetReference m_panelReference;
            /// <summary>
            /// These two flags say whether the entry applies after a defeat, after a win, or after
            /// both.
            /// </summary>
            public bool m_onDefeat;
            public bool m_onWin;
        }
        [SerializeField]
        private ResultScreenItem[] m_resultScreenItems;
        [SerializeField]
        private float m_retryTimerSeconds;
        [SerializeField]
        private bool m_showLosePanelOnLose;
        [SerializeField]
        private CupSprites m_cupSpritesCollection;
        public ResultScreenItem[] ResultScreenItems => m_resultScreenItems;
        public float RetryTimerSeconds => m_retryTimerSeconds;
        public bool ShowLosePanelOnLose => m_showLosePanelOnLose;
        public CupSprites CupSpritesCollection => m_cupSpritesCollection;

        [Serializable]
        public class CupSprites
        {
            [SerializeField]
            private Sprite[] m_sprites;
            /// <summary>
            /// Indexes the serialized array directly, so a position outside 0 to Length-1 throws.
            /// </summary>
            public Sprite GetSprite(int position) => m_sprites[position];
        }
    }
}
