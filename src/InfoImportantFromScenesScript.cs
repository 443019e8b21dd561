/*
 * Keeps the per-level top-10 tables, coins and unlock flags on one object that survives scene
 * loads, and moves them to and from the saved Game. Awake keeps only the first tagged instance and
 * calls load, which takes data from Game.current or seeds defaults when there is none.
 * CompareScores inserts a run's score into its level's row and sets positionName; UpdateNames must
 * then be called with the same level to place the name at that rank. save pushes the fields into
 * currentGame and writes to disk shortly after.
 */
using UnityEngine;
using System;

[Serializable]
public class InfoImportantFromScenesScript : MonoBehaviour
{
    //Top10 information
    [SerializeField]
    public int[,] top10scores;
    [SerializeField]
    public string[] top10namesLvl1;
    [SerializeField]
    public string[] top10namesLvl2;
    [SerializeField]
    public string[] top10namesLvl3;
    /// <summary>
    /// These copy the rows of top10scores and only catch up when testGetScoresArrays runs, 0.2 s
    /// after a change.
    /// </summary>
    [SerializeField]
    public int[] top10lvl1;
    [SerializeField]
    public int[] top10lvl2;
    [SerializeField]
    public int[] top10lvl3;
    [SerializeField]
    public bool[] unlockShopItems;
    [SerializeField]
    public int[] priceUnlockablesShop;
    [SerializeField]
    public bool[] unlockSnakeSkins;
    [SerializeField]
    public int[] priceUnlockablesSnake;
    public bool start;

    public bool soundPlay = true;
    public bool musicPlay = true;
    public GameObject [] obj;

    public int levelScore = 1;
    /// <summary>
    /// Carry values for the shift loops in UpdateHighScores and UpdateNames; as fields, they pass
    /// each displaced entry from one loop step to the next.
    /// </summary>
    int oldValue;
    int nextOldValue;
    string oldName;
    string nextOldName;

    /// <summary>
    /// Needs at least 30 entries: GiveScores takes indexes 0 to 9 for level 1, 10 to 19 for level 2
    /// and 20 to 29 for level 3.
    /// </summary>
    [SerializeField]
    string[] namesToUse;

    public int coinsAmount;

    public int dificultyChosen;

    /// <summary>
    /// Rank, 0 being best, where CompareScores last inserted a score; UpdateNames starts writing
    /// here.
    /// </summary>
    public int positionName;

    public bool newHighScore;

    public int colorSelected;

    public Game currentGame;

    public bool IsTestedOrNot;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void save()
    {
        // Assigns references, not copies, so currentGame and these fields share the same arrays
        // afterwards.
        currentGame.snake.top10lvl1 = top10lvl1;
        currentGame.snake.top10lvl2 = top10lvl2;
        currentGame.snake.top10lvl3 = top10lvl3;
        currentGame.snake.top10scores = top10scores;
        currentGame.snake.top10namesLvl1 = top10namesLvl1;
        currentGame.snake.top10namesLvl2 = top10namesLvl2;
        currentGame.snake.top10namesLvl3 = top10namesLvl3;
        currentGame.snake.coinsAmount = coinsAmount;
        currentGame.snake.unlockShopItems = unlockShopItems;
        currentGame.snake.unlockSnakeSkins = unlockSnakeSkins;

        Game.current = currentGame;
        // The write runs 0.1 s later and serializes whatever Game.current holds at that moment.
        Invoke("ActuallySave", 0.1f);
    }

    private void ActuallySave()
    {
        SaveLoad.Save();
    }

