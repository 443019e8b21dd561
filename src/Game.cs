/*
 * The root object that SaveLoad serializes; Game.current holds the one in use.
 */
using UnityEngine;

[System.Serializable]
public class Game
{
    public static Game current;
    public Character snake;
    public Game()
    {
        snake = new Character();
    }
}
