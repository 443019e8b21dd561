using UnityEngine;

public class ShootButton : MonoBehaviour
{


    [SerializeField]
    SnakeScript snakeScript;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Needs a collider to receive clicks. Forwards the press to fire.
    /// </summary>
    void OnMouseDown()
    {
        snakeScript.ShootButton();
    }
}
