/*
 * Moves a Rigidbody2D by the input axes during physics steps, but only while the Animator's
 * isRunning flag is set.
 */
using UnityEngine;

public class MoveRigidBody : MonoBehaviour {
    public Animator anim;
    public float Speed;
    public Rigidbody2D rb;
    private Vector2 movement;


    void Update()
    {
        movement.x = Input.GetAxis("Horizontal");
        movement.y = Input.GetAxis("Vertical");
    }

    void FixedUpdate()
    {
        if(anim.GetBool("isRunning") == true)
            rb.MovePosition(rb.position + movement * Speed * Time.deltaTime);
    }
}
