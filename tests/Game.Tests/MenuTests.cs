// The menu jobs (new player, main menu, profiles, options, credits, reset, quit) and the rules they rest on.
using System;
using System.IO;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>
/// Each test starts its own Play session in a new temp folder. The tests also go through static
/// state such as O_Menu, Player and EngineHost.DataPath, so they depend on parallel runs being
/// turned off for the assembly.
/// </summary>
public class MenuTests
{
    // The program run from a copy of its folder whose Settings.plist has KEY = VALUE (another build).
    internal sealed class OtherBuild : IDisposable
    {
        /// <summary>
        /// A new Guid-named folder for each instance, so two builds never share files; Dispose
        /// deletes it with everything in it.
        /// </summary>
        readonly string app = Path.Combine(Path.GetTempPath(), "game-app-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Copies the Load tree into the new folder and sets KEY in the copy's Settings.plist. Only
        /// then does it point EngineHost.DataPath there, so a host created inside the using block
        /// reads the changed settings.
        /// </summary>
        public OtherBuild(string key, object value)
        {
            // AllDirectories keeps nested folders, and GetRelativePath rebuilds each file's path
            // under app, so Load/x/y.plist lands at app/Load/x/y.plist.
            foreach (var f in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Load"), "*", SearchOption.AllDirectories)) {
                string to = Path.Combine(app, Path.GetRelativePath(AppContext.BaseDirectory, f));
                // File.Copy does not create missing folders, so each target's parent folder is
                // made first.
                Directory.CreateDirectory(Path.GetDirectoryName(to));
                File.Copy(f, to);
            }
            var settings = Plist(app, "Load/Settings.plist");
            settings[key] = value;
            PListSerializer.SavePlistToFile(Path.Combine(app, "Load/Settings.plist"), settings);
            // This is set last, after the changed Settings.plist has been written to disk.
            EngineHost.DataPath = Path.Combine(app, "Game_Data");
        }
        /// <summary>
        /// DataPath is reset before the delete, so the tests that follow run against the default
        /// folder again.
        /// </summary>
        public void Dispose() { EngineHost.DataPath = null; Directory.Delete(app, true); }
    }

    [Fact]
    public void NewPlayerNameIsUpToNineLettersOrDigitsAndNotEmpty()
    {
        using var p = new Play();
        // bOk with nothing typed keeps the new-player screen (menuLevel 8) and creates no player
        // folder.
        Assert.Contains("menuLevel 8", p.Do("wait 4", "click bClose", "wait 4", "click bOk"));
        Assert.Empty(Directory.GetDirectories(p.Data));
        // Worked case: "-" and "_" are dropped, which leaves "AnnMarie2024". That is cut to nine
        // characters, "AnnMarie2", and Backspace then removes the 2.
        var s = p.Do("type Ann-Marie_2024", "key Backspace");
        Assert.Contains("playerName: AnnMarie", s);
        Assert.DoesNotContain("AnnMarie2", s);
        Assert.Contains("Welcome, AnnMarie", p.Do("click bOk"));
        // The folder name combines the slot number with the accepted name.
        Assert.True(Directory.Exists(Path.Combine(p.Data, "Player_1_AnnMarie")));
    }

    [Fact]
    public void MainMenuOpensItsScreensAndEscapeClosesThem()
    {
        using var p = Play.NewPlayer();
        Assert.DoesNotContain("bScores", p.Shown);   // the desktop build removes it: scores are under Extras
        // The "\n" after the table name shows that this table is the only one listed. Escape has
        // to return to M_Menu alone before the next button is tried.
        foreach (var (button, table) in new[] { ("bOptions", "M_Options"), ("bProfiles", "M_Profiles"), ("bExtras", "M_Extras"), ("bQuit", "M_Quit") }) {
            Assert.Contains("tables: " + table + "\n", p.Do("click " + button));
            Assert.Contains("tables: M_Menu\n", p.Do("key Escape"));
        }
        Assert.Contains("tables: M_Difficulty\n", p.Do("click bAdventure"));
    }

    [Fact]
    public void ProfilesMakeSwitchAndDeletePlayers()
    {
        // Ann starts with 5000 points, so the test can show that her score is not overwritten by
        // Bob's.
        using var p = Play.AtLevel(1, ("adventureScore", 5000));
        // A second slot given an existing name is refused with textAlreadyExist on menuLevel 4.
        var s = p.Do("click bProfiles", "click bPlayer2", "type Ann", "click bOk");
        Assert.Contains("menuLevel 4", s);
        Assert.Contains("textAlreadyExist", s);
        // Three Backspaces clear "Ann"; Return confirms the same way bOk does.
        Assert.Contains("Welcome, Bob", p.Do("key Backspace", "key Backspace", "key Backspace", "type Bob", "key Return"));
        Assert.True(File.Exists(Path.Combine(p.Data, "Player_2_Bob", "Player.plist")));
        // Bob plays, then Ann is picked and the game quit: each file keeps its own player's progress.
        p.Adventure();
        p.Do("key Escape", "click bMainMenu", "click bProfiles", "click bPlayer1", "click bClose", "click bQuit", "click bOk");
        // Bob's play added nothing to his score, and switching to Ann left her 5000.
        Assert.Equal((5000, 0), ((int)Plist(p.Data, "Player_1_Ann/Player.plist")["adventureScore"],
                                 (int)Plist(p.Data, "Player_2_Bob/Player.plist")["adventureScore"]));
        // A second start over the same folder. Both sessions dispose it; the second delete throws
        // DirectoryNotFoundException, which is an IOException, and that is caught.
        using var q = new Play(p.Data);
        q.Do("wait 4", "click bClose", "wait 4", "click bProfiles", "click bPlayer2");
        // Deleting Bob falls back to Ann; picking her slot then saves her own progress, not Bob's.
        s = q.Do("click bDelete", "click bOk", "click bPlayer1");
        // Once Bob is deleted, his slot shows the "Create new" label again.
        Assert.Contains("playerName_2: Create new", s);
        Assert.False(Directory.Exists(Path.Combine(p.Data, "Player_2_Bob")));
        Assert.Equal(5000, (int)Plist(p.Data, "Player_1_Ann/Player.plist")["adventureScore"]);
        Assert.Contains("Welcome, Ann", q.Do("click bClose"));
        // Deleting the last remaining player leads straight to the new-player screen.
        Assert.Contains("tables: M_NewPlayer", q.Do("click bProfiles", "click bDelete", "click bOk"));
        Assert.False(Directory.Exists(Path.Combine(p.Data, "Player_1_Ann")));
    }

