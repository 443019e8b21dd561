/*
 * Runs one round of the snake game. Awake reads the shared scene-info object for the level, builds
 * that level's barrier layout and collects every barrier; Start takes difficulty, food target and
 * coins from it, sets snake speed and resets the UI panels. Food and power-ups go on random grid
 * cells checked against the snake, barriers, enemies and each other, while GiveScore and
 * KilledEnemy add points scaled by difficulty and the X2 power-up. Update advances the level clock
 * and power-up timer unless tempNotPlaying is set by pausing or winning. Reaching the food target
 * ends the round through CheckForHighScore, which pays coins, unlocks items and picks the win,
 * lose or new-highscore panel; state is saved there or, after a new highscore, in SaveName.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    

    /// <summary>
    /// Food prefabs; GetRandomLocation draws one index per spawn, so every entry is equally likely.
    /// </summary>
    [SerializeField] private GameObject[] food;

    /// <summary>
    /// Filled by tag at the end of CreateLevel and scanned by both spawn routines to keep food and
    /// power-ups off barrier cells.
    /// </summary>
    public GameObject[] barriers;

    [SerializeField] private Transform barrierHolder;

    [SerializeField] private GameObject barrierPrefab;

    [SerializeField] private GameObject snake;

    [SerializeField] public GameObject enemyPrefab;

    [SerializeField] private Transform foodHolder;

    [SerializeField] private SnakeScript snakeScript;

    [SerializeField] private UIManagerScript uiManagerScript;

    /// <summary>
    /// Source of level, difficulty, coins, shop unlocks and highscore state; levelScore is written
    /// here before scene loads and read back in Awake.
    /// </summary>
    private InfoImportantFromScenesScript infoImportantFromScenesScript;

    [SerializeField] public int score = 0;

    [SerializeField] private int pointsAmount = 5;

    /// <summary>
    /// Recomputed from dificulty on every award: 0, 1, 2, 3 and 4 give 1, 2, 4, 8 and 12; any other
    /// dificulty keeps the previous value.
    /// </summary>
    [SerializeField] private int pointMultiplier;

    /// <summary>
    /// Food target per level, indexed by level - 1, so level 1 reads element 0.
    /// </summary>
    [SerializeField] private int[] numberOfFoodNeeded;

    [SerializeField] private int[] speedArray;

    public int foodCounter = 0;

    [SerializeField]
    public int dificulty;

    public int level = 1;

    /// <summary>
    /// Seconds of unpaused play this round; CalculateScore turns it into the winning time bonus.
    /// </summary>
    private float levelTime;

    public int currentAmount;

    /// <summary>
    /// Candidate food prefab index and cell, overwritten by every GetRandomLocation call and
    /// consumed by SpawnFood.
    /// </summary>
    private int randomFood;

    private int randomLocationX;

    private int randomLocationY;

    private Vector3 spawnLocation;


    /// <summary>
    /// Power-up counterparts of the food candidate fields, set by GetRandomLocationPowerUp.
    /// </summary>
    private int randomPU;

    private int randomLocationXPU;

    private int randomLocationYPU;

    private Vector3 spawnLocationPU;


    

    [SerializeField] private int multiplierScoreTimer;

    [SerializeField] private GameObject newHighscoreObj;

    [SerializeField] private GameObject uiInGameObj;

    [SerializeField] private GameObject winGameObj;

    [SerializeField] private GameObject loseGameObj;

    [SerializeField] private GameObject pauseMenuObj;

    [SerializeField] private GameObject confirmExitObj;

    /// <summary>
    /// While true, Update stops the level clock and the power-up countdown; set by pausing and by
    /// winning.
    /// </summary>
    public bool tempNotPlaying = false;

    public bool gameHasEnded = false;

    public bool hasWon = false;

    [SerializeField] private GameObject[] PowerUps;


    /// <summary>
    /// Set once SpawnPowerUp places a power-up; while true, GiveCoin and GiveScore schedule no new
    /// attempt.
    /// </summary>
    public bool powerUpSpawned = false;

    /// <summary>
    /// Active power-up flags; Update clears both together when timerToPowerUp runs out.
    /// </summary>
    public bool hasPowerUpSwitch = false;

    public bool hasPowerUpX2 = false;

    /// <summary>
    /// Seconds left on the active power-up, set to timeToLastPowerUp in Awake and again whenever it
    /// expires.
    /// </summary>
    private float timerToPowerUp;

    //Segundos
    [SerializeField] private float timeToLastPowerUp = 7f;

    /// <summary>
    /// Score factor from the X2 power-up: 1 without it, 2 to 5 with it depending on which shop
    /// items are unlocked.
    /// </summary>
    private int powerUpMult;

    [SerializeField] private GameObject blockerEndGame;

    /// <summary>
    /// Lets the blocker cycle run only once per round, whether Update or CheckForHighScore starts
    /// it.
    /// </summary>
    private bool setBlocker = false;


    // Start is called before the first frame update

    void Start()
    {
        
        // Deferred with Invoke, so the first food is placed once 0.02 s have passed, after this
        // Start has finished.
        Invoke("SpawnFood", 0.02f);

        // Shows the carried coin total.
        uiManagerScript.UpdateCoinsText(infoImportantFromScenesScript.coinsAmount);

        dificulty = infoImportantFromScenesScript.dificultyChosen;

        // numberOfFoodNeeded must have at least level entries; level comes from the shared object
        // read in Awake.
        currentAmount = numberOfFoodNeeded[level - 1];
        uiManagerScript.UpdateFoodText(foodCounter, currentAmount);

        uiInGameObj.SetActive(true);
        newHighscoreObj.SetActive(false);
        loseGameObj.SetActive(false);
        winGameObj.SetActive(false);

        // Reads dificulty, so it must stay after the assignment from the shared object above.
        setSnakeSpeed();
        uiManagerScript.UpdateTextPowerUp(timerToPowerUp);
        uiManagerScript.UpdateTypeOfBonus();
    }

    void Awake()
    {

        // Awake runs before Start, so the shared object, level and barriers are ready when Start
        // uses them.
        infoImportantFromScenesScript = GameObject.FindGameObjectWithTag("infoimportant").GetComponent<InfoImportantFromScenesScript>();
        level = infoImportantFromScenesScript.levelScore;
        // Barriers are created and collected here, before the first SpawnFood checks against them.
        CreateLevel();

        timerToPowerUp = timeToLastPowerUp;

    }

    void Update()
    {
        // Runs after a win with no new highscore; the highscore path sets setBlocker itself and
        // clears gameHasEnded, so it never starts the cycle here.
        if(gameHasEnded && !setBlocker)
        {
            setBlocker = true;
            blockerEndGame.SetActive(false);
            Invoke("DisableBlocker", 0.7f);
        }

        if (tempNotPlaying == false)
        {
            levelTime += Time.deltaTime;
            // Example: with timeToLastPowerUp 7, an active power-up lasts 7 s of unpaused play,
            // then both flags clear and the timer refills to 7.
            if (hasPowerUpSwitch || hasPowerUpX2)
            {
                timerToPowerUp -= Time.deltaTime;
                uiManagerScript.UpdateTypeOfBonus();
                uiManagerScript.UpdateTextPowerUp(timerToPowerUp);

                if (timerToPowerUp <= 0)
                {
                    timerToPowerUp = timeToLastPowerUp;
                    hasPowerUpSwitch = false;
                    hasPowerUpX2 = false;
                    uiManagerScript.UpdateTextPowerUp(timerToPowerUp);
                    uiManagerScript.UpdateTypeOfBonus();
                }
            }
        }
    }

    /// <summary>
    /// Turns blockerEndGame back on; reached through Invoke after the 0.7 s delay.
    /// </summary>
    void DisableBlocker()
    {
        blockerEndGame.SetActive(true);
    }

    /// <summary>
    /// Integer Random.Range excludes the upper bound, so X is -8 to 6 and Y is -3 to 7; adding 0.5
    /// centres the point on a cell between x -7.5 and 6.5, y -2.5 and 7.5, with z 0.
    /// </summary>
    void GetRandomLocation()
    {
        randomFood = UnityEngine.Random.Range(0, food.Length);
        randomLocationX = UnityEngine.Random.Range(-8, 7);
        randomLocationY = UnityEngine.Random.Range(-3, 8);

        spawnLocation = new Vector3(randomLocationX + 0.5f, randomLocationY + 0.5f);
    }

    /// <summary>
    /// Spawns barrier prefabs under barrierHolder in a fixed pattern for levels 1 to 3, one unit
    /// apart on half-unit cell centres; any other level gets none here.
    /// </summary>
    void CreateLevel()
    {

        if (level == 1)
        {
            float tempPosBarrierX = -3.5f;
            float tempPosBarrierY = 5.5f;

            // Level 1: two rows of 8 from x -3.5 to 3.5, the first at y 5.5 and, after the reset
            // at i == 7, the second at y -0.5.
            for (int i = 0; i < 8; i++)
            {

                Vector3 spawnLocationBarriers = new Vector3(tempPosBarrierX, tempPosBarrierY, gameObject.transform.position.z);
                Instantiate(barrierPrefab, spawnLocationBarriers, Quaternion.identity, barrierHolder);
                tempPosBarrierX = tempPosBarrierX + 1;

                if (i == 7)
                {
                    tempPosBarrierX = -3.5f;
                    tempPosBarrierY = -0.5f;
                }
            }

            for (int i = 0; i < 8; i++)
            {

                Vector3 spawnLocationBarriers = new Vector3(tempPosBarrierX, tempPosBarrierY, gameObject.transform.position.z);
                Instantiate(barrierPrefab, spawnLocationBarriers, Quaternion.identity, barrierHolder);
                tempPosBarrierX = tempPosBarrierX + 1;
            }
        }
        else if (level == 2)
        {
            // Level 2: four L-shaped corners of 5 cells; each vertical run of 4 sits at x -7.5 or
            // 7.5 spanning y -2.5 to 0.5 or 5.5 to 8.5, and the four single cells further down add
            // the feet at x -6.5 or 6.5.
            float tempPosBarrierX = -7.5f;
            float tempPosBarrierY = -2.5f;

            for (int i = 0; i < 4; i++)
            {
                Vector3 spawnLocationBarriers = new Vector3(tempPosBarrierX, tempPosBarrierY, gameObject.transform.position.z);
                Instantiate(barrierPrefab, spawnLocationBarriers, Quaternion.identity, barrierHolder);
                tempPosBarrierY = tempPosBarrierY + 1;
                if (i == 3)
                {
                    tempPosBarrierY = 5.5f;
                }
            }

            for (int i = 0; i < 4; i++)
            {
                Vector3 spawnLocationBarriers = new Vector3(tempPosBarrierX, tempPosBarrierY, gameObject.transform.position.z);
                Instantiate(barrierPrefab, spawnLocationBarriers, Quaternion.identity, barrierHolder);
                tempPosBarrierY = tempPosBarrierY + 1;
                if (i == 3)
                {
                    tempPosBarrierX = 7.5f;
                    tempPosBarrierY = -2.5f;
                }
            }

            for (int i = 0; i < 4; i++)
            {
                Vector3 spawnLocationBarriers = new Vector3(tempPosBarrierX, tempPosBarrierY, gameObject.transform.position.z);
                Instantiate(barrierPrefab, spawnLocationBarriers, Quaternion.identity, barrierHolder);
                tempPosBarrierY = tempPosBarrierY + 1;
                if (i == 3)
                {
                    tempPosBarrierY = 5.5f;
                }
            }

            for (int i = 0; i < 4; i++)
            {
                Vector3 spawnLocationBarriers = new Vector3(tempPosBarrierX, tempPosBarrierY, gameObject.transform.position.z);
                Instantiate(barrierPrefab, spawnLocationBarriers, Quaternion.identity, barrierHolder);
                tempPosBarrierY = tempPosBarrierY + 1;
                if (i == 3)
                {
                    tempPosBarrierX = -3.5f;
                    tempPosBarrierY = 1.5f;
                }
            }

            tempPosBarrierX = -6.5f;
            tempPosBarrierY = 8.5f;

            {
                Vector3 spawnLocationBarriers = new Vector3(tempPosBarrierX, tempPosBarrierY, gameObject.transform.position.z);
                Instantiate(barrierPrefab, spawnLocationBarriers, Quaternion.identity, barrierHolder);
                
                tempPosBarrierX = 6.5f;
                tempPosBarrierY = 8.5f;
                
                spawnLocationBarriers = new Vector3(tempPosBarrierX, tempPosBarrierY, gameObject.transform.position.z);
                Instantiate(barrierPrefab, spawnLocationBarriers, Quaternion.identity, barrierHolder);
                
                tempPosBarrierX = -6.5f;
                tempPosBarrierY = -2.5f;
                
                spawnLocationBarriers = new Vector3(tempPosBarrierX, tempPosBarrierY, gameObject.transform.position.z);
                Instantiate(barrierPrefab, spawnLocationBarriers, Quaternion.identity, barrierHolder);
                
                tempPosBarrierX = 6.5f;
                tempPosBarrierY = -2.5f;

                spawnLocationBarriers = new Vector3(tempPosBarrierX, tempPosBarrierY, gameObject.transform.position.z);
                Instantiate(barrierPrefab, spawnLocationBarriers, Quaternion.identity, barrierHolder);
            }
        }
        else if (level == 3)
        {
            //Primeira linha horizontal
            float tempPosBarrierX = -7.5f;
            // Level 3: rows of 6 at y -2.5 and y 8.5, each split into x -7.5 to -2.5 and 2.5 to
            // 7.5 with a gap between, plus columns of 8 at x -2.5 (y -1.5 to 5.5) and x 2.5 (y 0.5
            // to 7.5).
            float tempPosBarrierY = -2.5f;

            for (int i = 0; i < 6; i++)
            {
                Vector3 spawnLocationBarriers = new Vector3(tempPosBarrierX, tempPosBarrierY, gameObject.transform.position.z);
                Instantiate(barrierPrefab, spawnLocationBarriers, Quaternion.identity, barrierHolder);
                tempPosBarrierX = tempPosBarrierX + 1;
                if (i == 5)
                {
                    tempPosBarrierX = 2.5f;
                }
            }

            for (int i = 0; i < 6; i++)
            {
                Vector3 spawnLocationBarriers = new Vector3(tempPosBarrierX, tempPosBarrierY, gameObject.transform.position.z);
                Instantiate(barrierPrefab, spawnLocationBarriers, Quaternion.identity, barrierHolder);
                tempPosBarrierX = tempPosBarrierX + 1;
                if (i == 5)
                {
                    tempPosBarrierX = -7.5f;
                    tempPosBarrierY = 8.5f;
                }
            }

            for (int i = 0; i < 6; i++)
            {
                Vector3 spawnLocationBarriers = new Vector3(tempPosBarrierX, tempPosBarrierY, gameObject.transform.position.z);
                Instantiate(barrierPrefab, spawnLocationBarriers, Quaternion.identity, barrierHolder);
                tempPosBarrierX = tempPosBarrierX + 1;
                if (i == 5)
                {
                    tempPosBarrierX = 2.5f;
                }
            }

            for (int i = 0; i < 6; i++)
            {
                Vector3 spawnLocationBarriers = new Vector3(tempPosBarrierX, tempPosBarrierY, gameObject.transform.position.z);
                Instantiate(barrierPrefab, spawnLocationBarriers, Quaternion.identity, barrierHolder);
                tempPosBarrierX = tempPosBarrierX + 1;
                if (i == 5)
                {
                    tempPosBarrierX = -2.5f;
                    tempPosBarrierY = -1.5f;
                }
            }

            for (int i = 0; i < 8; i++)
            {
                Vector3 spawnLocationBarriers = new Vector3(tempPosBarrierX, tempPosBarrierY, gameObject.transform.position.z);
                Instantiate(barrierPrefab, spawnLocationBarriers, Quaternion.identity, barrierHolder);
                tempPosBarrierY = tempPosBarrierY + 1;
                if (i == 7)
                {
                    tempPosBarrierX = 2.5f;
                    tempPosBarrierY = 0.5f;
                }
            }

            for (int i = 0; i < 8; i++)
            {
                Vector3 spawnLocationBarriers = new Vector3(tempPosBarrierX, tempPosBarrierY, gameObject.transform.position.z);
                Instantiate(barrierPrefab, spawnLocationBarriers, Quaternion.identity, barrierHolder);
                tempPosBarrierY = tempPosBarrierY + 1;
            }
        }

        
        // The barrier prefab must carry the "barriers" tag, or the spawn checks will not see the
        // cells placed above.
        barriers = GameObject.FindGameObjectsWithTag("barriers");
        
    }

    /// <summary>
    /// Assigns speedArray[dificulty] to the snake's maxTicTime by matching each index against
    /// dificulty; a negative dificulty matches nothing and leaves maxTicTime unchanged.
    /// </summary>
    void setSnakeSpeed()
    {
        for (int i = 0; i <= speedArray.Length; i++)
        {
            if(dificulty == i)
            {
                snakeScript.maxTicTime = speedArray[i];
            }
        }
    }




    /// <summary>
    /// Picks a food prefab and a cell, then instantiates it under foodHolder. Each overlap found
    /// rerolls the whole candidate and resets loop counters so the scan restarts from the first
    /// snake part or barrier.
    /// </summary>
    public void SpawnFood()
    {
        // Enemies are gathered once per call, so an enemy created during the scan is not checked.
        GameObject[] temporaryEnemies = GameObject.FindGameObjectsWithTag("enemy");

        GetRandomLocation();

 



        //Verificar que o food n vai spawnar no sitio da snake
        for (int i = 0; i < snakeScript.SnakeParts.Count; i++)
        {

            // The checks run for each pair of snake part i and barrier j, testing the candidate
            // against all enemies, part i and barrier j.
            for (int j = 0; j < barriers.Length; j++)
            {
                //Verificar que o food não vai spawnar no sitio dos inimigos
                if (temporaryEnemies != null)
                {
                    for (int y = 0; y < temporaryEnemies.Length; y++)
                    {
                        while (spawnLocation == temporaryEnemies[y].transform.position)
                        {
                            GetRandomLocation();
                            j = 0;
                            i = 0;
                        }
                    }
                }

                while (spawnLocation == snakeScript.SnakeParts[i].transform.position)
                {
                    GetRandomLocation();
                    i = 0;
                }
                while (spawnLocation == barriers[j].transform.position)
                {
                    GetRandomLocation();
                    j = 0;
                }

                // A Player-tagged object must exist, since its position is read below whenever no
                // power-up object is found.
                GameObject temporaSnakeObj = GameObject.FindGameObjectWithTag("Player");
                GameObject temporaPowerUpObj = GameObject.FindGameObjectWithTag("powerup");

                // The power-up check only runs while a power-up object exists; the Player's always.
                if (temporaPowerUpObj != null || spawnLocation == temporaSnakeObj.transform.position)
                {
                    // With no power-up object, this line is reached only when the candidate equals
                    // the Player position, so the || short-circuits before the missing object is
                    // read.
                    if (spawnLocation == temporaSnakeObj.transform.position || spawnLocation == temporaPowerUpObj.transform.position)
                    {
                        GetRandomLocation();
                        i = 0;
                        j = 0;
                    }
                    else if (spawnLocation == temporaSnakeObj.transform.position)
                    {
                        GetRandomLocation();
                    }

                }
                
            }
            

        }

        // randomFood was drawn together with the final cell, so the prefab choice is rerolled
        // along with every rejected location.
        Instantiate(food[randomFood], spawnLocation, Quaternion.identity, foodHolder);

    }

    /// <summary>
    /// Reloads the active scene by name, restarting the round; this method saves nothing.
    /// </summary>
    public void YouLostAhAh()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Kill points are pointMultiplier × pointsAmount × powerUpMult plus any flat X2 bonus.
    /// Example: dificulty 1, pointsAmount 5, no X2 gives 2 × 5 × 1 = 10.
    /// </summary>
    public void KilledEnemy()
    {

        if (dificulty == 0)
        {
            pointMultiplier = 1;
        }
        else if (dificulty == 1)
        {
            pointMultiplier = 2;
        }
        else if (dificulty == 2)
        {
            pointMultiplier = 4;
        }
        else if (dificulty == 3)
        {
            pointMultiplier = 8;
        }
        else if (dificulty == 4)
        {
            pointMultiplier = 12;
        }

        if (hasPowerUpX2)
        {
            // Example: items 2 and 3 unlocked but not 4 selects the second branch, factor 4 and a
            // flat 10, so at dificulty 0 with pointsAmount 5 a kill is worth 10 + 1 × 5 × 4 = 30.
            if(infoImportantFromScenesScript.unlockShopItems[2] && !infoImportantFromScenesScript.unlockShopItems[3])
            {
                powerUpMult = 3;
                score += 5;
            }
            else if (infoImportantFromScenesScript.unlockShopItems[3] && !infoImportantFromScenesScript.unlockShopItems[4])
            {
                powerUpMult = 4;
                score += 10;
            }
            else if(infoImportantFromScenesScript.unlockShopItems[4])
            {
                powerUpMult = 5;
                score += 20;
            }
            else
            {
                powerUpMult = 2;
            }
        }
        else
        {
            powerUpMult = 1;
        }
        

        score += pointMultiplier * pointsAmount * powerUpMult;
        uiManagerScript.UpdateScoreText(score);

    }

    /// <summary>
    /// Shows only the pause panel; tempNotPlaying freezes the level clock and power-up timer in
    /// Update.
    /// </summary>
    public void PauseMenuButton()
    {
        uiManagerScript.PlayButtonSound();
        uiInGameObj.SetActive(false);
        newHighscoreObj.SetActive(false);
        loseGameObj.SetActive(false);
        winGameObj.SetActive(false);
        pauseMenuObj.SetActive(true);
        confirmExitObj.SetActive(false);

        tempNotPlaying = true;
    }

    /// <summary>
    /// Reverses PauseMenuButton, restoring the in-game panel and clearing tempNotPlaying so timers
    /// resume.
    /// </summary>
    public void BackToGameButton()
    {
        uiManagerScript.PlayButtonSound();
        uiInGameObj.SetActive(true);
        newHighscoreObj.SetActive(false);
        loseGameObj.SetActive(false);
        winGameObj.SetActive(false);
        pauseMenuObj.SetActive(false);
        confirmExitObj.SetActive(false);

        tempNotPlaying = false;
    }

    /// <summary>
    /// Swaps the pause panel for the exit confirmation; tempNotPlaying is untouched, so the game
    /// stays paused.
    /// </summary>
    public void ExitButtonMenu()
    {
        uiManagerScript.PlayButtonSound();
        uiInGameObj.SetActive(false);
        newHighscoreObj.SetActive(false);
        loseGameObj.SetActive(false);
        winGameObj.SetActive(false);
        pauseMenuObj.SetActive(false);
        confirmExitObj.SetActive(true);
    }

    /// <summary>
    /// Declining exit returns to the pause panel, still paused.
    /// </summary>
    public void NoExitButtonMenu()
    {
        uiManagerScript.PlayButtonSound();
        uiInGameObj.SetActive(false);
        newHighscoreObj.SetActive(false);
        loseGameObj.SetActive(false);
        winGameObj.SetActive(false);
        pauseMenuObj.SetActive(true);
        confirmExitObj.SetActive(false);
    }

    public void testScores()
    {
        uiManagerScript.PlayButtonSound();
        SceneManager.LoadScene("StartingScene");
        // This assignment still lands before StartingScene runs, because LoadScene completes on
        // the following frame.
        infoImportantFromScenesScript.levelScore = 1;
    }



    /// <summary>
    /// Winning time bonus adds score × 400 / value², truncated. Example: score 100 after 20 s adds
    /// 100, giving 200; after 40 s it adds 25, giving 125. Losses leave score unchanged.
    /// </summary>
    void CalculateScore(float value)
    {
        if (hasWon)
        {
            score = score + (int)(Mathf.Pow(value, -2) * 400 * score);
        }
        
    }

    /// <summary>
    /// Winning level 1 unlocks shop item 0 and level 2 unlocks item 1; level 3 unlocks nothing
    /// here.
    /// </summary>
    void CheckForUnlockLevels()
    {
        if (level == 1)
        {
            if(!infoImportantFromScenesScript.unlockShopItems[0])
            {
                infoImportantFromScenesScript.unlockShopItems[0] = true;
            }
        }
        else if (level == 2)
        {
            if (!infoImportantFromScenesScript.unlockShopItems[1])
            {
                infoImportantFromScenesScript.unlockShopItems[1] = true;
            }
        }
    }

    /// <summary>
    /// Placement reward: positionName 0 gives 25 coins, falling by 5 to 5 coins at 4; other values
    /// give none. The UI shows positionName + 1, so 0 is first place.
    /// </summary>
    void GiveCoinsHighScore()
    {
        if(infoImportantFromScenesScript.positionName == 4)
        {
            infoImportantFromScenesScript.coinsAmount += 5;
        }
        else if (infoImportantFromScenesScript.positionName == 3)
        {
            infoImportantFromScenesScript.coinsAmount += 10;
        }
        else if (infoImportantFromScenesScript.positionName == 2)
        {
            infoImportantFromScenesScript.coinsAmount += 15;
        }
        else if (infoImportantFromScenesScript.positionName == 1)
        {
            infoImportantFromScenesScript.coinsAmount += 20;
        }
        else if (infoImportantFromScenesScript.positionName == 0)
        {
            infoImportantFromScenesScript.coinsAmount += 25;
        }
    }

    /// <summary>
    /// Ends the round: applies the time bonus, has the shared object compare the score for this
    /// level, then opens the new-highscore panel or shows the win or lose panel and saves.
    /// </summary>
    public void CheckForHighScore()
    {
        CalculateScore(levelTime);
        // Must follow CalculateScore so the compared score includes the time bonus.
        infoImportantFromScenesScript.CompareScores(level, score);

        if (infoImportantFromScenesScript.newHighScore)
        {
            // A win with a new highscore pays 5, 10 or 20 coins for levels 1, 2 or 3, on top of
            // the placement reward from GiveCoinsHighScore.
            if (hasWon)
            {
                CheckForUnlockLevels();
                if (level == 1)
                {
                    infoImportantFromScenesScript.coinsAmount += 5;
                }
                else if (level == 2)
                {
                    infoImportantFromScenesScript.coinsAmount += 10;
                }
                else if (level == 3)
                {
                    infoImportantFromScenesScript.coinsAmount += 20;
                }
                
            }

            uiManagerScript.PlayNewHighscore();
            uiManagerScript.UpdateScoreNewHighScore(score);
            GiveCoinsHighScore();
            uiManagerScript.UpdateNewScorePos(infoImportantFromScenesScript.positionName + 1);

            // Starts the blocker cycle and marks it done; clearing gameHasEnded below keeps Update
            // from starting it again.
            setBlocker = true;
            blockerEndGame.SetActive(false);
            Invoke("DisableBlocker", 0.7f);

            newHighscoreObj.SetActive(true);
            uiInGameObj.SetActive(false);
            gameHasEnded = false;

        }
        else
        {
            uiInGameObj.SetActive(false);
            uiManagerScript.UpdateScoreFinalText(score);
            if (hasWon)
            {
                uiManagerScript.PlayWinningSound();
                loseGameObj.SetActive(false);
                winGameObj.SetActive(true);

                CheckForUnlockLevels();

                // A win without a new highscore pays a flat 5 coins at any level.
                infoImportantFromScenesScript.coinsAmount += 5;
            }
            else
            {
                uiManagerScript.PlayLosingSound();
                loseGameObj.SetActive(true);
                winGameObj.SetActive(false);

            }

            // Saves only on this branch; the highscore branch saves in SaveName once the name is
            // entered.
            infoImportantFromScenesScript.save();
        }    
    }

    /// <summary>
    /// Replaces food and may schedule a power-up attempt, adding no score and not counting toward
    /// the food target.
    /// </summary>
    public void GiveCoin()
    {
        SpawnFood();
        if (!powerUpSpawned && !hasPowerUpSwitch && !hasPowerUpX2)
        {
            Invoke("SpawnPowerUp", 0.5f);
        }
    }


    /// <summary>
    /// Awards food points, counts the food, then ends the round or spawns the next food. Example:
    /// dificulty 2, pointsAmount 5, X2 with items 2 and 3 but not 4: +10 in the X2 branch, +10
    /// flat, then 4 × 5 × 4 = 80, so 100 in all.
    /// </summary>
    public void GiveScore()
    {
        if (hasPowerUpX2)
        {
            if (infoImportantFromScenesScript.unlockShopItems[2] && !infoImportantFromScenesScript.unlockShopItems[3])
            {
                powerUpMult = 3;
                score += 5;
            }
            else if (infoImportantFromScenesScript.unlockShopItems[3] && !infoImportantFromScenesScript.unlockShopItems[4])
            {
                powerUpMult = 4;
                score += 10;
            }
            else if (infoImportantFromScenesScript.unlockShopItems[4])
            {
                powerUpMult = 5;
                score += 20;
            }
            else
            {
                powerUpMult = 2;
            }
        }
        else
        {
            powerUpMult = 1;
        }

        // This flat shop bonus applies to every food, with or without X2.
        if (infoImportantFromScenesScript.unlockShopItems[2] && !infoImportantFromScenesScript.unlockShopItems[3])
        {
            score += 5;
        }
        else if (infoImportantFromScenesScript.unlockShopItems[3] && !infoImportantFromScenesScript.unlockShopItems[4])
        {
            score += 10;
        }
        else if (infoImportantFromScenesScript.unlockShopItems[4])
        {
            score += 20;
        }

        if (dificulty == 0)
        {
            pointMultiplier = 1;
        }
        else if (dificulty == 1)
        {
            pointMultiplier = 2;
        }
        else if (dificulty == 2)
        {
            pointMultiplier = 4;
        }
        else if (dificulty == 3)
        {
            pointMultiplier = 8;
        }
        else if (dificulty == 4)
        {
            pointMultiplier = 12;
        }

        score += pointMultiplier * pointsAmount * powerUpMult;


        foodCounter++;

        // Example: with currentAmount 10, the tenth food ends the round here instead of updating
        // the counter text and spawning more food.
        if (foodCounter >= currentAmount)
        {
            gameHasEnded = true;
            hasWon = true;
            // Freezes Update's timers before CheckForHighScore shows the end panels.
            tempNotPlaying = true;

            CheckForHighScore();

        }
        else
        {
            uiManagerScript.UpdateFoodText(foodCounter, currentAmount);
            SpawnFood();
            // Schedules a power-up attempt only when none is on the board and none is active.
            if (!powerUpSpawned && !hasPowerUpSwitch && !hasPowerUpX2)
            {
                Invoke("SpawnPowerUp", 0.5f);
            }
        }
    }

    /// <summary>
    /// Places a power-up on one call in three, since Range(0, 3) yields 0, 1 or 2. It runs the same
    /// reroll scan as SpawnFood and also checks the food-tagged object; a failed roll leaves
    /// powerUpSpawned false, so the next food tries again.
    /// </summary>
    public void SpawnPowerUp()
    {
        int randomPosibility = UnityEngine.Random.Range(0, 3);

        if (randomPosibility == 0)
        {
            GameObject[] temporaryEnemies = GameObject.FindGameObjectsWithTag("enemy");

            GetRandomLocationPowerUp();

            for (int i = 0; i < snakeScript.SnakeParts.Count; i++)
            {

                for (int j = 0; j < barriers.Length; j++)
                {
                    //Verificar que o power up não vai spawnar no sitio dos inimigos
                    if (temporaryEnemies != null)
                    {
                        for (int y = 0; y < temporaryEnemies.Length; y++)
                        {
                            while (spawnLocationPU == temporaryEnemies[y].transform.position)
                            {
                                GetRandomLocationPowerUp();
                                j = 0;
                                i = 0;
                            }
                        }
                    }

                    while (spawnLocationPU == snakeScript.SnakeParts[i].transform.position)
                    {
                        GetRandomLocationPowerUp();
                        i = 0;
                    }
                    while (spawnLocationPU == barriers[j].transform.position)
                    {
                        GetRandomLocationPowerUp();
                        j = 0;
                    }


                    GameObject temporaSnakeObj = GameObject.FindGameObjectWithTag("Player");
                    GameObject temporaryFoodObj = GameObject.FindGameObjectWithTag("food");

                    if (spawnLocationPU == temporaSnakeObj.transform.position || spawnLocationPU == temporaryFoodObj.transform.position)
                    {
                        GetRandomLocationPowerUp();
                    }
                }
            }


            // Instantiated without a parent, unlike food, which goes under foodHolder.
            Instantiate(PowerUps[randomPU], spawnLocationPU, Quaternion.identity);

            powerUpSpawned = true;

        }

    }

    void GetRandomLocationPowerUp()
    {

        randomPU = 0;
        // Same grid as GetRandomLocation: cell centres from x -7.5 to 6.5 and y -2.5 to 7.5.
        randomLocationXPU = UnityEngine.Random.Range(-8, 7);
        randomLocationYPU = UnityEngine.Random.Range(-3, 8);

        spawnLocationPU = new Vector3(randomLocationXPU + 0.5f, randomLocationYPU + 0.5f);
    }

    /// <summary>
    /// Advances the stored level, wrapping from 3 back to 1, then loads the Level1 scene; the
    /// layout comes from levelScore read in Awake.
    /// </summary>
    public void NextLevelButton()
    {
        uiManagerScript.PlayButtonSound();
        if (level + 1 <= 3)
        {
            infoImportantFromScenesScript.levelScore += 1;
        }
        else
        {
            infoImportantFromScenesScript.levelScore = 1;
        }
        SceneManager.LoadScene("Level1");
    }

    /// <summary>
    /// Finishes the highscore path from CheckForHighScore: records the typed name for this level,
    /// clears newHighScore, shows the win or lose panel and saves.
    /// </summary>
    public void SaveName()
    {
        uiManagerScript.PlayButtonSound();

        infoImportantFromScenesScript.UpdateNames(uiManagerScript.nameFinal.text, level);
        infoImportantFromScenesScript.newHighScore = false;
        newHighscoreObj.SetActive(false);
        uiManagerScript.UpdateScoreFinalText(score);
        if (hasWon)
        {
            uiManagerScript.PlayWinningSound();
            uiInGameObj.SetActive(false);
            newHighscoreObj.SetActive(false);
            loseGameObj.SetActive(false);
            winGameObj.SetActive(true);
        }
        else
        {
            uiManagerScript.PlayLosingSound();
            uiInGameObj.SetActive(false);
            newHighscoreObj.SetActive(false);
            loseGameObj.SetActive(true);
            winGameObj.SetActive(false);

        }

        infoImportantFromScenesScript.save();
    }

    
}
