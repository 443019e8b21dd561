/*
 * Checks scene changes from the end panels, and persistence. Retry, Next level and Menu load their
 * scenes, and only one InfoImportantFromScenesScript survives the trip back to StartingScene.
 * SaveLoad writes Game.current to the save file and reads it back, also through the scene hub and
 * the UiTest scene; writes take a few frames, so tests wait 7 frames.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

public class SaveTests : Round
{
    // Retry reloads the level, Next level loads the next, Menu goes back to StartingScene.
    [Fact]
    public void RetryNextLevelAndMenuLoadTheirScenes()
    {
        Play();
        // At score 0 this opens the lose panel, which holds the Retry button.
        gm.CheckForHighScore();
        Click("Retry");
        Step(1);
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        Assert.NotSame(gm, One<GameManager>());
        Step(3);
        gm = One<GameManager>();
        Win();
        Click("Next level");
        Step(4);
        // The 20 barriers are the level 2 layout.
        Assert.Equal(20, GameObject.FindGameObjectsWithTag("barriers").Length);
        gm = One<GameManager>();
        gm.CheckForHighScore();
        Click("Menu");
        Step(2);
        Assert.Equal("StartingScene", SceneManager.GetActiveScene().name);
        // Menu resets levelScore to 1, and the info object from the first StartingScene is the
        // only one left.
        Assert.Equal(1, info.levelScore);
        Assert.Same(info, Assert.Single(Object.FindObjectsOfType<InfoImportantFromScenesScript>()));
    }

    [Fact]
    public void NextLevelAfterLevelThreeGoesBackToLevelOne()
    {
        Play(3);
        Win();
        Click("Next level");
        Step(1);
        // After level 3, levelScore goes back to 1.
        Assert.Equal(1, info.levelScore);
    }

    [Fact]
    public void ASecondInfoObjectIsRemovedAndTheFirstKeepsItsCoinsAndItsSave()
    {
        Play();
        info.save();
        Step(7);
        Win();
        // Menu before the win's save is written: the copy StartingScene brings must not reload the older file.
        Click("Menu");
        Step(7);
        Assert.Same(info, Assert.Single(Object.FindObjectsOfType<InfoImportantFromScenesScript>()));
        // The 5 coins are the win's payment, and they reach the save file as well.
        Assert.Equal(5, info.coinsAmount);
        Game.current = null;
        SaveLoad.Load();
        Assert.Equal(5, Game.current.snake.coinsAmount);
    }

    // SaveLoad writes Game.current and reads it back; the scene hub carries its data through it.
    [Fact]
    public void SaveAndLoadBringBackGameCurrent()
    {
        Game game = new Game();
        game.snake.top10scores[1, 2] = 7;
        game.snake.top10namesLvl2[3] = "Ana";
        game.snake.top10lvl3[0] = 5;
        game.snake.coinsAmount = 12;
        game.snake.unlockShopItems[4] = true;
        game.snake.unlockSnakeSkins[2] = true;
        Game.current = game;
        SaveLoad.Save();
        Game.current = null;
        SaveLoad.Load();
        // Load builds a new Game whose fields, including the 2-D score table and the unlock
        // arrays, equal those that were saved.
        Assert.NotSame(game, Game.current);
        Assert.Equivalent(game, Game.current, strict: true);
    }

    [Fact]
    public void ASaveHoldingAnotherTypeIsRefused()
    {
        using (FileStream file = File.Create(SaveFile))
        {
            new BinaryFormatter().Serialize(file, new List<int> { 1 });
        }
        // A file holding a List<int> makes Load throw SerializationException.
        Assert.Throws<SerializationException>(() => SaveLoad.Load());
    }

    [Fact]
    public void TheHubCarriesScoresNamesCoinsAndUnlocksThroughTheSave()
    {
        Menu();
        info.coinsAmount = 33;
        info.unlockShopItems[2] = true;
        info.CompareScores(1, 500);
        info.UpdateNames("Ana", 1);
        info.save();
        Step(7);
        // Clearing the host and Game.current leaves only the file, so the new StartingScene must
        // read the values back from it.
        Host.Reset();
        Game.current = null;
        Menu();
        Assert.Equal(33, info.coinsAmount);
        Assert.True(info.unlockShopItems[2]);
        Assert.Equal(500, info.top10scores[0, 0]);
        Assert.Equal("Ana", info.top10namesLvl1[0]);
    }

    // The UiTest harness loads on Start, and its buttons save and load the same file.
    [Fact]
    public void UiTestLoadsOnStartAndItsButtonsSaveAndLoad()
    {
        Game.current = new Game();
        Game.current.snake.coinsAmount = 9;
        SaveLoad.Save();
        Game.current = null;
        Host.Load("UiTest");
        Step(1);
        UiTest harness = One<UiTest>();
        // Within one frame, UiTest's Start has read the file.
        Assert.Equal(9, harness.currentGame.snake.coinsAmount);
        harness.currentGame = new Game();
        harness.currentGame.snake.coinsAmount = 11;
        Click("Save");
        harness.currentGame = null;
        Click("Load");
        // The Save and Load buttons carry the 11 coins through the file and back.
        Assert.Equal(11, harness.currentGame.snake.coinsAmount);
    }
}
