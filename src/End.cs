/*
 * Runs the end screen: it draws a title bar and a result text chosen from globalVars.levelWon or
 * levelLost, plays the win or loose clip once, and reads keys to leave. Start picks the clip name
 * from the same flags. Update calls StartAudio every frame, which plays once and then clears
 * soundOn. Enter or Space reloads the Game scene, raising levelDifficulty only after a win, and
 * Escape loads Start. If neither flag is set, the text stays empty and no sound plays.
 */
using UnityEngine;

[RequireComponent (typeof (AudioSource))]
public class End : MonoBehaviour {
	public GUISkin skin2D;
	public GUISkin menuSkin;
	public AudioClip looseClip;
	public AudioClip winClip;
	private bool soundOn;
	private string playSound = "correct";

	private void OnGUI(){
		GUI.skin = skin2D;
		GUI.backgroundColor = Color.white;
		GUI.color = Color.white;
		
		GUI.skin.label.fontSize = 32;
		// The top bar is the title font size plus 6 pixels high, so it is 38 pixels at size 32.
		GUI.Box (new Rect (0f, 0f, Screen.width, GUI.skin.label.fontSize +6), string.Empty);
		
		GUI.Box (new Rect (0f, Screen.height-14, Screen.width, 14f), string.Empty);
		
		GUI.Label (new Rect (Screen.width*0.5f-250, 2f, 500f, GUI.skin.label.fontSize+2), "Cubecatcher Endscreen");
		
		GUI.skin = menuSkin;
		// Font sizes are written into the skin assets themselves, so they are set again every
		// frame before drawing.
		GUI.skin.label.fontSize = 24;
		
		string tempLabel2 = "";
        // The won text reports playTime, while the lost text reports countDownTime, which is the
        // level's whole time limit.
        if (globalVars.levelWon) {
		tempLabel2 = "CONGRATULATIONS, YOU WON!\n Your level score: "+ globalVars.levelScore+ "\nYour total score: "+globalVars.totalScore+"\n\nYou collected " + globalVars.correctCubes + " cubes correctly \n"+globalVars.wrongCubes+" cubes incorrectly \nand " + globalVars.potatoCount + " potatoes\n in "+ globalVars.playTime +" seconds.\n\n\nPress Enter to Continue on a more difficult level.\n\nPress Escape to return to the main menu.";
	    } else if (globalVars.levelLost) {
		tempLabel2 = "Oh, it looks like you lost.\n Hopefully this was just bad luck. Try again. Your score: " + globalVars.levelScore +  "\nYour total score: "+globalVars.totalScore+ "\n\n You collected " + globalVars.correctCubes + " cubes correctly \n"+globalVars.wrongCubes+" cubes incorrectly \nand " + globalVars.potatoCount + " potatoes \n\n in "+ globalVars.countDownTime + " seconds.\n\n\nPress Enter to retry.\n\nPress Escape to return to the main menu."; 
	    }      
		GUI.Label (new Rect (50f, 100f, Screen.width-100, 500f), tempLabel2);
	}
	void Start () {
	    if (globalVars.levelWon) {
			soundOn = true;
			playSound = "win";
		} else if (globalVars.levelLost) {
			soundOn = true;
			playSound = "loose";
		}
	}
	
	// Update is called once per frame
	private void Update () {
		
		if (Input.GetKeyDown ("return") || Input.GetKeyDown("space")) {
			// Only a won level is followed by a harder one; after a loss the same level is retried.
			if (globalVars.levelWon) {
				globalVars.levelDifficulty++;
			}
			Application.LoadLevel ("Game");
		}
		if (Input.GetKeyDown ("escape")) {
			Application.LoadLevel ("Start");
		}
		
		StartAudio();
	}
	
	private void StartAudio() {
		if (soundOn) {
			if(playSound == "loose") {
				audio.clip = looseClip;
			} else if(playSound == "win") {
				audio.clip = winClip;
			}
			audio.Play();
			soundOn = false;
		}
	}
}
