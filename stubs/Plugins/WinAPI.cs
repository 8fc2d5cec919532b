// Stand-in for WinAPI, the Windows-only native call that sets the game window's title (called only when
// Application.platform is WindowsPlayer). There is no such window here, so both calls do nothing.

public static class WinAPI
{
    public static void InitVar(string buffer) { }
    public static void SetTitle(string title) { }
}
