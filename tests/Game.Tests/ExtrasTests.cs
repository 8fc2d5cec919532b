// The extras jobs (help, scores, achievements, mini-game choice, more games, store screens) and their rules.
using System.IO;
using Xunit;
using static MenuTests;
using static Play;

public class ExtrasTests
{
    [Fact]
    public void HelpTurnsItsPagesAndF1OpensItOverALevel()
    {
        // At adventure progress 10 the help opens on a page that has text 8 but not the spells'
        // text 13; bRight reaches the page with text 13, and bLeft goes back to the page with text
        // 0.
        using var p = Play.AtLevel(1, ("adventureProgressLevels", 10));
        var s = p.Do("click bExtras", "click bRules");
        Assert.Contains("text8: " + text.tips["textHelp8"], s);
        Assert.DoesNotContain("text13:", s);
        s = p.Do("click bRight");
        Assert.Contains("text13: " + text.tips["textHelpSpells13"], s);
        Assert.Contains("text0: " + text.tips["textHelp0"], p.Do("click bLeft"));
        Assert.Contains("tables: M_Extras\n", p.Do("key Escape"));
        Assert.Contains("menuLevel 100", p.Do("click bMiniGames", "click game1"));
        // F1 during mini-game 1 (menuLevel 100) opens the help at menuLevel 95 on the page with
        // text 0, and Home returns to the game.
        s = p.Do("key F1");
        Assert.Contains("menuLevel 95", s);
        Assert.Contains("text0: " + text.tips["textHelp0"], s);
        Assert.Contains("menuLevel 100", p.Do("key Home"));
    }

    [Fact]
    public void ScoresStartFromTheDefaultsAndTakeThePlayersScore()
    {
        // Scores.plist already holds the defaults, with the first name taken from the texts. The
        // player's 8200 then shows in fifth place with the tenth at 6000, and both are in the file
        // after the quit.
        using var p = Play.AtLevel(1, ("adventureScore", 8200));
        Assert.Equal(text.tips["textTopScoresPlayer1"], Plist(p.Data, "Scores.plist")["player1"]);
        var s = p.Do("click bExtras", "click bScores");
        Assert.Contains("textPlayer5: Ann\n", s);
        Assert.Contains("textMaxScore5: 8200\n", s);
        Assert.Contains("textMaxScore10: 6000\n", s);
        p.Do("key Escape", "key Escape", "quit");
        var h = Plist(p.Data, "Scores.plist");
        Assert.Equal(("Ann", 8200, 6000), ((string)h["player5"], (int)h["maxScore5"], (int)h["maxScore10"]));
    }

    [Fact]
    public void AchievementsShowEarnedMedalsAndTheTipOfOthers()
    {
        // Slots 1 to 7 set the seven amateur accuracy marks and slot 0 the third mini-game mark.
        // Their zero images are missing as earned, as is KingOfAccuracy, which the quit then saves
        // as kingOfAccuracyV 1.
        var accuracy = new (string, int)[8];
        for (int i = 1; i <= 7; i++) accuracy[i] = ("accuracyAmateurV_" + i, 1);
        accuracy[0] = ("achMGV_3", 1);
        using var p = Play.AtLevel(1, accuracy);
        var s = p.Do("click bExtras", "click bAchievements");
        foreach (var earned in new[] { "achMGzero03", "AccuracyAmateurZero", "KingOfAccuracyZero" }) Assert.DoesNotContain(earned, s);
        foreach (var open in new[] { "achMGzero01", "WealthCollectorZero01", "LotsOfZerosZero" }) Assert.Contains(open, s);
        // Clicking a medal that is not earned shows its tip, made of two texts joined, and the
        // next click hides it.
        Assert.Contains("textTips: " + text.tips["tipsAchievementsMGa"] + text.tips["textMG1"], p.Do("click achMGzero01"));
        Assert.DoesNotContain("textTips", p.Do("click"));
        Assert.Contains("tables: M_Extras\n", p.Do("click bClose"));
        p.Do("quit");
        Assert.Equal(1, (int)Plist(p.Data, "Player_1_Ann/Player.plist")["kingOfAccuracyV"]);
    }

    [Fact]
    public void MiniGameIOpensAtAdventureProgress10TimesIAndStartsItsLevel()
    {
        // Progress 25 opens game 2 but leaves game 3 locked, as ten levels per game gives. bAction
        // sets arcade difficulty 2, and game 2 starts level 20 in Arcade mode.
        using var p = Play.AtLevel(1, ("adventureProgressLevels", 25));
        var s = p.Do("click bExtras", "click bMiniGames");
        Assert.DoesNotContain("gameLock02", s);
        Assert.Contains("gameLock03", s);
        Assert.Contains("menuLevel 14", p.Do("click bAction", "click game3"));
        Assert.Equal(2, Player.arcadeDifficulty);
        Assert.Contains("menuLevel 100", p.Do("click game2"));
        Assert.Equal((20, "Arcade"), (O_Gameplay.currentLevel, O_Gameplay.gameMode));
    }

    [Fact]
    public void MoreGamesIsThereOnlyWhenSetAndTheDesktopOpensNoStore()
    {
        // A new player sees no store buttons on the menu. bRate only logs OpenURL, since
        // Application.OpenURL writes to the log, and a build with MoreGames off has no bMoreGames.
        using (var p = Play.NewPlayer()) {
            foreach (var store in new[] { "bBuyNow", "bRateItNow", "biSplash", "bFreeGames" }) Assert.DoesNotContain(store, p.Shown);
            var s = p.Do("click bExtras", "click bMoreGames");
            Assert.Contains("bRate: " + text.tips["buttonRate"], s);
            Assert.Contains("tables: M_Extras\n", p.Do("click bRate", "click bClose"));
            Assert.Contains("OpenURL ", string.Join("\n", UnityEngine.EngineHost.Log));
        }
        using (new OtherBuild("MoreGames", false)) {
            using var p = Play.NewPlayer();
            Assert.DoesNotContain("bMoreGames", p.Do("click bExtras"));
        }
    }
}
