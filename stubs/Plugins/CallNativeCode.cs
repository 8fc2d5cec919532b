// Stand-in for CallNativeCode, the game's native plug-in (store, rating, Game Center, analytics, busy
// spinner, dashboard). The store answers not purchased, not rated, no subscription; only a test's own code
// may set these fields otherwise. GetBuildVersion answers "" so Settings.plist gives the version.
// Everything else does nothing.

public static class CallNativeCode
{
    public static bool purchased = false;
    public static bool rated = false;
    public static bool subscription = false;

    public static bool AppAlreadyPurchased() { return purchased; }
    public static bool AppAlreadyRated() { return rated; }
    public static bool AppAlreadySubscription() { return subscription; }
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
