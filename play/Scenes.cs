// What the game's scenes would hold, built in code, with the scripts' fields set by name as Unity's
// scene loader sets them. Art and sounds are blank placeholders named for what they stand for.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene in code for Host to load. Register maps scene names to these builders, and
/// each builder makes its objects and fills the scripts' fields by name through Set, so the fields
/// are in place before Host.Load sends Awake.
/// </summary>
public static class Scenes
{
    // Set by the menu, which is not part of this code; play/ takes them from its command line.
    public static int difficulty;
    /// <summary>
    /// StartingScene copies both onto InfoImportant, so they must be set before that scene loads.
    /// speedArray in Level1 has five entries, one per difficulty 0 to 4.
    /// </summary>
    public static int skin;

    /// <summary>
    /// Must run before any Host.Load, since Load looks each name up in its builder dictionary and
    /// an unregistered name throws KeyNotFoundException.
    /// </summary>
    public static void Register()
    {
        Host.Register("StartingScene", StartingScene);
        Host.Register("Level1", Level1);
        Host.Register("UiTest", UiTest);
    }

    public static void StartingScene()
    {
        // Level1 makes no object with this tag, and Host.Load removes every root that is not kept.
        // So UIManagerScript's Awake in Level1 finds this object only if it outlives that load.
        InfoImportantFromScenesScript info = Make("InfoImportant", "infoimportant").AddComponent<InfoImportantFromScenesScript>();
        // Set is used because the field may be private; the list holds "Player 1" to "Player 30".
        Set(info, "namesToUse", Enumerable.Range(1, 30).Select(i => "Player " + i).ToArray());
        info.dificultyChosen = difficulty;
        info.colorSelected = skin;
    }

