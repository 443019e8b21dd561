/*
 * Gives a spawned object a lifetime: maxTimeToDespawn seconds after Start it has the GameManager
 * spawn a new food item, then destroys itself 0.1 s later.
 */
using UnityEngine;

public class CoinScript : MonoBehaviour
{
    private GameManager gameManagerScript;

    //Seconds
    [SerializeField] private float maxTimeToDespawn = 6f;
    void Awake()
    {
        gameManagerScript = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    // Start is called before the first frame update
    void Start()
    {
        Invoke("GoodBye", maxTimeToDespawn);
    }

    void GoodBye()
    {
        gameManagerScript.SpawnFood();
        Invoke("GoodByev2", 0.1f);
    }

    void GoodByev2()
    {
        Destroy(gameObject);
    }
}
