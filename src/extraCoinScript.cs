using UnityEngine;

/// <summary>
/// Carries no behaviour of its own. It acts as a marker component.
/// </summary>
public class extraCoinScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