    /// <summary>The one scene of every level: a 16×12 board, x from -7.5 to 7.5 and y from -2.5 to 8.5.</summary>
    public static void Level1()
    {
        // The holder is inactive, so its prefab children are not activeInHierarchy and searches,
        // physics and Update skip them. Instantiate takes each prefab's own activeSelf, which is
        // true, and the parent it is given, so clones come out active.
        GameObject prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        GameObject barrier = Prefab(prefabs, "Barrier", "barriers", "# barrier");
        GameObject food = Prefab(prefabs, "Food", "food", "* food");
        // Coin shares the food tag; only its CoinScript sets it apart from plain food.
        GameObject coin = Prefab(prefabs, "Coin", "food", "$ coin");
        coin.AddComponent<CoinScript>();
        GameObject enemy = Prefab(prefabs, "Enemy", "enemy", "X enemy");
        enemy.AddComponent<EnemyScript>();
        // Instantiate copies the collider's enabled value, so each enemy clone also starts with
        // its collider off and gets no OnTriggerEnter2D until something enables it.
        enemy.GetComponent<BoxCollider2D>().enabled = false;
        // With a null sprite, View draws nothing for a part until its renderer gets a sprite.
        GameObject part = Prefab(prefabs, "Snake part", "snakeParts", null);
        GameObject shot = Prefab(prefabs, "Shot", "Untagged", "| shot");
        shot.AddComponent<SnakeShotScritp>();
        GameObject powerUp = Prefab(prefabs, "Power-up", "powerup", "? power-up");
        powerUp.AddComponent<SwitchControlsScript>();

        // The endOfScreen ring, one cell outside the board, where the snake wraps.
        for (float y = -2.5f; y <= 8.5f; y++)
        {
            // Left and right columns have 12 cells each, y = -2.5 to 8.5. Put lands them in View's
            // columns 0 and 17: round(-8.5 + 8.5) = 0 and round(8.5 + 8.5) = 17.
            Wall(-8.5f, y);
            Wall(8.5f, y);
        }
        for (float x = -7.5f; x <= 7.5f; x++)
        {
            // Top and bottom rows have 16 cells each and land in View's rows 0 and 13: round(9.5 -
            // 9.5) = 0 and round(9.5 + 3.5) = 13. The four corners stay empty, which makes 56
            // walls in all.
            Wall(x, 9.5f);
            Wall(x, -3.5f);
        }

        GameManager gameManager = new GameObject("GameManager").AddComponent<GameManager>();
        GameObject snakeObj = Make("Snake", "Player");
        // The snake starts in View's row round(9.5 - 0.5) = 9, column round(-5.5 + 8.5) = 3.
        snakeObj.transform.position = new Vector3(-5.5f, 0.5f);
        snakeObj.AddComponent<SpriteRenderer>();
        snakeObj.AddComponent<AudioSource>();
        snakeObj.AddComponent<BoxCollider2D>().enabled = false;
        SnakeScript snake = snakeObj.AddComponent<SnakeScript>();
        UIManagerScript ui = new GameObject("UI").AddComponent<UIManagerScript>();

        string[] skins = { "Snake", "Panda", "Cat", "Unicorn" };
        string[] tails = { "~", "%", "&", "^" };
        for (int i = 0; i < skins.Length; i++)
        {
            // The glyph is what View draws. For i = 1 the head sprite is "P Panda head", shown as
            // P; the bodies show as p and the tails as %.
            string s = skins[i], glyph = s.Substring(0, 1);
            Set(snake, s + "HeadSprite", Art(glyph + " " + s + " head"));
            Set(snake, s + "Part1Sprite", Art(glyph.ToLower() + " " + s + " body 1"));
            Set(snake, s + "Part2Sprite", Art(glyph.ToLower() + " " + s + " body 2"));
            Set(snake, s + "Part1TailSprite", Art(tails[i] + " " + s + " tail 1"));
            // Unicorn's second tail field is spelled unlike the other three skins', and Set needs
            // each name exactly as the field is declared.
            Set(snake, s == "Unicorn" ? "UnicornPart2Tailprite" : s + "Part2STailprite", Art(tails[i] + " " + s + " tail 2"));
        }
        Set(snake, "orelhas", Child(snakeObj, "orelhas"));
        Set(snake, "orelhasGato", Child(snakeObj, "orelhasGato"));
        Set(snake, "uniHorn", Child(snakeObj, "uniHorn"));
        Set(snake, "gameManagerScript", gameManager);
        Set(snake, "uiManagerScript", ui);
        Set(snake, "snakePartPrefab", part);
        Set(snake, "shootPrefab", shot);

        // The in-game holder stays active while the five panels start inactive. Until a panel is
        // shown, View does not draw its labels and its buttons get no number for clicking.
        GameObject uiInGame = new GameObject("In game");
        GameObject pauseMenu = Panel("Pause menu");
        GameObject confirmExit = Panel("Confirm exit");
        GameObject newHighscore = Panel("New high score");
        GameObject win = Panel("You won");
        GameObject lose = Panel("You lost");
        Set(ui, "gameManagerScript", gameManager);
        Set(ui, "scoreText", Label(uiInGame, "Score"));
        Set(ui, "foodText", Label(uiInGame, "Food"));
        Set(ui, "coinsText", Label(uiInGame, "Coins"));
        Set(ui, "powerUpTimeText", Label(uiInGame, "Bonus time"));
        Set(ui, "typeOfBonusText", Label(uiInGame, "Bonus"));
        Set(ui, "scoreNewHighScoreText", Label(newHighscore, "High score"));
        Set(ui, "newScorePosText", Label(newHighscore, "Place"));
        // Assigned directly because the field is public. Being named Name, this is the label
        // Program's Enter key writes into, and only while the high score panel is active, since
        // GameObject.Find skips inactive objects.
        ui.nameFinal = Label(newHighscore, "Name");
        // Both labels are named Final score, and UpdateScoreFinalText writes the same score to
        // each.
        Set(ui, "scoreFinalTexts", new[] { Label(win, "Final score"), Label(lose, "Final score") });
        Set(ui, "audioSource", ui.gameObject.AddComponent<AudioSource>());
        foreach (string clip in new[] { "buttonSound", "foodSound", "shootSound", "powerUpSound", "powerDownSound", "winningSound", "losingSound", "newHighscoreSound" })
        {
            Set(ui, clip, new AudioClip { name = clip });
        }

        // Clickables numbers active Buttons in creation order, so during play key 1 clicks Pause
        // and key 2 clicks Grow. Each listener is bound to these particular instances now.
        ButtonTo(uiInGame, "Pause", gameManager.PauseMenuButton);
        ButtonTo(uiInGame, "Grow", snake.GetBiggerButton);
        ButtonTo(pauseMenu, "Back", gameManager.BackToGameButton);
        ButtonTo(pauseMenu, "Exit", gameManager.ExitButtonMenu);
        ButtonTo(confirmExit, "Yes", gameManager.testScores);
        ButtonTo(confirmExit, "No", gameManager.NoExitButtonMenu);
        ButtonTo(newHighscore, "Save", gameManager.SaveName);
        ButtonTo(win, "Next level", gameManager.NextLevelButton);
        ButtonTo(win, "Menu", gameManager.testScores);
        ButtonTo(lose, "Retry", gameManager.YouLostAhAh);
        ButtonTo(lose, "Menu", gameManager.testScores);

        // The on-screen arrows and fire, off the board.
        Set(Arrow<TopButtonScript>("Up arrow", 12, 0), "snakeScript", snake);
        // No two arrows are within 1 of each other on both axes; Up at (12, 0) and Left at (11,
        // -1) differ by exactly 1. So Physics never pairs them, and an x of 11 or more puts them
        // past View's 18 columns.
        Set(Arrow<DownButtonScript>("Down arrow", 12, -2), "snakeScript", snake);
        Set(Arrow<LeftButtonScript>("Left arrow", 11, -1), "snakeScript", snake);
        Set(Arrow<RightButtonScript>("Right arrow", 13, -1), "snakeScript", snake);
        Set(Arrow<ShootButton>("Fire", 15, -1), "snakeScript", snake);

        Set(gameManager, "food", new[] { food, coin });
        Set(gameManager, "PowerUps", new[] { powerUp });
        Set(gameManager, "barrierPrefab", barrier);
        Set(gameManager, "barrierHolder", new GameObject("Barriers").transform);
        Set(gameManager, "foodHolder", new GameObject("Food holder").transform);
        Set(gameManager, "enemyPrefab", enemy);
        Set(gameManager, "snake", snakeObj);
        Set(gameManager, "snakeScript", snake);
        Set(gameManager, "uiManagerScript", ui);
        Set(gameManager, "numberOfFoodNeeded", new[] { 10, 15, 20 });
        // Frames a step, for difficulties 0 to 4, slow to fast.
        Set(gameManager, "speedArray", new[] { 15, 12, 10, 8, 6 });
        Set(gameManager, "uiInGameObj", uiInGame);
        Set(gameManager, "pauseMenuObj", pauseMenu);
        Set(gameManager, "confirmExitObj", confirmExit);
        Set(gameManager, "newHighscoreObj", newHighscore);
        Set(gameManager, "winGameObj", win);
        Set(gameManager, "loseGameObj", lose);
        Set(gameManager, "blockerEndGame", new GameObject("End blocker"));
    }

