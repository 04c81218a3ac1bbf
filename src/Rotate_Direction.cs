/*
 * Maps a press of S, W, A or D to direction 0, 1, 2 or 3 and passes it to SetDirection, which
 * picks the matching animation set.
 */
using UnityEngine;

public class Rotate_Direction : MonoBehaviour
{
    private Animator anim;
    private SetDirection _direction;

    void Awake ()
    {
        anim = GetComponent<Animator>();
        _direction = GetComponent<SetDirection>();
    }

    void Update ()
    {
        // Each check returns, so only the first of these keys pressed in a frame counts.
        if(Input.GetKeyDown(KeyCode.S))
        {
            _direction.Set(0);
            return;
        }

        if(Input.GetKeyDown(KeyCode.W))
        {
            _direction.Set(1);
            return;
        }

        if(Input.GetKeyDown(KeyCode.A))
        {
            _direction.Set(2);
            return;
        }

        if(Input.GetKeyDown(KeyCode.D))
        {
            _direction.Set(3);
            return;
        }
    }
}
