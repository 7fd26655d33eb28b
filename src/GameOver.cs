using UnityEngine;

/// <summary>
/// Holds no behaviour; only the empty Unity callbacks are defined.
/// </summary>
public class GameOver : MonoBehaviour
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
