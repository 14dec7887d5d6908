/*
 * Panel data that adds nothing to LosePanelData and inherits its return-to-menu callback.
 */
namespace Raldetra.ResultScreen.UI.Data
{
    public class RestartPanelData : LosePanelData
    {
        public RestartPanelData()
        {
        }
    }
}
