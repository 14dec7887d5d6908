/*
 * Shows a button whose click hides the result panel, adding the listener on show and removing it
 * on hide.
 */
using Raldetra.Core.Ui.Widgets;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Raldetra.ResultScreen.UI.Widgets
{
    public class ResultNextButtonWidget : UiAnimatedWidget
    {
        [SerializeField] protected Button m_nextButton;

        [Inject] protected UIManager UiManager { get; }
        
        public override void ShowWidget(UIPanelData widgetData = null, bool immediate = false)
        {
            base.ShowWidget(widgetData, immediate);
            m_nextButton.onClick.AddListener(OnNextButtonClicked);
        }

        public override void HideWidget(bool immediate = false)
        {
            // The listener is removed before the base hide runs, so repeated show and hide cycles
            // do not stack click handlers.
            m_nextButton.onClick.RemoveListener(OnNextButtonClicked);
            base.HideWidget(immediate);
        }

        /// <summary>
        /// Virtual so that subclasses can replace what the click does.
        /// </summary>
        protected virtual void OnNextButtonClicked()
        {
            UiManager.HidePanel(UIPanels.ResultPanel);
        }
    }
}
