/*
 * Checks how a round ends and what it leaves behind: the lose and win panels, coins and shop
 * unlocks, placing a score in a level's top-10 table, names saved against a place, the best score
 * and the sound switch. Most tests call GiveScore or CheckForHighScore directly on a fresh Level1,
 * whose table falls by 10 from 190 to 100.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EndTests : Round
{
    // A barrier ends the round: lose panel with the score, a sound, a save, the blocker cycle.
    [Fact]
    public void HittingABarrierLosesShowsTheScoreAndSaves()
    {
        Play();
        Move();
        Step(1, "d");
        // The head goes right two cells to (-3.5, 1.5), then up four; that route runs into a
        // Level1 barrier, and the extra frame lets the hit be handled.
        Move(2);
        Step(1, "w");
        Move(4);
        Step(1);
        Assert.NotNull(GameObject.Find("You lost"));
        Assert.Equal("0", Text("Final score"));
        Assert.Contains("sound: losingSound", log.ToString());
        Assert.Null(GameObject.Find("End blocker"));
        // The End blocker is absent right after the loss and present 45 frames later, and by then
        // the save file exists.
        Step(45);
        Assert.NotNull(GameObject.Find("End blocker"));
        Assert.True(File.Exists(SaveFile));
    }

    [Fact]
    public void EatingTheLastFoodWinsAPlaceWithCoinsAndAnUnlock()
    {
        Play();
        gm.foodCounter = 9;
        Eat(Food(false));
        Assert.True(gm.hasWon);
        Assert.NotNull(GameObject.Find("New high score"));
        Assert.Equal("1", Text("Place"));
        Assert.Equal(gm.score.ToString(), Text("High score"));
        Assert.Equal(gm.score, info.top10scores[0, 0]);
        Assert.Equal(190, info.top10scores[0, 1]);
        // The 30 coins are 5 for the win plus 25 for first place.
        Assert.Equal(30, info.coinsAmount);
        Assert.True(info.unlockShopItems[0]);
    }

    [Fact]
    public void TheWinTimeBonusAndAWinWithoutAPlace()
    {
        Play();
        Win();
        Assert.NotNull(GameObject.Find("You won"));
        // Difficulty 0 pays 5 for the food, and the 20 s time bonus adds as much again; 10 is
        // under the table's 100, so only the win's 5 coins are paid.
        Assert.Equal("10", Text("Final score"));
        Assert.Equal(5, info.coinsAmount);
        Assert.True(info.unlockShopItems[0]);
        Assert.Contains("sound: winningSound", log.ToString());
    }

    [Theory]
    [InlineData(2, 35)]
    [InlineData(3, 45)]
    public void AWinningPlaceGivesCoinsByLevelAndUnlocksByLevel(int level, int coins)
    {
        Play(level);
        gm.foodCounter = gm.currentAmount - 1;
        gm.GiveScore();
        Assert.Equal(coins, info.coinsAmount);
        Assert.False(info.unlockShopItems[0]);
        // Level 2 unlocks shop item 1, while level 3 unlocks neither item 0 nor item 1.
        Assert.Equal(level == 2, info.unlockShopItems[1]);
    }

    [Theory]
    [InlineData(195, 0, 25)]
    [InlineData(185, 1, 20)]
    [InlineData(175, 2, 15)]
    [InlineData(165, 3, 10)]
    [InlineData(155, 4, 5)]
    [InlineData(145, 5, 0)]
    public void APlaceGivesCoinsByRankAndOpensTheHighScorePanel(int score, int place, int coins)
    {
        // Each place down pays 5 coins fewer, from 25 for first to none for sixth; 145 falls
        // between 150 and 140, which is place 5.
        Play();
        gm.score = score;
        gm.CheckForHighScore();
        Assert.Equal(place, info.positionName);
        Assert.Equal(coins, info.coinsAmount);
        Assert.NotNull(GameObject.Find("New high score"));
        Assert.Contains("sound: newHighscoreSound", log.ToString());
    }

    [Theory]
    [InlineData(500, 0, new[] { 500, 190, 180, 170, 160, 150, 140, 130, 120, 110 })]
    [InlineData(165, 3, new[] { 190, 180, 170, 165, 160, 150, 140, 130, 120, 110 })]
    [InlineData(150, 4, new[] { 190, 180, 170, 160, 150, 150, 140, 130, 120, 110 })]
    public void CompareScoresPlacesAScoreAndShiftsTheRestDown(int score, int place, int[] row)
    {
        Menu();
        info.CompareScores(1, score);
        Assert.True(info.newHighScore);
        Assert.Equal(place, info.positionName);
        // A tie goes above the existing entry: 150 takes place 4, ahead of the old 150, and the
        // last entry, 100, drops off.
        Assert.Equal(row, Enumerable.Range(0, 10).Select(i => info.top10scores[0, i]));
    }

    [Fact]
    public void AScoreBelowTheTableTakesNoPlaceAndOpensNoPanel()
    {
        Play();
        gm.score = 99;
        gm.CheckForHighScore();
        Assert.False(info.newHighScore);
        Assert.Null(GameObject.Find("New high score"));
        Assert.NotNull(GameObject.Find("You lost"));
        // 99 is under the last entry, 100, so the table stays unchanged.
        Assert.Equal(100, info.top10scores[0, 9]);
    }

    // The typed name goes into the place won, the names below shift down.
    [Fact]
    public void SaveNameWritesTheNameAtThePlaceAndShiftsTheRest()
    {
        Play();
        gm.score = 175;
        gm.CheckForHighScore();
        GameObject.Find("Name").GetComponent<Text>().text = "Ana";
        Click("Save");
        // 175 wins place 2, between 180 and 170; the names from Player 3 on shift down one place
        // and Player 10 drops off.
        string[] names = { "Player 1", "Player 2", "Ana", "Player 3", "Player 4", "Player 5", "Player 6", "Player 7", "Player 8", "Player 9" };
        Assert.Equal(names, info.top10namesLvl1);
        Assert.NotNull(GameObject.Find("You lost"));
        Assert.Equal("175", Text("Final score"));
        // The save file appears within 7 frames of the click on Save.
        Step(7);
        Assert.True(File.Exists(SaveFile));
    }

    // The best score is the level's first place.
    [Fact]
    public void BestScoreIsTheLevelsFirstPlace()
    {
        Menu();
        // GetHighScore and CompareScores count levels from 1, while the table's first index counts
        // from 0.
        Assert.Equal(290, info.GetHighScore(2));
        info.CompareScores(2, 300);
        Assert.Equal(300, info.GetHighScore(2));
    }

    // Every sound plays through the UI's AudioSource, and none while sound is off.
    [Fact]
    public void SoundsPlayOnlyWhileSoundIsOn()
    {
        Play();
        UIManagerScript ui = One<UIManagerScript>();
        Action[] sounds = { ui.PlayButtonSound, ui.PlayFoodSound, ui.PlayShootSound, ui.PlayPowerUp, ui.PlayPowerDown, ui.PlayWinningSound, ui.PlayLosingSound, ui.PlayNewHighscore };
        foreach (Action play in sounds) play();
        // All eight calls log distinct lines starting with "sound: ".
        Assert.Equal(8, log.ToString().Split('\n').Where(line => line.StartsWith("sound: ")).Distinct().Count());
        info.soundPlay = false;
        log.GetStringBuilder().Clear();
        foreach (Action play in sounds) play();
        Assert.DoesNotContain("sound: ", log.ToString());
    }
}
