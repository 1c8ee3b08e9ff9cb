using UnityEngine;

/// <summary>
/// Moves the player's cube on the ground plane with WASD or the arrow keys.
/// </summary>
public class playerBehaviour : MonoBehaviour {
	public float speed = 10f;

	// Update is called once per frame
	private void Update () {
		transform.Translate (new Vector3(Input.GetAxis ("Horizontal"), 0, Input.GetAxis ("Vertical")) * speed * Time.deltaTime);
	}
}
