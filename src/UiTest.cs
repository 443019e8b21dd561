using UnityEngine;

/// <summary>
/// Standalone save and load harness sharing the same Game.current and file.
/// </summary>
public class UiTest : MonoBehaviour
{
    public Game currentGame;
    // Start is called before the first frame update
    void Start()
    {
        SaveLoad.Load();
        currentGame = Game.current;
    }

    public void save()
    {
        Game.current = currentGame;
        SaveLoad.Save();
    }
    public void load()
    {
        SaveLoad.Load();
        currentGame = Game.current;

    }
}
