/*
 * Setup shows the game over panel by activating this object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameOverScreen : MonoBehaviour
{
    

    public void Setup(int score)
    {
        gameObject.SetActive(true);
    }

}
