/*
 * The names of the meta game's analytics events and their parameters.
 */
namespace AssetsContent.Scripts
{
    public static class LocalAnalyticEvents
    {
        public const string DRILLS = "skin_acquired";
        public const string OPEN_SCREEN = "open_screen";
        public const string CLOSE_SCREEN = "close_screen";
        public const string P_ITEM_ID = "item_id";
        public const string P_PRICE = "price";
        public const string P_CURRENCY = "currency";
        public const string P_SCREEN = "screen";
    }
}
