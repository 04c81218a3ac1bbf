/*
 * Reads movement input each frame, sets the Animator's isRunning flag from the WASD keys and
 * records facing flags from the axis signs. In physics steps it moves the Rigidbody2D while
 * running and not dead.
 */
using UnityEngine;

public class Walking : MonoBehaviour
{
    private Animator anim;

    public float Speed;
    public Rigidbody2D rb;

    public bool UpMovement;
    public bool RightMovement;
    public bool DownMovement;
    public bool LeftMovement;

    private Vector2 movement;

    public bool dialogue_block = false;

    void Start ()
    {
        anim = GetComponent<Animator>();
    }

    void Update ()
    {
        // While dialogue blocks movement, the run animation is forced off, which also stops
        // FixedUpdate from moving the body.
        if(dialogue_block)
        {
            anim.SetBool("isRunning", false);
            return;
        }

        if(Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.W) ||
        Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.A))
        {
            anim.SetBool("isRunning", true);
        }
        else
        {
            anim.SetBool("isRunning", false);
        }

        movement.x = Input.GetAxis("Horizontal");
        movement.y = Input.GetAxis("Vertical");

        // Zero input on an axis clears both flags for that axis.
        if(movement.x < 0)
        {
            LeftMovement = true;
            RightMovement = false;
        }
        else if(movement.x > 0)
        {
            RightMovement = true;
            LeftMovement = false;
        }
        else
        {
            RightMovement = LeftMovement = false;
        }

        if(movement.y < 0)
        {
            DownMovement = true;
            UpMovement = false;
        }
        else if(movement.y > 0)
        {
            UpMovement = true;
            DownMovement = false;
        }
        else
        {
            UpMovement = DownMovement = false;
        }
    }

    void FixedUpdate()
    {
        if(anim.GetBool("isRunning") == true && anim.GetBool("isDead") == false)
            rb.MovePosition(rb.position + movement * Speed * Time.deltaTime);

        // Applies an impulse opposite the current velocity each step, which cancels it fully only
        // when the body's mass is 1.
        rb.AddForce(rb.velocity * -1, ForceMode2D.Impulse);
    }
}
