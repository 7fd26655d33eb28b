using UnityEngine;

public class CheckGround : MonoBehaviour
{
    /// <summary>
    /// Static, so every CheckGround in the scene writes the same flag and the last update in a
    /// frame decides it.
    /// </summary>
    public static bool isGrounded; //identificar si el personaje esta en el suelo
    void Update()
    {
        // The ray starts at this object's position, so it can hit this object's own collider
        // unless that collider lies elsewhere.
        if (Physics2D.Raycast(transform.position, Vector2.down, 0.1f))
        {
            isGrounded = true;
        }
        else
        {
            isGrounded = false;
        }
        print(isGrounded);
    }
}
