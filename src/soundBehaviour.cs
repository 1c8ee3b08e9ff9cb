/*
 * Plays pickup sounds for the Game scene. Pickup scripts set the static soundOn and playSound, and
 * Update plays the matching clip once and clears the flag. If several pickups set a name in one
 * frame, only the last one plays.
 */
using UnityEngine;

[RequireComponent (typeof (AudioSource))]
public class soundBehaviour : MonoBehaviour {
	public AudioClip correctClip;
	public AudioClip wrongClip;
	public AudioClip potatoClip;
	public AudioClip looseClip;
	public AudioClip winClip;
	public static bool soundOn;
	
	
	
	
	public static string playSound = "correct";

	// Use this for initialization
	void Start () {}
	
	// Update is called once per frame
	void Update () {
		
		StartAudio();
	}
	
	private void StartAudio() {
		if (soundOn) {
			if(playSound == "correct") {
				audio.clip = correctClip;
			} else if(playSound == "wrong") {
				audio.clip = wrongClip;
			}  else if(playSound == "potato") {
				audio.clip = potatoClip;
			} else if(playSound == "loose") {
				audio.clip = looseClip;
			} else if(playSound == "win") {
				audio.clip = winClip;
			}
			audio.Play();
			soundOn = false;
		}
	}
}
