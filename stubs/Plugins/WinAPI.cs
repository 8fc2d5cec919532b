// Stand-in for WinAPI, the Windows window-title calls: they do nothing.

public static class WinAPI
{
    public static void InitVar(string buffer) { }
    public static void SetTitle(string title) { }
}
