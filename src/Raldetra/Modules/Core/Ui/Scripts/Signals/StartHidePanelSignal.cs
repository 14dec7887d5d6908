/*
 * Fired when a UI panel starts hiding; carries the panel's id.
 */
namespace Raldetra.Modules.Core.Ui.Scripts.Signals
{
    public class StartHidePanelSignal
    {
        public StartHidePanelSignal(string panelId) => PanelId = panelId;

        public string PanelId { get; }
    }
}
