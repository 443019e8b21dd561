using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The stand-in engine is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh run of the game per test, on the scenes that play/ builds, with its own save folder and
/// Debug.Log captured.
/// </summary>
public abstract class Round : IDisposable
{
    protected readonly StringWriter log = new StringWriter();
    protected readonly string folder = Directory.CreateTempSubdirectory().FullName;
    protected InfoImportantFromScenesScript info;
    protected GameManager gm;
    protected SnakeScript snake;

    protected Round()
    {
        Host.Reset();
        Game.current = null;
        Application.persistentDataPath = folder;
        Console.SetError(log);
        Scenes.Register();
    }

    public void Dispose()
    {
        Directory.Delete(folder, true);
    }

    protected string SaveFile => Path.Combine(folder, "savedGames.gd");

    protected void Menu(int difficulty = 0, int skin = 0)
    {
        Scenes.difficulty = difficulty;
        Scenes.skin = skin;
        Host.Load("StartingScene");
        info = One<InfoImportantFromScenesScript>();
    }

    /// <summary>Level1 three frames in: Starts done, and the first food out, parked off the snake's path.</summary>
    protected void Play(int level = 1, int difficulty = 0, int skin = 0)
    {
        Menu(difficulty, skin);
        info.levelScore = level;
        Host.Load("Level1");
        Step(3);
        gm = One<GameManager>();
        snake = One<SnakeScript>();
        Park(GameObject.FindGameObjectWithTag("food"));
    }

    protected static T One<T>() where T : Component => Object.FindObjectsOfType<T>()[0];

    protected static void Step(int frames, params object[] keys)
    {
        for (int i = 0; i < frames; i++) Host.Frame(1 / 60f, i == 0 ? keys : new object[0]);
    }

    protected Vector3 Head => snake.transform.position;

    /// <summary>Frames until the head has moved n times.</summary>
    protected void Move(int n = 1)
    {
        for (int i = 0; i < n; i++)
        {
            Vector3 from = Head;
            for (int frame = 0; frame < 100 && Head == from; frame++) Step(1);
        }
    }

    protected static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;

    protected static void Click(string name) => Host.Click(GameObject.Find(name));

    protected static void Put(GameObject obj, float x, float y) => obj.transform.position = new Vector3(x, y);

    protected static void Park(GameObject obj) => Put(obj, 6.5f, 3.5f);

    /// <summary>Puts it on the cell the head, heading up, steps onto next, and lets the head take it.</summary>
    protected void Eat(GameObject obj)
    {
        Put(obj, Head.x, Head.y + 1);
        Move();
        Step(1);
    }

    /// <summary>The food on the board, drawn again until it is a coin or not, as asked; parked.</summary>
    protected GameObject Food(bool coin)
    {
        for (int i = 0; i < 200; i++)
        {
            GameObject food = GameObject.FindGameObjectWithTag("food");
            if ((food.name == "Coin(Clone)") == coin)
            {
                Park(food);
                return food;
            }
            Object.Destroy(food);
            Step(1);
            gm.SpawnFood();
        }
        throw new InvalidOperationException("no such food drawn");
    }

    /// <summary>A power-up on the board, spawned by the game's own one-in-three draw.</summary>
    protected GameObject PowerUp()
    {
        for (int i = 0; i < 200; i++)
        {
            gm.SpawnPowerUp();
            GameObject powerUp = GameObject.FindGameObjectWithTag("powerup");
            if (powerUp != null) return powerUp;
        }
        throw new InvalidOperationException("no power-up drawn");
    }

    /// <summary>Wins with the last food after 20 s of play, a time bonus of exactly the score.</summary>
    protected void Win()
    {
        typeof(GameManager).GetField("levelTime", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(gm, 20f);
        gm.foodCounter = gm.currentAmount - 1;
        gm.GiveScore();
    }
}