    [Fact]
    public void OptionsAreSavedAndComeBackAtTheNextStart()
    {
        using var p = Play.NewPlayer();
        // Dragging sound to x 300 and music to x 700 ends at 0 and 1, as the asserts below show.
        // The three toggles end off, and "quit" writes Config.plist.
        p.Do("click bOptions", "press bSoundVolume", "mouse 300 300", "release", "press bMusicVolume", "mouse 700 300", "release",
             "click bFullScreen", "click bCustomCursor", "click bShowTips", "click bClose", "quit");
        var c = Plist(p.Data, "Config.plist");
        // The casts require the plist to keep these values typed as float and bool.
        Assert.Equal(0f, (float)c["SoundVolume"]);
        Assert.Equal(1f, (float)c["MusicVolume"]);
        Assert.False((bool)c["FullScreen"] || (bool)c["CustomCursor"] || (bool)c["ShowTips"]);
        // The next start must read the saved values back into the O_Menu statics.
        using var again = new Play(p.Data);
        again.Do("wait 4", "click bClose", "wait 4");
        Assert.Equal((0f, 1f), (O_Menu.soundVolume, O_Menu.musicVolume));
        Assert.False(O_Menu.fullScreen || O_Menu.customCursor || O_Menu.showTips);
    }

    [Fact]
    public void CheatSequenceWorksOnlyInADevelopmentBuild()
    {
        // Default build: neither the cheat key nor the full cheat sequence has any effect.
        using (var shipped = Play.NewPlayer()) {
            Assert.DoesNotContain("M_Page", shipped.Do("key LeftControl"));   // the cheat key turns no page
            Assert.DoesNotContain("Label FPS", shipped.Cheats());
        }
        // The copied build with BuildVersion 0.9 is the development build.
        using (new OtherBuild("BuildVersion", "0.9")) {
            using var dev = Play.NewPlayer();
            // Pressing the four cheat buttons alone, with volumes and tips left as they are, does
            // not enable cheats.
            Assert.DoesNotContain("Label FPS", dev.Do("click bOptions", "click bCh01", "click bCh02", "click bCh03", "click bCh04", "click bClose"));
            // Cheats() first lowers both volumes and turns tips off, and with those settings the
            // same buttons work.
            Assert.Contains("Label FPS", dev.Cheats());
            Assert.Contains("M_Page", dev.Do("key LeftControl"));
        }
    }

    [Fact]
    public void CreditsShowTheirLinesAndResetClearsTheProgress()
    {
        // Level 35 and 5000 points, so the reset has real progress to clear.
        using var p = Play.AtLevel(35, ("adventureScore", 5000));
        var s = p.Do("click bOptions", "click bCredits");
        // The expected lines come from the game's own text.tips table instead of fixed strings.
        Assert.Contains("text17: " + text.tips["textCredits17"], s);
        Assert.Contains("textCopyright: " + text.tips["textCopyright"], s);
        Assert.Contains("tables: M_Menu", p.Do("click bClose", "click bReset", "click bOk"));
        var h = Plist(p.Data, "Player_1_Ann/Player.plist");
        // Reset puts progress and the current level back to 1 and the score to 0.
        Assert.Equal((1, 1, 0), ((int)h["adventureProgressLevels"], (int)h["adventureCurrentLevel"], (int)h["adventureScore"]));
    }

    [Fact]
    public void QuitYesAndAltF4SaveAndEndNoGoesBack()
    {
        using var p = Play.NewPlayer();
        Assert.Contains("tables: M_Menu", p.Do("click bQuit", "click bClose"));
        string[] files = { "Config.plist", "Scores.plist", "Player_1_Ann/Player.plist" };
        // Deleting the saved files first shows that confirming Quit writes all three again.
        foreach (var f in files) File.Delete(Path.Combine(p.Data, f));
        p.Do("click bQuit", "click bOk");
        Assert.True(p.Host.Ended);
        Assert.All(files, f => Assert.True(File.Exists(Path.Combine(p.Data, f))));

        using var again = new Play(p.Data);
        again.Do("wait 4", "click bClose", "wait 4");
        // Only Config.plist is removed, so the Alt+F4 path has to write it on its own.
        File.Delete(Path.Combine(p.Data, "Config.plist"));
        again.Do("key LeftAlt+F4");
        Assert.True(again.Host.Ended);
        Assert.True(File.Exists(Path.Combine(p.Data, "Config.plist")));
    }
}
