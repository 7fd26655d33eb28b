/*
 * Reads horizontal input and the W key each frame, flips the sprite toward the movement and sets
 * animations from the shared CheckGround.isGrounded flag, then applies velocity in FixedUpdate.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    Rigidbody2D rb2d;
    SpriteRenderer spriteRenderer;
    float movement;
    Animator animator;
    public float movementSpeed = 70f;
    public float JumpForce = 3;
    private void Awake()
    {
        rb2d = GetComponent<Rigidbody2D>();
        spriteRenderer = GetComponent<SpriteRenderer>();
        animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        //animacion correr
        animator.SetBool("run", Input.GetAxisRaw("Horizontal") != 0);
        //animaciones de saltar y caer
        animator.SetBool("jump", !CheckGround.isGrounded);
        // Fall needs both airborne and downward velocity, so jump stays set while falling too.
        animator.SetBool("fall", (!CheckGround.isGrounded) && rb2d.velocity.y < 0);

        movement = Input.GetAxisRaw("Horizontal");
        if (movement == -1)
        {
            spriteRenderer.flipX = true;
        }
        else if (movement == 1)
        {
            spriteRenderer.flipX = false;
        }

        if (Input.GetKeyDown(KeyCode.W) && CheckGround.isGrounded) //saltar
        {
            Jump();
        }
    }

    void FixedUpdate()
    { //hace el movimiento 
        // Speed is scaled by the physics step: at 70 with a 0.02 step, full input gives 1.4 units
        // per second, while vertical velocity is kept for jumps and gravity.
        rb2d.velocity = new Vector2(movement * movementSpeed * Time.fixedDeltaTime, rb2d.velocity.y);
    }


    void Jump()
    {
        rb2d.AddForce(Vector2.up * JumpForce, ForceMode2D.Impulse);
    }
}
