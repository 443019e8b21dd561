using UnityEngine;

public class TopButtonScript : MonoBehaviour
{
    [SerializeField]
    SnakeScript snakeScript;

    // Start is called before the first frame update
    void Start()
    {
        
    }


    /// <summary>
    /// Needs a collider to receive clicks. Forwards the press as the up direction.
    /// </summary>
    void OnMouseDown()
    {
        snakeScript.UpButton();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
