using UnityEngine;

/// <summary>
/// Same as Collision but loads the SampleScene entry of LevelManager.Levels.
/// </summary>
public class Collision2 : MonoBehaviour
{
    public GameObject Manager;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            print("hola");
            Manager.GetComponent<LevelManager>().CambiarNivel(LevelManager.Levels.SampleScene);
        }
    }
}
