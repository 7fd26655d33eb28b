/*
 * Lets the player strike with Space at most once per half second, damaging every collider on the
 * enemy layers inside a circle around the attack point.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerAttack : MonoBehaviour
{
    private Animator animator;
    public Transform attackPoint;
    public LayerMask enemyLayers;
    public float AttackRange = 0.5f;
    public int playerDamage = 30;
    private float maxTimeAttack = 0.5f;
    private float nextAttack;

    private void Awake()
    {
        animator = GetComponent<Animator>();
    }
    // Start is called before the first frame update
    void Start()
    {
        // Starting at the cooldown value allows an attack on the very first press.
        nextAttack = maxTimeAttack;
    }

    // Update is called once per frame
    void Update()
    {
        nextAttack += Time.deltaTime;
        if (Input.GetKeyDown(KeyCode.Space) && nextAttack >= maxTimeAttack) 
        {
            Attack();
            nextAttack = 0;
        }
    }

    void Attack()
    {
        animator.SetTrigger("attack");

        Collider2D[] hitEnemys = Physics2D.OverlapCircleAll(attackPoint.position, AttackRange, enemyLayers);

        foreach (Collider2D enemy in hitEnemys) 
        {
            // Each hit collider needs an EnemyController, because the GetComponent result is used
            // directly.
            enemy.GetComponent<EnemyController>().TakeDamage(playerDamage);
        }
    }

}
