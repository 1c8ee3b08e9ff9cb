/*
 * Moves a potato pickup at a random speed while it spins 15 degrees per second; because Translate
 * uses local axes, its path curves. Touching the player adds 25 points, counts the potato,
 * triggers a sound and destroys it.
 */
using UnityEngine;

public class potatoBehaviour : MonoBehaviour {

	private float y;
	private float x = 1;
	private float z = 1;

	// Use this for initialization
	private void Start ()
	{
		// The int overload gives each axis a speed from -5 to 4, which can be zero.
		x = Random.Range(-5,5);
		z = Random.Range(-5,5);
	}

	void OnTriggerEnter(Collider hit) { 
		if (hit.gameObject.tag == "Player") {
			soundBehaviour.soundOn = true;
			soundBehaviour.playSound = "potato";
			globalVars.playerScore += 25;
			globalVars.potatoCount ++;
			Destroy (gameObject);
		}
	}


	// Update is called once per frame
	private void Update ()
	{
		transform.Translate (new Vector3(x, y, z)* Time.deltaTime);
		transform.Rotate (Vector3.up * Time.deltaTime*15);
	}

}
