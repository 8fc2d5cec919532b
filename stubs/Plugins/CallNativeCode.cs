// Stand-in for CallNativeCode, the native plug-in: nothing bought or rated, an empty build version, the rest does nothing.

public static class CallNativeCode
{
    public static bool AppAlreadyPurchased() { return false; }
    public static bool AppAlreadyRated() { return false; }
    public static bool AppAlreadySubscription() { return false; }
    public static bool bfgModulesIsActive() { return false; }
    public static string GetBuildVersion() { return string.Empty; }

    public static void bBuyNow() { }
    public static void bAlreadyPaid() { }
    public static void bRateIt() { }
    public static void biSplash() { }
    public static void bMoreGames() { }
    public static void ShowDashboard() { }
    public static void ShowIndicatorView() { }
    public static void HideIndicatorView() { }
    public static void setWallpaper(string name) { }
    public static void GC_SendLeaderboard(string board, ulong score) { }
    public static void GC_SendAchievements(string id, int percent) { }
    public static void FA_StartGame() { }
    public static void FA_EndGame() { }
    public static void FA_StartLevel(string mode, uint episode, uint level) { }
}
