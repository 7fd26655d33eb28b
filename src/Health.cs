using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Health : MonoBehaviour
{
    [Range (0, 1)]
    [SerializeField] public float healthValue = 1; // vida
    [SerializeField] private Image Vida;
    
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown("n")) // setear la vida
        {
            // Each press or enemy contact removes a tenth, so from 1 it takes about ten hits to
            // reach zero, with float rounding.
            healthValue -= 0.1f;
        }
        Vida.fillAmount = healthValue;
        if (healthValue <= 0)
        {
            // Loaded every frame while health stays at or below zero.
            LevelManager.CambiarNivelStatic(LevelManager.Levels.GameOverScreen);
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Enemy") //setear la vida
        {
            healthValue -= 0.1f;
        }
    }
}
