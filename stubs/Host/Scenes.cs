// The host standing in for the Unity player: the scene and prefab tables, i.e. which game script sits on which
// object of each scene and each Resources prefab (the .unity and .prefab files are not in the tree).
// See shared/notes/jobs.md sections 1-2 and data_api.md Appendix D.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Scenes
{
    // The 30 tables in the order O_Menu.Start looks them up; each /_Menu/M_X carries O_M_X.
    public static readonly string[] MenuTables = {
        "M_Menu", "M_Options", "M_Profiles", "M_ProfDelete", "M_ProfNew", "M_Scores", "M_Help", "M_NewPlayer",
        "M_Console", "M_GamePause", "M_Quit", "M_Adventure", "M_Arcade", "M_Relax", "M_LevelResult",
        "M_LevelComplete", "M_Difficulty", "M_TimeIsUpTable", "M_TimeIsUp", "M_Congratulations",
        "M_CongratulationsTable", "M_Extras", "M_BuyNow", "M_BuyNowELVINEX", "M_RateItNow", "M_Achievements",
        "M_Credits", "M_ResetGame", "M_YouLoseTable", "M_YouLose",
    };

    public static void Fill()
    {
        // Build scene 0, the loader. Its Awake reads Config/Settings and loads the texts; it loads _Intro itself.
        EngineHost.SceneScripts["0"] = new[] { "/_Loading:O_M_Loading" };

        // The intro. O_M_Intro first: its Awake sets the platform that O_Cursor reads, its Start the intro sounds
        // the cursor plays. The intro's own cursor (child "Cursor") serves the Skip button bClose.
        EngineHost.SceneScripts["_Intro"] = new[] { "/_Intro:O_M_Intro", "/_Intro/Cursor:O_Cursor" };

        // The game scene. Table order = Awake order = Start order (jobs.md 1.2-1.3):
        // - /_Scripts, an always-active root (never under a table that gets hidden): O_Audio first so its sound
        //   source exists for everyone; Player before O_Menu, because Player.Awake makes playerHash[1..4] and
        //   would wipe the profile O_Menu.Awake loads (L_Config -> Player.Load); res and mat Start before every
        //   menu (O_M_Help, O_M_Console, O_M_Adventure, O_M_CongratulationsTable, O_M_TimeIsUpTable use them);
        //   BG instantiates the first background.
        // - O_Editor before O_Gameplay, whose Start deactivates /_Gameplay/Editor.
        // - every O_M_X Start while its table is still active, and O_Menu last: its Start hides the tables and
        //   /_Gameplay, and Player.SetCurrent there writes O_M_Menu's text. Its Awake last too is fine: no other
        //   Awake needs what O_Menu.Awake sets (paths and texts come from the loader; Starts run after every Awake).
        var game = new List<string> {
            "/_Scripts:O_Audio", "/_Scripts:Player", "/_Scripts:res", "/_Scripts:mat", "/_Scripts:BG",
            "/_Gameplay/Editor:O_Editor", "/_Gameplay:O_Gameplay",
            "/_Menu/Cursor:O_Cursor",
        };
        game.AddRange(MenuTables.Select(t => "/_Menu/" + t + ":O_" + t));
        game.Add("/_Menu:O_Menu");
        EngineHost.SceneScripts["_Gameplay"] = game.ToArray();

        // Prefabs the code instantiates and then GetComponent-s a game script on (gameplay.md 14, jobs.md 2.4).
        var p = EngineHost.PrefabScripts;
        p["Prefabs/Level"] = new[] { "O_Level" };        // Create.Level, gameType 0
        p["Prefabs/M_Page"] = new[] { "O_M_Page" };      // Create.ScreenChange, the page turn
        p["Prefabs/M_Tips"] = new[] { "O_M_Tips" };      // Create.Tips / TipsTrophyWay
        foreach (var sm in new[] { "ReadyGo", "ArtifactFound", "Perfect", "FlyTime", "AccuracyAmateur", "AllCoinsFound" })
            p["Prefabs/sm_" + sm] = new[] { "O_ShortMessage" };   // Create.ShortMessage
        p["Bonuses/Prefabs/Bonus200"] = new[] { "O_Bonus1000" };  // Create.Bonus1000
        p["Bonuses/Prefabs/Bonus1000"] = new[] { "O_Bonus1000" };
        for (int i = 1; i <= 8; i++) p["BG/BG0" + i + "p"] = new[] { "BGa" };   // BG.C_BG
        // Inferred (nothing fetches them, they only fit there): the particle prefabs' self-destroying scripts.
        // O_Sparks reads its own ParticleEmitter and removes it: it fits every particle prefab Create.Sparks makes.
        foreach (var fx in new[] { "Sparks", "Sparks2", "sparksDew", "sparksSnowFlake", "sparksLeafGreen", "sparksHint",
                                   "sparksMana", "sparksClover", "sparksFlower", "sparksLeaf", "sparksRainbow", "sparksTrail" })
            p["Prefabs/FX/" + fx] = new[] { "O_Sparks" };
        p["Prefabs/FX/Sparkle"] = new[] { "O_Sparkle" };    // needs children Sparkle1/Sparkle2
        p["Prefabs/blackHole"] = new[] { "blackHole" };     // the darkness of a hidden-object level, follows the cursor
    }
}
