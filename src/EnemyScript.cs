/*
 * Keeps this object's BoxCollider2D off until a per-frame check finds it no longer on the Snake
 * object's position, then enables it once and stops checking.
 */
using UnityEngine;

public class EnemyScript : MonoBehaviour
{
    private GameObject snake;
    bool colliderEnabled = false;

    void Awake()
    {
        snake = GameObject.Find("Snake");
    }

    void CheckForCollider()
    {
        if (gameObject.transform.position != snake.transform.position)
        {
            gameObject.GetComponent<BoxCollider2D>().enabled = true;
            colliderEnabled = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!colliderEnabled)
        {
            CheckForCollider();
        }
        
    }
}
