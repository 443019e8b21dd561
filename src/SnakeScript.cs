/*
 * Drives a grid snake whose head moves one unit every maxTicTime frames while body segments in a
 * list follow it, and turns come from the keyboard or on-screen buttons through a two-slot turn
 * queue. Update reads input first, then UpdateSnake advances the body and head on each step and
 * writes tempPos into the head every frame. That per-frame write is also how the edge wrap in
 * OnTriggerEnter2D takes effect. Trigger contacts end the game, grow the body on food, apply
 * power-ups and spawn enemies at the head through the GameManager. Head and segment sprites come
 * from the skin index in the cross-scene info object, and segments are repainted whenever the body
 * grows.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SnakeScript : MonoBehaviour
{
    /// <summary>
    /// First queued turn for the next step, using the same codes as pressedKey; 5 means the slot is
    /// empty.
    /// </summary>
    public int NextpressedKey = 5;
    /// <summary>
    /// Second queued turn, moved into NextpressedKey after a step; 5 means empty.
    /// </summary>
    public int NextpressedKey2 = 5;
    /// <summary>
    /// Segments ordered from the one right behind the head to the tail; index 0 follows the head
    /// and the last entry gets a tail sprite.
    /// </summary>
    public List<GameObject> SnakeParts = new List<GameObject>();
    [SerializeField]
    private Sprite SnakeHeadSprite;
    [SerializeField]
    private Sprite SnakePart1Sprite;
    [SerializeField]
    private Sprite SnakePart2Sprite;
    [SerializeField]
    private Sprite SnakePart1TailSprite;
    [SerializeField]
    private Sprite SnakePart2STailprite;

    [SerializeField]
    private Sprite PandaHeadSprite;
    [SerializeField]
    private Sprite PandaPart1Sprite;
    [SerializeField]
    private Sprite PandaPart2Sprite;
    [SerializeField]
    private Sprite PandaPart1TailSprite;
    [SerializeField]
    private Sprite PandaPart2STailprite;

    [SerializeField]
    private Sprite CatHeadSprite;
    [SerializeField]
    private Sprite CatPart1Sprite;
    [SerializeField]
    private Sprite CatPart2Sprite;
    [SerializeField]
    private Sprite CatPart1TailSprite;
    [SerializeField]
    private Sprite CatPart2STailprite;

    [SerializeField]
    private Sprite UnicornHeadSprite;
    [SerializeField]
    private Sprite UnicornPart1Sprite;
    [SerializeField]
    private Sprite UnicornPart2Sprite;
    [SerializeField]
    private Sprite UnicornPart1TailSprite;
    [SerializeField]
    private Sprite UnicornPart2Tailprite;


    [SerializeField]
    private GameObject orelhas;
    [SerializeField]
    private GameObject orelhasGato;
    [SerializeField]
    private GameObject uniHorn;

    /// <summary>
    /// Stays true until the head first leaves posInitial; while true, Update keeps the head's
    /// collider off.
    /// </summary>
    public bool gameBegan = true;

    /// <summary>
    /// Frames counted since the last step; reset to 0 on each step and on an edge wrap.
    /// </summary>
    private int ticTime = 0;
    /// <summary>
    /// Number of Update frames between steps, so a larger value means a slower snake; the shot
    /// script derives its own speed from it.
    /// </summary>
    public int maxTicTime;
    /// <summary>
    /// Target head position; UpdateSnake copies it into the transform every frame, so any change
    /// here shows up on the next frame.
    /// </summary>
    public Vector3 tempPos = new Vector3();
    public Vector3 tempPos2 = new Vector3();
    public Vector3 posInitial = new Vector3();

    [SerializeField]
    private GameManager gameManagerScript = null;

    [SerializeField]
    private UIManagerScript uiManagerScript = null;

    private InfoImportantFromScenesScript infoImportantFromScenesScript;

    /// <summary>
    /// Current direction: 0 up, 1 down, 2 left, 3 right; UpdateSnake maps these to a one-unit step
    /// and a Z rotation of 270, 90, 0 and 180.
    /// </summary>
    public int pressedKey = 0;

    private Transform myTransform = null;

    [SerializeField]
    private GameObject snakePartPrefab = null;
    [SerializeField]
    private float cooldown = 2.0f;

    /// <summary>
    /// Seconds since the last shot; Update adds frame time until it passes cooldown.
    /// </summary>
    private float shooterTimer = 0;
    [SerializeField]
    private GameObject shootPrefab = null;
    [SerializeField]
    private GameObject[] teleportWalls;

    /// <summary>
    /// Set once a turn has been applied directly in the current step, so further presses before the
    /// next step go into the queue instead.
    /// </summary>
    private bool alreadyPressed = false;

    private bool canShoot = true;

    [SerializeField]
    private Button upButton = null;
    [SerializeField]
    private Button downButton = null;
    [SerializeField]
    private Button leftButton = null;
    [SerializeField]
    private Button rightButton = null;
    [SerializeField]
    private Button shotButton = null;

    /// <summary>
    /// Set to the head's position right before each SpawnEnemy call.
    /// </summary>
    private Vector3 posToSpawnEnemies;
    /// <summary>
    /// The lookup happens here rather than in Start because Start already reads colorSelected from
    /// this object.
    /// </summary>
    private void Awake()
    {
        infoImportantFromScenesScript = GameObject.FindGameObjectWithTag("infoimportant").GetComponent<InfoImportantFromScenesScript>();
    }
    void Start()
    {
        myTransform = gameObject.transform;

        tempPos = myTransform.position;
        posInitial = myTransform.position;
        // Starting at cooldown means the first frame's time pushes the timer past cooldown, so a
        // shot is available at once.
        shooterTimer = cooldown;

        uiManagerScript.UpdateScoreText(gameManagerScript.score);

        // Skin index 0 to 3 picks the head sprite; any other value leaves the sprite set in the
        // scene.
        if (infoImportantFromScenesScript.colorSelected == 0) gameObject.GetComponent<SpriteRenderer>().sprite = SnakeHeadSprite;
        else if (infoImportantFromScenesScript.colorSelected == 1) gameObject.GetComponent<SpriteRenderer>().sprite = PandaHeadSprite;
        else if (infoImportantFromScenesScript.colorSelected == 2) gameObject.GetComponent<SpriteRenderer>().sprite = CatHeadSprite;
        else if (infoImportantFromScenesScript.colorSelected == 3) gameObject.GetComponent<SpriteRenderer>().sprite = UnicornHeadSprite;

        // Two starting segments; with an empty list, both spawn on the head's own position.
        for (int i = 0; i < 2; i++)
        {
            ListSnake();
        }
    }
    /// <summary>
    /// Adds one segment on top of the current tail (or on the head if there is none) and copies its
    /// rotation. UpdateSnake moves each segment to its predecessor's old spot, so the new last
    /// segment receives the old tail's position, which is where it already sits. It therefore stays
    /// put while the rest advance, and the body grows by one cell after one step.
    /// </summary>
    void ListSnake()
    {
        Vector3 spawnPos;

        if (SnakeParts.Count > 0)
        {
            spawnPos = SnakeParts[SnakeParts.Count - 1].transform.position;
        }
        else
        {
            spawnPos = gameObject.transform.position;
        }


        Quaternion spawnRot;

        if (SnakeParts.Count == 0)
        {
            spawnRot = gameObject.transform.rotation;
        }
        else
        {
            spawnRot = SnakeParts[SnakeParts.Count - 1].transform.rotation;
        }

        GameObject temp = Instantiate(snakePartPrefab, spawnPos, spawnRot);

        if (SnakeParts.Contains(temp) == false)
        {
            SnakeParts.Add(temp);
        }


        temp.GetComponent<BoxCollider2D>().enabled = true;

        // Repaints every segment so the tail sprite moves from the old last segment to the new
        // one.
        SetSnakePartColor();

        if (SnakeParts.Count == 0)
        {
            temp.transform.rotation = gameObject.transform.rotation;
        }
        else
        {
            temp.transform.rotation = SnakeParts[SnakeParts.Count - 1].transform.rotation;
        }
    }
    /// <summary>
    /// Each direction key is checked separately, so two keys pressed on the same frame go through
    /// two Turn calls. While hasPowerUpSwitch is set, every direction is swapped with its opposite,
    /// as the on-screen buttons also do.
    /// </summary>
    void Inputs()
    {
        if (Input.GetKeyDown("w") || Input.GetKeyDown(KeyCode.UpArrow))
        {

            if (gameManagerScript.hasPowerUpSwitch == true)
            {
                TurnDown();
            }
            else
            {
                TurnUp();
            }
        }
        if (Input.GetKeyDown("s") || Input.GetKeyDown(KeyCode.DownArrow))
        {
            if (gameManagerScript.hasPowerUpSwitch == true)
            {
                TurnUp();
            }
            else
            {
                TurnDown();
            }
        }
        if (Input.GetKeyDown("a") || Input.GetKeyDown(KeyCode.LeftArrow))
        {
            if (gameManagerScript.hasPowerUpSwitch == true)
            {
                TurnRight();
            }
            else
            {
                TurnLeft();
            }
        }
        if (Input.GetKeyDown("d") || Input.GetKeyDown(KeyCode.RightArrow))
        {
            if (gameManagerScript.hasPowerUpSwitch == true)
            {
                TurnLeft();
            }
            else
            {
                TurnRight();
            }
        }
    }
    void CheckIfCanTurnAgain()
    {

    }
    /// <summary>
    /// A turn is refused only when it reverses pressedKey. The first accepted turn in a step
    /// replaces pressedKey at once; later ones fill NextpressedKey, then overwrite NextpressedKey2.
    /// Example: moving right (3), pressing up then left before a step sets pressedKey to 0 and
    /// NextpressedKey to 2, so the head goes up one cell and then left.
    /// </summary>
    public void TurnUp()
    {
        if (pressedKey != 1)
        {
            if (alreadyPressed == false)
            {
                pressedKey = 0;
                alreadyPressed = true;
            }
            else if (alreadyPressed == true)
            {
                if (NextpressedKey == 5)
                {
                    NextpressedKey = 0;
                }
                else
                {
                    NextpressedKey2 = 0;
                }



            }
        }
        ComparePressedKeys();
    }
    /// <summary>
    /// Same pattern as TurnUp with code 1, refused while pressedKey is 0.
    /// </summary>
    public void TurnDown()
    {
        if (pressedKey != 0)
        {
            if (alreadyPressed == false)
            {
                pressedKey = 1;
                alreadyPressed = true;
            }
            else if (alreadyPressed == true)
            {
                if (NextpressedKey == 5)
                {
                    NextpressedKey = 1;
                }
                else
                {
                    NextpressedKey2 = 1;
                }
            }
        }
        ComparePressedKeys();
    }
    /// <summary>
    /// Same pattern with code 2, refused while pressedKey is 3.
    /// </summary>
    public void TurnLeft()
    {
        if (pressedKey != 3)
        {
            if (alreadyPressed == false)
            {
                pressedKey = 2;
                alreadyPressed = true;
            }
            else if (alreadyPressed == true)
            {
                if (NextpressedKey == 5)
                {
                    NextpressedKey = 2;
                }
                else
                {
                    NextpressedKey2 = 2;
                }
            }
        }
        ComparePressedKeys();
    }
    /// <summary>
    /// Same pattern with code 3, refused while pressedKey is 2.
    /// </summary>
    public void TurnRight()
    {
        if (pressedKey != 2)
        {
            if (alreadyPressed == false)
            {
                pressedKey = 3;
                alreadyPressed = true;
            }
            else if (alreadyPressed == true)
            {
                if (NextpressedKey == 5)
                {
                    NextpressedKey = 3;
                }
                else
                {
                    NextpressedKey2 = 3;
                }
            }
        }
        ComparePressedKeys();
    }
    /// <summary>
    /// Clears the second queued turn when it reverses the first, because applying both would turn
    /// the head straight back on consecutive steps. For example, NextpressedKey 0 with
    /// NextpressedKey2 1 leaves NextpressedKey2 at 5.
    /// </summary>
    void ComparePressedKeys()
    {
        if (NextpressedKey == 0 && NextpressedKey2 == 1)
        {
            NextpressedKey2 = 5;
        }
        if (NextpressedKey == 1 && NextpressedKey2 == 0)
        {
            NextpressedKey2 = 5;
        }
        if (NextpressedKey == 2 && NextpressedKey2 == 3)
        {
            NextpressedKey2 = 5;
        }
        if (NextpressedKey == 3 && NextpressedKey2 == 2)
        {
            NextpressedKey2 = 5;
        }
    }
    /// <summary>
    /// While the game runs, counts frames and on every maxTicTime-th frame performs one step.
    /// Segments shift toward the head's old position, then the head advances one unit and rotates
    /// to match pressedKey. The turn queue then moves up by one: pressedKey takes NextpressedKey
    /// and, if both slots were filled, NextpressedKey2 moves up as well. While tempNotPlaying is
    /// set, nothing moves and the snake's AudioSource is muted.
    /// </summary>
    void UpdateSnake()
    {
        if (gameManagerScript.tempNotPlaying == false)
        {
            this.gameObject.GetComponent<AudioSource>().volume = 1;

            ticTime++;
            if (ticTime >= maxTicTime)
            {
                // Walking from the tail toward the head lets each segment copy its predecessor's
                // position before that predecessor is moved.
                for (int i = SnakeParts.Count - 1; i > 0; i--)
                {
                    if (i > 0)
                    {
                        SnakeParts[i].transform.position = SnakeParts[i - 1].transform.position;
                    }
                }
                // The first segment takes the head's position before the head moves, so it lands
                // where the head just was.
                SnakeParts[0].transform.position = transform.position;

                if (pressedKey == 0)
                {
                    tempPos = new Vector3(tempPos.x, tempPos.y + 1);
                    transform.rotation = Quaternion.Euler(transform.rotation.x, transform.rotation.y, 270);
                }
                else if (pressedKey == 1)
                {
                    tempPos = new Vector3(tempPos.x, tempPos.y - 1);
                    transform.rotation = Quaternion.Euler(transform.rotation.x, transform.rotation.y, 90);
                }
                else if (pressedKey == 2)
                {
                    tempPos = new Vector3(tempPos.x - 1, tempPos.y);
                    transform.rotation = Quaternion.Euler(transform.rotation.x, transform.rotation.y, 0);
                }
                else if (pressedKey == 3)
                {
                    tempPos = new Vector3(tempPos.x + 1, tempPos.y);
                    transform.rotation = Quaternion.Euler(transform.rotation.x, transform.rotation.y, 180);
                }

                ticTime = 0;
                // Clearing alreadyPressed lets the next press change pressedKey directly again.
                alreadyPressed = false;

                // A filled second slot implies a filled first one, because the Turn methods fill
                // NextpressedKey first and the shift here never leaves only the second slot set.
                if (NextpressedKey2 != 5)
                {
                    pressedKey = NextpressedKey;
                    NextpressedKey = NextpressedKey2;
                    NextpressedKey2 = 5;
                }
                else if (NextpressedKey != 5)
                {
                    pressedKey = NextpressedKey;
                    NextpressedKey = 5;
                }

            }
            // This runs every frame, not only on steps, so a tempPos set by an edge wrap is
            // applied without waiting for the next step.
            transform.position = tempPos;

            SetRotationParts();
        }
        else
        {
            this.gameObject.GetComponent<AudioSource>().volume = 0;
        }
    }
    /// <summary>
    /// Input is read before UpdateSnake, so a press on a stepping frame still affects that step.
    /// </summary>
    void Update()
    {

        Inputs();
        UpdateSnake();

        // Stops adding once the timer is just past cooldown, so it does not grow without bound
        // while no shot is fired.
        if (shooterTimer <= cooldown + 0.05f)
        {
            shooterTimer += Time.deltaTime;
        }

        if (shooterTimer > cooldown)
        {
            canShoot = true;
        }

        // Shoot does not reset the timer itself, so both callers set shooterTimer to 0 after it.
        if (Input.GetKeyDown(KeyCode.LeftControl) && canShoot == true)
        {
            Shoot();
            shooterTimer = 0;
        }
        // The first segments spawn on the head's start position, and the head's collider stays off
        // until the head has left posInitial. After that, gameBegan stays false and this check no
        // longer runs.
        if(gameBegan==true)
        {
            if(myTransform.position!=posInitial)
            {
                gameObject.GetComponent<BoxCollider2D>().enabled = true;
                gameBegan = false;
            }
            else
            {
                gameObject.GetComponent<BoxCollider2D>().enabled = false;
            }
        }
    }
    /// <summary>
    /// Spawns a shot at the head; the shot reads pressedKey when it starts in order to pick its
    /// direction. canShoot stays false until Update sees shooterTimer pass cooldown again.
    /// </summary>
    public void Shoot()
    {
        uiManagerScript.PlayShootSound();
        GameObject temp = Instantiate(shootPrefab, gameObject.transform.position, Quaternion.identity);
        temp.GetComponent<BoxCollider2D>().enabled = true;
        canShoot = false;
    }
    public void ShootButton()
    {
        if (canShoot == true)
        {
            Shoot();
            shooterTimer = 0;
        }
    }
    /// <summary>
    /// Adds five segments at once; they all stack on the tail and separate one per step as each new
    /// last segment holds still.
    /// </summary>
    public void GetBiggerButton()
    {
        ListSnake();
        ListSnake();
        ListSnake();
        ListSnake();
        ListSnake();
    }

    /// <summary>
    /// The button handlers mirror Inputs, including the swap while hasPowerUpSwitch is set.
    /// </summary>
    public void UpButton()
    {
        if (gameManagerScript.hasPowerUpSwitch == true)
        {
            TurnDown();
        }
        else
        {
            TurnUp();
        }
    }
    public void DownButton()
    {
        if (gameManagerScript.hasPowerUpSwitch == true)
        {
            TurnUp();
        }
        else
        {
            TurnDown();
        }
    }
    public void LeftButton()
    {
        if (gameManagerScript.hasPowerUpSwitch == true)
        {
            TurnRight();
        }
        else
        {
            TurnLeft();
        }
    }
    public void RightButton()
    {
        if (gameManagerScript.hasPowerUpSwitch == true)
        {
            TurnLeft();
        }
        else
        {
            TurnRight();
        }
    }

    /// <summary>
    /// Uses posToSpawnEnemies, so callers must set it first.
    /// </summary>
    void SpawnEnemy()
    {

        Instantiate(gameManagerScript.enemyPrefab, posToSpawnEnemies, Quaternion.identity);
    }

    /// <summary>
    /// The tag checks are chained without else, so each contact is tested against every branch.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        Debug.Log(other.tag);
        // Touching a segment, barrier or enemy ends the game. Turning off the head's collider
        // stops further triggers from it, and tempNotPlaying freezes UpdateSnake.
        if (other.tag == "snakeParts" || other.tag == "barriers" || other.tag == "enemy")
        {
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
            gameManagerScript.gameHasEnded = true;
            gameManagerScript.hasWon = false;
            gameManagerScript.CheckForHighScore();
            gameManagerScript.tempNotPlaying = true;
        }

        // Wraps the head to the opposite side by matching its exact position: y 9.5 goes to -2.5,
        // y -3.5 to 8.5, x 8.5 to -7.5 and x -8.5 to 7.5. Only tempPos changes here, and
        // UpdateSnake applies it on the next frame. Resetting ticTime gives the head a full step
        // interval at its new spot. A position matching none of the four values leaves the head
        // unchanged.
        if (other.tag == "endOfScreen")
        {
            if (myTransform.position.y == 9.5f)
            {
                tempPos = new Vector3(myTransform.position.x, myTransform.position.y - 12, myTransform.position.z);
                ticTime = 0;
            }
            else if (myTransform.position.y == -3.5f)
            {
                tempPos = new Vector3(myTransform.position.x, myTransform.position.y + 12, myTransform.position.z);
                ticTime = 0;
            }
            else if (myTransform.position.x == 8.5f)
            {
                tempPos = new Vector3(myTransform.position.x - 16, myTransform.position.y, myTransform.position.z);
                ticTime = 0;
            }
            else if (myTransform.position.x == -8.5f)
            {
                tempPos = new Vector3(myTransform.position.x + 16, myTransform.position.y, myTransform.position.z);
                ticTime = 0;
            }
        }

        if (other.tag == "food")
        {
            // Every food contact, coin or not, adds one segment.
            ListSnake();

            uiManagerScript.PlayFoodSound();

            // Unity appends "(Clone)" to instantiated objects, so this matches spawned copies of
            // an object named Coin.
            if (other.gameObject.name == "Coin(Clone)")
            {
                Destroy(other.gameObject);
                gameManagerScript.GiveCoin();
                // Each coin adds 2 to the coin total, which is then shown through UpdateCoinsText.
                infoImportantFromScenesScript.coinsAmount += 2;

                uiManagerScript.UpdateCoinsText(infoImportantFromScenesScript.coinsAmount);

                // An enemy spawns at the head's position after every coin.
                posToSpawnEnemies = gameObject.transform.position;

                SpawnEnemy();
            }
            else
            {
                gameManagerScript.GiveScore();
                uiManagerScript.UpdateScoreText(gameManagerScript.score);

                Destroy(other.gameObject);
                // Ordinary food spawns an enemy only while the GameManager's foodCounter is below
                // currentAmount.
                if (gameManagerScript.foodCounter < gameManagerScript.currentAmount)
                {
                    posToSpawnEnemies = gameObject.transform.position;
                    SpawnEnemy();
                }
            }
            // Repaints after the growth above so the tail sprite moves to the new last segment.
            SetSnakePartColor();
        }
        if (other.tag == "powerup")
        {
            Destroy(other.gameObject);
            // Without shop item 6, Random.Range(0, 2) returns 0 or 1, giving an even chance of
            // swapped controls or the X2 power-up. With the item, X2 is always granted and any
            // control swap is cleared.
            if (infoImportantFromScenesScript.unlockShopItems[6] == false)
            {
                int chooseTypeOfPowerUp = Random.Range(0, 2);
                if (chooseTypeOfPowerUp == 0)
                {
                    gameManagerScript.hasPowerUpSwitch = true;
                    uiManagerScript.PlayPowerDown();
                }
                else
                {
                    gameManagerScript.hasPowerUpX2 = true;
                    uiManagerScript.PlayPowerUp();
                }
                gameManagerScript.powerUpSpawned = false;
            }
            else
            {
                uiManagerScript.PlayPowerUp();
                gameManagerScript.hasPowerUpX2 = true;
                gameManagerScript.hasPowerUpSwitch = false;
                gameManagerScript.powerUpSpawned = false;
            }

            // Every power-up pickup also spawns an enemy at the head.
            posToSpawnEnemies = gameObject.transform.position;

            SpawnEnemy();
        }
    }
    /// <summary>
    /// Turns each segment to face the one ahead of it (the head for index 0), using the head's
    /// angles per direction: ahead to the right 180, to the left 0, above 270, below 90. The x
    /// comparison is checked before y. A segment on the same spot as its predecessor, as right
    /// after growth, keeps its current rotation.
    /// </summary>
    void SetRotationParts()
    {
        for (int i = 0; i < SnakeParts.Count; i++)
        {

            if (i == 0)
            {
                if (gameObject.transform.position.x > SnakeParts[i].transform.position.x)
                {
                    SnakeParts[i].transform.rotation = Quaternion.Euler(transform.rotation.x, transform.rotation.y, 180);
                }
                else if (gameObject.transform.position.x < SnakeParts[i].transform.position.x)
                {
                    SnakeParts[i].transform.rotation = Quaternion.Euler(transform.rotation.x, transform.rotation.y, 0);
                }
                else if (gameObject.transform.position.y > SnakeParts[i].transform.position.y)
                {
                    SnakeParts[i].transform.rotation = Quaternion.Euler(transform.rotation.x, transform.rotation.y, 270);
                }
                else if (gameObject.transform.position.y < SnakeParts[i].transform.position.y)
                {
                    SnakeParts[i].transform.rotation = Quaternion.Euler(transform.rotation.x, transform.rotation.y, 90);
                }
            }
            else
            {
                if (SnakeParts[i - 1].transform.position.x > SnakeParts[i].transform.position.x)
                {
                    SnakeParts[i].transform.rotation = Quaternion.Euler(transform.rotation.x, transform.rotation.y, 180);
                }
                else if (SnakeParts[i - 1].transform.position.x < SnakeParts[i].transform.position.x)
                {
                    SnakeParts[i].transform.rotation = Quaternion.Euler(transform.rotation.x, transform.rotation.y, 0);
                }
                else if (SnakeParts[i - 1].transform.position.y > SnakeParts[i].transform.position.y)
                {
                    SnakeParts[i].transform.rotation = Quaternion.Euler(transform.rotation.x, transform.rotation.y, 270);
                }
                else if (SnakeParts[i - 1].transform.position.y < SnakeParts[i].transform.position.y)
                {
                    SnakeParts[i].transform.rotation = Quaternion.Euler(transform.rotation.x, transform.rotation.y, 90);
                }
            }
        }
    }
    /// <summary>
    /// For skin index 0 to 3, segments alternate between two body sprites by even and odd index,
    /// and the last segment gets the tail sprite of its parity. For example, three segments get
    /// Part1, Part2 and then Part1Tail. The accessory objects are toggled so that only the one for
    /// the chosen skin is active, with none for index 0. An empty list or an index outside 0 to 3
    /// changes nothing.
    /// </summary>
    void SetSnakePartColor()
    {
        for (int i = 0; i < SnakeParts.Count; i++)
        {
            if (infoImportantFromScenesScript.colorSelected == 0)
            {
                orelhas.SetActive(false);
                orelhasGato.SetActive(false);
                uniHorn.SetActive(false);
                if (i % 2 == 0)
                {
                    // The tail is detected by a reference comparison with the last list entry.
                    if (SnakeParts[i] != SnakeParts[SnakeParts.Count - 1])
                    {
                        SnakeParts[i].gameObject.GetComponent<SpriteRenderer>().sprite = SnakePart1Sprite;
                    }
                    else
                    {
                        SnakeParts[i].gameObject.GetComponent<SpriteRenderer>().sprite = SnakePart1TailSprite;
                    }
                }
                else
                {
                    if (SnakeParts[i] != SnakeParts[SnakeParts.Count - 1])
                    {
                        SnakeParts[i].gameObject.GetComponent<SpriteRenderer>().sprite = SnakePart2Sprite;
                    }
                    else
                    {
                        SnakeParts[i].gameObject.GetComponent<SpriteRenderer>().sprite = SnakePart2STailprite;
                    }
                }
            }
            else if (infoImportantFromScenesScript.colorSelected == 1)
            {
                orelhas.SetActive(true);
                orelhasGato.SetActive(false);
                uniHorn.SetActive(false);
                if (i % 2 == 0)
                {
                    if (SnakeParts[i] != SnakeParts[SnakeParts.Count - 1])
                    {
                        SnakeParts[i].gameObject.GetComponent<SpriteRenderer>().sprite = PandaPart1Sprite;
                    }
                    else
                    {
                        SnakeParts[i].gameObject.GetComponent<SpriteRenderer>().sprite = PandaPart1TailSprite;
                    }
                }
                else
                {
                    if (SnakeParts[i] != SnakeParts[SnakeParts.Count - 1])
                    {
                        SnakeParts[i].gameObject.GetComponent<SpriteRenderer>().sprite = PandaPart2Sprite;
                    }
                    else
                    {
                        SnakeParts[i].gameObject.GetComponent<SpriteRenderer>().sprite = PandaPart2STailprite;
                    }
                }
            }
            else if (infoImportantFromScenesScript.colorSelected == 2)
            {
                orelhas.SetActive(false);
                orelhasGato.SetActive(true);
                uniHorn.SetActive(false);
                if (i % 2 == 0)
                {
                    if (SnakeParts[i] != SnakeParts[SnakeParts.Count - 1])
                    {
                        SnakeParts[i].gameObject.GetComponent<SpriteRenderer>().sprite = CatPart1Sprite;
                    }
                    else
                    {
                        SnakeParts[i].gameObject.GetComponent<SpriteRenderer>().sprite = CatPart1TailSprite;
                    }
                }
                else
                {
                    if (SnakeParts[i] != SnakeParts[SnakeParts.Count - 1])
                    {
                        SnakeParts[i].gameObject.GetComponent<SpriteRenderer>().sprite = CatPart2Sprite;
                    }
                    else
                    {
                        SnakeParts[i].gameObject.GetComponent<SpriteRenderer>().sprite = CatPart2STailprite;
                    }
                }
            }
            else if (infoImportantFromScenesScript.colorSelected == 3)
            {
                orelhas.SetActive(false);
                orelhasGato.SetActive(false);
                uniHorn.SetActive(true);
                if (i % 2 == 0)
                {
                    if (SnakeParts[i] != SnakeParts[SnakeParts.Count - 1])
                    {
                        SnakeParts[i].gameObject.GetComponent<SpriteRenderer>().sprite = UnicornPart1Sprite;
                    }
                    else
                    {
                        SnakeParts[i].gameObject.GetComponent<SpriteRenderer>().sprite = UnicornPart1TailSprite;
                    }
                }
                else
                {
                    if (SnakeParts[i] != SnakeParts[SnakeParts.Count - 1])
                    {
                        SnakeParts[i].gameObject.GetComponent<SpriteRenderer>().sprite = UnicornPart2Sprite;
                    }
                    else
                    {
                        SnakeParts[i].gameObject.GetComponent<SpriteRenderer>().sprite = UnicornPart2Tailprite;
                    }
                }
            }
        }
    }
}
