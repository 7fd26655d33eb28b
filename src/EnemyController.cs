/*
 * Holds an enemy's health, which PlayerAttack lowers through TakeDamage; at zero or below the
 * death animation plays and the collider and this script are switched off.
 */
using UnityEngine;

public class EnemyController : MonoBehaviour
{
    private Animator animator;
    public int maxHealth = 100;
    int currentHealth = 100;
    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();
        currentHealth = maxHealth;
    }

    public void TakeDamage(int damage)
    {

        animator.SetTrigger("hit");
        currentHealth -= damage;
        // With 100 health and hits of 30, the fourth hit leaves -20 and kills.
        if (currentHealth <= 0)
        {
            EnemyDie();
        }
    }

    void EnemyDie()
    {
        animator.SetBool("dead", true);
        GetComponent<Collider2D>().enabled = false;
        this.enabled = false;
    }
}
