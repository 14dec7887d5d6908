/*
 * Puts an Outline on each given renderer's GameObject and styles them all from the injected config
 * entry that matches this object's OutlineType. SetupOutlines must run before EnableOutlines or
 * DisableOutlines, which walk the list it fills. Enabling grows each outline's width from zero to
 * the configured width.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Zenject;

namespace Content.Scripts.Outlines
{
    public class OutlineConfigurator : MonoBehaviour
    {
        [SerializeField] private OutlineType m_outlineType;
        [Inject] private OutlineConfig m_config;
        
        private List<Outline> m_outlines;
        /// <summary>
        /// Target width for EnableOutlines; it stays 0 until SetupOutlines runs.
        /// </summary>
        private float m_defaultWidth;
        
        public List<Outline> Outlines => m_outlines;
        
        public void SetupOutlines(List<Renderer> renderers)
        {
            m_outlines ??= new List<Outline>();
            
            foreach (var item in renderers)
            {
                var outline = item.gameObject.AddMissingComponent<Outline>();
                m_outlines.Add(outline);
            }
            
            ApplyOutlinesSettings();
        }

        private void ApplyOutlinesSettings()
        {
            // Find returns the first entry with this type.
            var outlineSettings = m_config.OutlineSettingsList.Find(x => x.OutlineType == m_outlineType);
            
            foreach (var outline in m_outlines)
            {
                outline.ResetProperties();
                
                outline.OutlineMask = outlineSettings.OutlineMode;
                outline.OverlayMode = outlineSettings.OverlayMode;
                
                //Color Setup
                outline.OutlineSettings.Color = outlineSettings.OutlineColor;

                //Width Setup
                m_defaultWidth = outlineSettings.OutlineWidth;
                outline.OutlineSettings.BasePropertiesPreference = Outline.Settings.BasePropertyPreference.WidthOnly;
                outline.OutlineFrequency = outlineSettings.OutlineFrequency;
                
                //Custom Width Pulse Anim
                if (outlineSettings.NeedCustomPulseAnimation == false)
                    continue;

                // The pulse runs linearly between width minus delta and width plus delta, back and
                // forth without end; e.g. width 4, delta 1 and duration 0.5 swing from 3 to 5 in
                // 0.5 s and back.
                outline.OutlineSettings.Width = outlineSettings.OutlineWidth - outlineSettings.PulseAnimationDelta;

                // The tween is tagged with its outline so it can be killed through DOTween by that
                // target.
                DOTween.To(() => outline.OutlineSettings.Width,
                    x => outline.OutlineSettings.Width = x,
                    outlineSettings.OutlineWidth + outlineSettings.PulseAnimationDelta,
                    outlineSettings.PulseAnimationDuration)
                    .SetLoops(-1, LoopType.Yoyo)
                    .SetEase(Ease.Linear)
                    .SetTarget(outline);
            }
        }
        
        public void EnableOutlines()
        {
            foreach (var outline in m_outlines)
            {
                outline.enabled = true;
                // Width starts at 0 so the 0.25 s InSine tween grows it to the configured width,
                // slowly at first.
                outline.OutlineSettings.Width = 0;
                
                DOTween.To(() => outline.OutlineSettings.Width,
                    x => outline.OutlineSettings.Width = x,
                    m_defaultWidth,
                    0.25f)
                    .SetEase(Ease.InSine)
                    .SetTarget(outline);
            }
        }
        
        public void DisableOutlines()
        {
            foreach (var outline in m_outlines)
            {
                // Only the component is switched off; width and running tweens are left as they
                // are.
                outline.enabled = false;
            }
        }
    }
}
