/*
 * When an object tagged Player enters this trigger, the linked Manager's LevelManager loads the
 * Win scene.
 */
using UnityEngine;

public class WinOnTriggerEnter : MonoBehaviour
{
    
    public GameObject Manager;
    
    
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            print("hola");
            Manager.GetComponent<LevelManager>().CambiarNivel(LevelManager.Levels.Win);
        }

    }
}
