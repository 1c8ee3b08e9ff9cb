/*
 * Shows the title screen with the game's rules, resets the values that carry over between levels,
 * and waits for input: Enter or Space loads the Game scene and Escape quits the application.
 */
using UnityEngine;

public class StartUp : MonoBehaviour {
	
	
	public GUISkin skin2D;
	public GUISkin menuSkin;
	
	
	private void OnGUI(){
		GUI.skin = skin2D;
		GUI.backgroundColor = Color.white;
		GUI.color = Color.white;
		
		// The top bar height follows the title font: 32 plus 6 gives 38 pixels.
		GUI.skin.label.fontSize = 32;
		GUI.Box (new Rect (0f, 0f, Screen.width, GUI.skin.label.fontSize +6), string.Empty);
		
		GUI.Box (new Rect (0f, Screen.height-14, Screen.width, 14f), string.Empty);
		
		GUI.Label (new Rect (Screen.width*0.5f-250, 2f, 500f, GUI.skin.label.fontSize+2), "Cubecatcher v" + globalVars.versionNumber);
		
		GUI.skin = menuSkin;
		// This size is written into menuSkin itself, so the End screen sets it again before it
		// draws.
		GUI.skin.label.fontSize = 24;
		
		GUI.Label (new Rect (50f, 100f, Screen.width-100, 500f), "MOVEMENT\n Move the red cube with WASD or use the arrow keys.\n\nSCORING\nPickup cubes of the currently active color (=topbar color) to score.\nBeware of differently colored cubes!\nThe smaller the cubes, the higher their worth.\n\nPotatoes count 25 points!\n\n New cubes only spawn on correct hits, although potatoes may spawn on any hit.\n\nGOAL\nTry to reach the target score within the time limit.\n Press Enter or Space to start.");
		
		
        
	}
	
	private void Start () {
		// Only this screen resets these values; the end screen's Enter keeps them and advances the
		// level after a win.
		globalVars.levelDifficulty = 1;
		globalVars.totalScore = 0;
	}
	
	private void Update () {
		
		if (Input.GetKeyDown ("return") || Input.GetKeyDown ("space")) {
			Application.LoadLevel ("Game");
		}
		if (Input.GetKeyDown ("escape")) {
			// Application.Quit has no effect when the game runs inside the editor.
			Application.Quit();
		}
	}
	
	private void checkForUpdates () {
		float currentVersion = 1.1f;
		
		if(globalVars.versionNumber < currentVersion) {
		}
	}
}
