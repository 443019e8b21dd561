/*
 * Holds one player's saved data: a three-row top-10 score table, per-level name and score arrays,
 * coins, and unlock flags. Each array is created at a fixed size, so a new object is ready to
 * fill.
 */
using UnityEngine;

[System.Serializable]
public class Character
{
    /// <summary>
    /// Row is level minus one and column is rank, with rank 0 holding the highest score.
    /// </summary>
    public int[,] top10scores;
    public string[] top10namesLvl1;
    public string[] top10namesLvl2;
    public string[] top10namesLvl3;
    public int[] top10lvl1;
    public int[] top10lvl2;
    public int[] top10lvl3;
    public int coinsAmount;
    public bool[] unlockShopItems;
    public bool[] unlockSnakeSkins;

    public Character()
    {
        top10scores = new int[3, 10];
        top10lvl1 = new int[10];
        top10lvl2 = new int[10];
        top10lvl3 = new int[10];
        top10namesLvl1 = new string[10];
        top10namesLvl2 = new string[10];
        top10namesLvl3 = new string[10];
        unlockShopItems = new bool[7];
        unlockSnakeSkins = new bool[4];
        coinsAmount = 0;
    }
}
