// Stand-in for the scene and prefab files: which game script sits on which object.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Scenes
{
    // The menu tables; each /_Menu/M_X carries O_M_X.
    public static readonly string[] MenuTables = {
        "M_Menu", "M_Options", "M_Profiles", "M_ProfDelete", "M_ProfNew", "M_Scores", "M_Help", "M_NewPlayer",
        "M_Console", "M_GamePause", "M_Quit", "M_Adventure", "M_Arcade", "M_Relax", "M_LevelResult",
        "M_LevelComplete", "M_Difficulty", "M_TimeIsUpTable", "M_TimeIsUp", "M_Congratulations",
        "M_CongratulationsTable", "M_Extras", "M_BuyNow", "M_BuyNowELVINEX", "M_RateItNow", "M_Achievements",
        "M_Credits", "M_ResetGame", "M_YouLoseTable", "M_YouLose",
    };

    public static void Fill()
    {
        // Build scene 0, the loader.
        EngineHost.SceneScripts["0"] = new[] { "/_Loading:O_M_Loading" };

        // The intro; O_M_Intro first (it sets the platform and sounds O_Cursor uses).
        EngineHost.SceneScripts["_Intro"] = new[] { "/_Intro:O_M_Intro", "/_Intro/Cursor:O_Cursor" };

        // The game scene, in Awake and Start order: Player before O_Menu (Player.Awake would wipe the loaded
        // profile), O_Editor before O_Gameplay (which hides the editor), O_Menu last (it hides the tables).
        var game = new List<string> {
            "/_Scripts:O_Audio", "/_Scripts:Player", "/_Scripts:res", "/_Scripts:mat", "/_Scripts:BG",
            "/_Gameplay/Editor:O_Editor", "/_Gameplay:O_Gameplay",
            "/_Menu/Cursor:O_Cursor",
        };
        game.AddRange(MenuTables.Select(t => "/_Menu/" + t + ":O_" + t));
        game.Add("/_Menu:O_Menu");
        EngineHost.SceneScripts["_Gameplay"] = game.ToArray();

        // Prefabs with game scripts.
        var p = EngineHost.PrefabScripts;
        p["Prefabs/Level"] = new[] { "O_Level" };        // Create.Level, gameType 0
        p["Prefabs/M_Page"] = new[] { "O_M_Page" };      // Create.ScreenChange, the page turn
        p["Prefabs/M_Tips"] = new[] { "O_M_Tips" };      // Create.Tips / TipsTrophyWay
        foreach (var sm in new[] { "ReadyGo", "ArtifactFound", "Perfect", "FlyTime", "AccuracyAmateur", "AllCoinsFound" })
            p["Prefabs/sm_" + sm] = new[] { "O_ShortMessage" };   // Create.ShortMessage
        p["Bonuses/Prefabs/Bonus200"] = new[] { "O_Bonus1000" };  // Create.Bonus1000
        p["Bonuses/Prefabs/Bonus1000"] = new[] { "O_Bonus1000" };
        for (int i = 1; i <= 8; i++) p["BG/BG0" + i + "p"] = new[] { "BGa" };   // BG.C_BG
        // Particle prefabs remove themselves.
        foreach (var fx in new[] { "Sparks", "Sparks2", "sparksDew", "sparksSnowFlake", "sparksLeafGreen", "sparksHint",
                                   "sparksMana", "sparksClover", "sparksFlower", "sparksLeaf", "sparksRainbow", "sparksTrail" })
            p["Prefabs/FX/" + fx] = new[] { "O_Sparks" };
        p["Prefabs/FX/Sparkle"] = new[] { "O_Sparkle" };    // needs children Sparkle1/Sparkle2
        p["Prefabs/blackHole"] = new[] { "blackHole" };     // the darkness of a hidden-object level, follows the cursor
    }
}
