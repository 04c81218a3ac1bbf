/*
 * Keeps this effect on the protagonist's position each frame, and stops following once the
 * protagonist is destroyed.
 */
using UnityEngine;

public class MoveEffect : MonoBehaviour {

	private GameObject Protagonist;

	void Start () {

		var player = GameObject.Find("Player");
		Protagonist = player.transform.Find("Protagonist").gameObject;

	}
	

	void Update () {
		if(Protagonist)
		{
			transform.position = Protagonist.transform.position;
		}
	}
}
