using UnityEngine;

public class LeftButtonScript : MonoBehaviour
{

    [SerializeField]
    SnakeScript snakeScript;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Needs a collider to receive clicks. Forwards the press to the snake as a left turn.
    /// </summary>
    void OnMouseDown()
    {
        snakeScript.LeftButton();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
