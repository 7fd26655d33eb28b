/*
 * Loads scenes by build index, spawns the player prefab at a checkpoint and quits the app; Awake
 * stores the latest instance in a static field.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelManager : MonoBehaviour
{
    public static LevelManager instance;
    public Transform respawnPoint;
    public GameObject PlayerPrefab;

    private void Awake()
    {
        instance = this;
    }

    public void Respawn()
    {
        Instantiate(PlayerPrefab, respawnPoint.position, Quaternion.identity); //cuando el jugador muere aparece por un checkpoint
    }

    public void CambiarNivel(Levels level)
    {
        // An enum member's position is its build index, so Nivel2 loads index 2, and reordering
        // Levels or the build list changes which scene loads.
        SceneManager.LoadScene((int) level);
    }

    public void CambiarNivel(int indice)
    {
        SceneManager.LoadScene(indice);
    }

    public static void CambiarNivelStatic(Levels level)
    {
        SceneManager.LoadScene((int) level);
    }

     public void Salir()
    {
        Application.Quit();// el boton de salir para cerrar la app
    }

    public enum Levels
    {
        MainMenu,
        Nivel1,
        Nivel2,
        SampleScene,
        Win,
        GameOverScreen
    }
}
