using UnityEngine;

public class RightButtonScript : MonoBehaviour
{

    [SerializeField]
    SnakeScript snakeScript;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Needs a collider to receive clicks. Forwards the press to the snake as a right turn.
    /// </summary>
    void OnMouseDown()
    {
        snakeScript.RightButton();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
