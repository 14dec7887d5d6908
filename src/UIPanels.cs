/// <summary>
/// Static string constants naming each UI panel, from the menu, shop and game screens to popups and
/// result panels, in a class marked with AssetPathProvider. Each name maps to a fixed 32-character
/// hexadecimal string, and because they are const the values are compiled into every place that
/// uses them.
/// </summary>
[AssetPathProvider]
public static class UIPanels
{
    public const string MenuPanel = "d4876a922262b4097803be66e6f555fa";
    public const string LosePanel = "b7d00f8abd0d2405786e0a6bb215ad2c";
    public const string NotificationPopupPanel = "9d201451a9181403ebca3eb043459198";
    public const string DialoguePopupPanel = "c59612a4b57a248d1949fb36d2cc7bc8";
    public const string ResultPanel = "007c4070b9869462dacbaf6f0a04eaed";
    public const string RestartPanel = "603a8a9e241c2415d883616a60e41ce7";
    public const string ConfirmPopupPanel = "f596e10b517dd461e96f2d4e2f628701";
    public const string LoadingPanel = "6047015e28a30406eb835efa486bfb5d";
    public const string GamePanel = "0525b4bc8c2b84ff7a131f60ccf33ec1";
    public const string RewardSkinPanel = "e0efe44bea68d48d181be380620a1ec6";
    public const string ShopPanel = "337b8219c3e5b4a5d940d69665b4098f";
    public const string CoinsPanel = "15d617a8cbbb645e5bd1aa43a77f8057";
    public const string DefeatPanel = "12f0aea8bea1843569f9b8b3a7fbcd96";
    public const string PreWinPanel = "178e632a4986042988fa2e2d2bfeee37";
}
