using UnityEngine;

public class DownButtonScript : MonoBehaviour
{
    [SerializeField]
    SnakeScript snakeScript;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// OnMouseDown fires only if this object has a collider. snakeScript comes from the inspector.
    /// </summary>
    void OnMouseDown()
    {
        snakeScript.DownButton();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
