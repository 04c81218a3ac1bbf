/*
 * Moves the camera vertically by the distance the protagonist moved since the last physics step,
 * but only while the protagonist's y stays inside a band.
 */
using UnityEngine;

public class CircleCameraMovement : MonoBehaviour
{
    private float topPosition;
    private float bottomPosition = -20;

    private GameObject Protagonist;
    
    private float oldPosition; //walk up down
    void Start()
    {
        var player = GameObject.Find("Player");
        Protagonist = player.transform.Find("Protagonist").gameObject;
        
        oldPosition = Protagonist.transform.position.y;
    }

    void FixedUpdate()
    {
        var currentPosition = Protagonist.transform.position.y;
        // topPosition keeps its default of 0, so the band runs from -20 to 0. Outside it only the
        // reference y is updated, so the camera does not jump on re-entry.
        if (currentPosition > topPosition || currentPosition < bottomPosition)
        {
            oldPosition = currentPosition;
        }
        else
        {
            transform.position = new Vector3(transform.position.x, transform.position.y + currentPosition - oldPosition, transform.position.z);
            oldPosition = currentPosition;
        }
    }
}
