/*
 * Turns this object's up axis toward the mouse cursor each physics step.
 */
using UnityEngine;

public class TakeAim : MonoBehaviour {
    public Camera cam;

    void FixedUpdate()
    {
        // Takes the depth along the camera's view, so the cursor is projected onto the object's
        // plane.
        float d = Vector3.Dot(transform.position - cam.transform.position, cam.transform.forward); 
        Vector3 v = cam.ScreenToWorldPoint(Input.mousePosition + Vector3.forward * d); 

        transform.rotation = Quaternion.LookRotation(Vector3.forward, v - transform.position);
    }
}
