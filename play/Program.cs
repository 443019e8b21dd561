// The host's part, which Unity plays in the real game: loads the scenes built in Scenes, steps
// frames at about 60 a second, feeds the keyboard and clicks, and draws the board as text.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    /// <summary>play [difficulty 0-4] [skin 0-3], or play uitest for the save/load harness.</summary>
    public static void Main(string[] args)
    {
        bool uiTest = args.Length > 0 && args[0] == "uitest";
        if (!uiTest && args.Length > 0) Scenes.difficulty = int.Parse(args[0]);
        if (!uiTest && args.Length > 1) Scenes.skin = int.Parse(args[1]);
        Scenes.Register();
        if (uiTest)
        {
            Host.Load("UiTest");
        }
        else
        {
            // What the menu's play button would do; the menu is not part of this code.
            Host.Load("StartingScene");
            Host.Load("Level1");
        }

        string shown = "";
        Stopwatch clock = Stopwatch.StartNew();
        double last = 0;
        while (true)
        {
            List<object> keys = new List<object>();
            while (!Console.IsInputRedirected && Console.KeyAvailable)
            {
                ConsoleKeyInfo key = Console.ReadKey(true);
                if (key.Key == ConsoleKey.Escape) return;
                else if ("wasd".Contains(key.KeyChar)) keys.Add(key.KeyChar.ToString());
                else if (key.Key == ConsoleKey.UpArrow) keys.Add(KeyCode.UpArrow);
                else if (key.Key == ConsoleKey.DownArrow) keys.Add(KeyCode.DownArrow);
                else if (key.Key == ConsoleKey.LeftArrow) keys.Add(KeyCode.LeftArrow);
                else if (key.Key == ConsoleKey.RightArrow) keys.Add(KeyCode.RightArrow);
                // A terminal cannot report Ctrl alone, so Space stands for the fire key.
                else if (key.Key == ConsoleKey.Spacebar) keys.Add(KeyCode.LeftControl);
                else if (key.KeyChar >= '1' && key.KeyChar <= '9')
                {
                    List<GameObject> clickables = Clickables();
                    if (key.KeyChar - '1' < clickables.Count) Host.Click(clickables[key.KeyChar - '1']);
                }
                else if (key.Key == ConsoleKey.Enter && GameObject.Find("Name") != null)
                {
                    Console.Write("Name: ");
                    GameObject.Find("Name").GetComponent<Text>().text = Console.ReadLine();
                }
            }
            Thread.Sleep(15);
            double now = clock.Elapsed.TotalSeconds;
            Host.Frame((float)(now - last), keys.ToArray());
            last = now;
            if (SceneManager.GetActiveScene().name == "StartingScene")
            {
                Console.WriteLine("Back at StartingScene: the menu is not part of this code, so the run ends here.");
                return;
            }
            string view = View();
            if (view != shown)
            {
                Console.Write("\u001b[H\u001b[2J" + view);
                shown = view;
            }
        }
    }

    /// <summary>Active Buttons, then active objects whose behaviours take OnMouseDown.</summary>
    static List<GameObject> Clickables()
    {
        IEnumerable<GameObject> buttons = Object.FindObjectsOfType<Button>().Select(b => b.gameObject);
        IEnumerable<GameObject> touched = Object.FindObjectsOfType<MonoBehaviour>()
            .Where(b => b.GetType().GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null)
            .Select(b => b.gameObject);
        return buttons.Concat(touched).ToList();
    }

    /// <summary>The renderer's stand-in: the board with its ring, each sprite as its name's first letter; the texts; the clickables.</summary>
    static string View()
    {
        char[,] board = new char[14, 18];
        for (int row = 0; row < 14; row++)
        {
            for (int col = 0; col < 18; col++) board[row, col] = ' ';
        }
        foreach (GameObject wall in GameObject.FindGameObjectsWithTag("endOfScreen")) Put(board, wall.transform.position, '.');
        foreach (SpriteRenderer renderer in Object.FindObjectsOfType<SpriteRenderer>())
        {
            if (renderer.sprite != null) Put(board, renderer.transform.position, renderer.sprite.name[0]);
        }
        StringBuilder view = new StringBuilder();
        for (int row = 0; row < 14; row++)
        {
            view.AppendLine(new string(Enumerable.Range(0, 18).Select(col => board[row, col]).ToArray()));
        }
        foreach (Text text in Object.FindObjectsOfType<Text>()) view.AppendLine(text.gameObject.name + ": " + text.text);
        List<GameObject> clickables = Clickables();
        view.AppendLine(string.Join("  ", clickables.Take(9).Select((c, i) => (i + 1) + " " + c.name)));
        return view.Append("w/a/s/d or arrows steer, Space fires, Enter types a name, Esc quits").ToString();
    }

    static void Put(char[,] board, Vector3 position, char glyph)
    {
        int row = (int)Math.Round(9.5f - position.y), col = (int)Math.Round(position.x + 8.5f);
        if (row >= 0 && row < 14 && col >= 0 && col < 18) board[row, col] = glyph;
    }
}
