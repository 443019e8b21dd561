/*
 * Moves a fired shot in a straight line, one unit every maxTicTime frames, in the direction the
 * snake head had when the shot started. Start derives the shot's speed from the snake's maxTicTime
 * and the difficulty, and the shot freezes while the game is paused. A barrier or screen edge
 * destroys it, and an enemy hit destroys both and calls KilledEnemy.
 */
using UnityEngine;

public class SnakeShotScritp : MonoBehaviour
{
    private GameManager gameManagerScript;
    private SnakeScript snakeScript;
    private int ticTime = 0;
    private int maxTicTime = 10;
    private int whereToMove;
    private Vector3 tempPos;
    private bool collided;
    void Awake()
    {
        // Finds objects by the exact names "GameManager" and "Snake".
        gameManagerScript = GameObject.Find("GameManager").GetComponent<GameManager>();
        snakeScript = GameObject.Find("Snake").GetComponent<SnakeScript>();
    }

    // Use this for initialization
    void Start()
    {
        // The direction is read only once, so later turns do not steer the shot.
        whereToMove = snakeScript.pressedKey;
        tempPos = gameObject.transform.position;
        // Lower difficulty subtracts more frames. For example, a snake maxTicTime of 15 gives 3
        // frames per step at difficulty 0 and 13 at difficulty 4. Any other difficulty keeps 10.
        if (gameManagerScript.dificulty == 0)
        {
            maxTicTime = snakeScript.maxTicTime - 12;
        }
        else if (gameManagerScript.dificulty == 1)
        {
            maxTicTime = snakeScript.maxTicTime - 10;
        }
        else if (gameManagerScript.dificulty == 2)
        {
            maxTicTime = snakeScript.maxTicTime - 7;
        }
        else if (gameManagerScript.dificulty == 3)
        {
            maxTicTime = snakeScript.maxTicTime - 4;
        }
        else if (gameManagerScript.dificulty == 4)
        {
            maxTicTime = snakeScript.maxTicTime - 2;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (gameManagerScript.tempNotPlaying == false)
        {
            ticTime++;
            if (collided == false)
            {
                if (ticTime >= maxTicTime)
                {

                    if (whereToMove == 0)
                    {
                        tempPos = new Vector3(tempPos.x, tempPos.y + 1);
                    }
                    else if (whereToMove == 1)
                    {
                        tempPos = new Vector3(tempPos.x, tempPos.y - 1);
                    }
                    else if (whereToMove == 2)
                    {
                        tempPos = new Vector3(tempPos.x - 1, tempPos.y);
                    }
                    else if (whereToMove == 3)
                    {
                        tempPos = new Vector3(tempPos.x + 1, tempPos.y);
                    }

                    ticTime = 0;
                }
                transform.position = tempPos;
            }
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {

        if (other.tag == "barriers" || other.tag == "endOfScreen")
        {
            // Setting collided also stops movement and makes the enemy branch skip on any further
            // contact before removal.
            collided = true;
            Destroy(gameObject);
        }
        if (other.tag == "enemy" && !collided)
        {
            // The shot is used up on the first enemy it hits, even when it meets more in one step.
            collided = true;
            Destroy(other.gameObject);
            gameManagerScript.KilledEnemy();
            Destroy(gameObject);
        }
    }
}
