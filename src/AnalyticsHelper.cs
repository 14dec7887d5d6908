// What the analytics back ends ask of the player: whether analytics data may be shared, and whether the
// player came through the studio's own promotion.
public static class AnalyticsHelper
{
    public static bool IsSharingAnalyticsData = true;
    public static bool IsComeWithOurPromotion;
}
