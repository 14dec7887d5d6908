/*
 * Payload-free signal type; its type alone marks the event.
 */
namespace AssetsContent.Scripts.UI.Panels.Shop
{
    public class VideoRewardWatchedSignal
    {
    }
}
