using UnityEngine;

public class SwitchControlsScript : MonoBehaviour
{
    private GameManager gameManagerScript;

    /// <summary>
    /// Lifetime in seconds before the pickup removes itself. It can be overridden in the inspector.
    /// </summary>
    [SerializeField]
    float maxTimeToDespawn = 8f;

    void Awake()
    {
        gameManagerScript = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    // Start is called before the first frame update
    void Start()
    {
        // Scheduled once at Start, so the timer counts from the first frame the object is active.
        Invoke("GoodBye", maxTimeToDespawn);
    }

    void GoodBye()
    {
        // Gone untaken, it is no longer out, so a later eat may spawn another.
        gameManagerScript.powerUpSpawned = false;
        Destroy(this.gameObject);
    }
}
