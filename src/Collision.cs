using UnityEngine;

/// <summary>
/// Sends the player to the Nivel2 scene when the player enters this trigger; Manager must hold a
/// LevelManager component.
/// </summary>
public class Collision : MonoBehaviour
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
            Manager.GetComponent<LevelManager>().CambiarNivel(LevelManager.Levels.Nivel2);
        }
    }
}