    public static void UiTest()
    {
        // The type needs global:: because inside this class UiTest names the method.
        global::UiTest uiTest = new GameObject("UiTest").AddComponent<global::UiTest>();
        ButtonTo(uiTest.gameObject, "Save", uiTest.save);
        ButtonTo(uiTest.gameObject, "Load", uiTest.load);
    }

    static void Set(object target, string field, object value)
    {
        // GetField returns null for a name that matches no field, and SetValue then throws
        // NullReferenceException. It also cannot reach private fields declared on a base class of
        // the target's type.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    static GameObject Make(string name, string tag)
    {
        return new GameObject(name) { tag = tag };
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    static GameObject Panel(string name)
    {
        GameObject panel = new GameObject(name);
        panel.SetActive(false);
        return panel;
    }

    static Text Label(GameObject panel, string name)
    {
        return Child(panel, name).AddComponent<Text>();
    }

    static void ButtonTo(GameObject panel, string name, Action onClick)
    {
        // A new Button is enabled, so Host.Click runs this listener whenever the object is active.
        Child(panel, name).AddComponent<Button>().onClick.AddListener(onClick);
    }

    static Sprite Art(string name)
    {
        return new Sprite { name = name };
    }

    static GameObject Prefab(GameObject holder, string name, string tag, string sprite)
    {
        GameObject prefab = Child(holder, name);
        prefab.tag = tag;
        // A null name leaves the renderer without a sprite, as the snake part uses.
        prefab.AddComponent<SpriteRenderer>().sprite = sprite == null ? null : Art(sprite);
        prefab.AddComponent<BoxCollider2D>();
        return prefab;
    }

    static void Wall(float x, float y)
    {
        // Physics treats objects closer than 1 on both axes as touching, so anything that steps
        // into a ring cell meets this wall.
        Make("End of screen", "endOfScreen").AddComponent<BoxCollider2D>().transform.position = new Vector3(x, y);
    }

    static T Arrow<T>(string name, float x, float y) where T : MonoBehaviour, new()
    {
        GameObject arrow = new GameObject(name);
        arrow.transform.position = new Vector3(x, y);
        arrow.AddComponent<BoxCollider2D>();
        return arrow.AddComponent<T>();
    }
}