    public void load()
    {
        SaveLoad.Load();
        // Null when there was no save file and nothing had set Game.current before.
        currentGame = Game.current;

        if (currentGame != null)
        {
            top10lvl1 = currentGame.snake.top10lvl1;
            top10lvl2 = currentGame.snake.top10lvl2;
            top10lvl3 = currentGame.snake.top10lvl3;
            top10scores = currentGame.snake.top10scores;
            top10namesLvl1 = currentGame.snake.top10namesLvl1;
            top10namesLvl2 = currentGame.snake.top10namesLvl2;
            top10namesLvl3 = currentGame.snake.top10namesLvl3;
            unlockShopItems = currentGame.snake.unlockShopItems;
            unlockSnakeSkins = currentGame.snake.unlockSnakeSkins;
            coinsAmount = currentGame.snake.coinsAmount;
        }
        else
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
            GiveScores();
            currentGame = new Game();
            currentGame.snake.top10scores = top10scores;
            currentGame.snake.top10lvl1 = top10lvl1;
            currentGame.snake.top10lvl2 = top10lvl2;
            currentGame.snake.top10lvl3 = top10lvl3;
            currentGame.snake.top10namesLvl1 = top10namesLvl1;
            currentGame.snake.top10namesLvl2 = top10namesLvl2;
            currentGame.snake.top10namesLvl3 = top10namesLvl3;
            currentGame.snake.unlockShopItems = unlockShopItems;

            currentGame.snake.unlockSnakeSkins = unlockSnakeSkins;
        }
    }

    void testGetScoresArrays()
    {
        // Copies each table row into its level's array, row level minus one to top10lvl of that
        // level.
        for (int i = 9; i >= 0; i--)
        {
            
            top10lvl1[i] = top10scores[0, i];
        }

        for (int i = 9; i >= 0; i--)
        {
            top10lvl2[i] = top10scores[1,i];
        }

        for (int i = 9; i >= 0; i--)
        {
            top10lvl3[i] = top10scores[2,i];
        }
    }

    void GiveScores()
    {
        // Seeds each row in descending order: level 1 gets 190 at index 0 down to 100 at index 9,
        // level 2 gets 290 to 200, level 3 gets 390 to 300.
        int numberToSet = 100;
        for (int i = 10; i > 0; i--)
        {
            top10scores[0, (i - 1)] = numberToSet;
            numberToSet = numberToSet + 10;
        }

        for (int i = 10; i > 0; i--)
        {
            top10scores[1, (i - 1)] = numberToSet;
            numberToSet = numberToSet + 10;
        }

        for (int i = 10; i > 0; i--)
        {
            top10scores[2, (i - 1)] = numberToSet;
            numberToSet = numberToSet + 10;
        }

        for (int i = 10; i > 0; i--)
        {
            top10namesLvl1[i - 1] = namesToUse[i-1];
        }

        for (int i = 20; i > 10; i--)
        {
            top10namesLvl2[i - 1 - 10] = namesToUse[i-1];
        }

        for (int i = 30; i > 20; i--)
        {
            top10namesLvl3[i - 1 - 20] = namesToUse[i-1];
        }

        for (int i = 0; i < 5; i++)
        {
            unlockShopItems[i] = false;
        }

        for (int i = 0; i < 3; i++)
        {
            if (i == 0)
            {
                // Only the first skin starts unlocked; index 3 keeps its default false.
                unlockSnakeSkins[i] = true;
            }
            else
            {
                unlockSnakeSkins[i] = false;
            }
        }


        Invoke("testGetScoresArrays", 0.2f);
    }

    /// <summary>
    /// Runs load on the first instance's Awake; a copy from a reloaded scene removes itself and
    /// leaves the persistent one's state alone.
    /// </summary>
    void Awake()
    {
        // Finds every object tagged "infoimportant" so extra copies from reloaded scenes can be
        // removed. The search has no set order, but only a new copy wakes while another exists.
        obj = GameObject.FindGameObjectsWithTag("infoimportant");

        // Destroy only takes effect at the end of the frame, so the return is what keeps this copy
        // from going on to load.
        if (obj.Length > 1)
        {
            Destroy(gameObject);
            return;
        }
        
        if(!start){
            DontDestroyOnLoad(this.gameObject);
            start = true;
        }

        load();

    }

    /// <summary>
    /// level must be 1, 2 or 3, since it selects table row level minus one.
    /// </summary>
    public void CompareScores(int level, int score)
    {
               // Walks ranks from worst to best and inserts at the first index the score reaches
               // while the next better entry is still higher. With the default level 1 row, 155
               // passes index 9 (100) up to index 4 (150), stops because index 3 is 160, and goes
               // in at 4; 150 and below slide down and 100 falls off. A tie goes above the equal
               // entry; a score below index 9 changes nothing.
               for (int i = 9; i >= 0; i--)
        {
            if (score >= top10scores[level - 1, i])
            {
                if(i == 0){
                    int displacedScore = top10scores[level-1,0];
                    top10scores[level-1,0] = score;
                    UpdateHighScores(displacedScore, 0, level);
                    positionName = 0;
                    newHighScore = true;
                }
                else
                {
                    if (score < top10scores[level-1,i-1])
                    {
                        int displacedScore = top10scores[level-1,i];
                        top10scores[level-1,i] = score;
                        UpdateHighScores(displacedScore, i, level);
                        positionName = i;
                        newHighScore = true;
                        break;
                    }
                    else if (score < top10scores[level-1,i] && i == 9)
                    {
                        //In this case, player is still on last position
                        break;
                    }

                    
                }

            }
        }
        Invoke("testGetScoresArrays", 0.2f);
    }

    /// <summary>
    /// Writes name1 at positionName and moves each lower name down one rank, carrying the displaced
    /// one in oldName; the name at index 9 is dropped. It does not check newHighScore, so call it
    /// only after CompareScores inserted a score for the same level.
    /// </summary>
    public void UpdateNames(string name1, int level)
    {
        for (int i = positionName; i <= 9; i++)
        {
            if (i == positionName)
            {
                if (level == 1)
                {
                    oldName = top10namesLvl1[i];
                    top10namesLvl1[i] = name1;
                }

                else if (level == 2)
                {
                    oldName = top10namesLvl2[i];
                    top10namesLvl2[i] = name1;
                }

                else if (level == 3)
                {
                    oldName = top10namesLvl3[i];
                    top10namesLvl3[i] = name1;
                }
            }
            else
            {
                if (level == 1)
                {
                    nextOldName = top10namesLvl1[i];
                    top10namesLvl1[i] = oldName;
                }

                else if (level == 2)
                {
                    nextOldName = top10namesLvl2[i];
                    top10namesLvl2[i] = oldName;
                }

                else if (level == 3)
                {
                    nextOldName = top10namesLvl3[i];
                    top10namesLvl3[i] = oldName;
                }

                oldName = nextOldName;
            }
        }
    }


    /// <summary>
    /// Shifts the row down from indexOc+1: that slot gets tempOld, each later slot gets the value
    /// before it, and the old index 9 value is lost. With indexOc 9 the loop does not run and
    /// tempOld is dropped.
    /// </summary>
    private void UpdateHighScores(int tempOld, int indexOc, int level)
    {
            
        for (int i = indexOc+1; i <= 9; i++)
        {
                
            if (i == (indexOc+1))
            {
                oldValue = top10scores[level-1,i];
                top10scores[level-1, i] = tempOld;
            }

            else{
                nextOldValue = top10scores[level-1,i];
                top10scores[level-1, i] = oldValue;
                oldValue = nextOldValue;
            }
        }
        oldValue = 0;
    }

    public int GetHighScore(int level)
    {
        // Index 0 holds the best score because rows are kept in descending order.
        return top10scores[level-1, 0];
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
