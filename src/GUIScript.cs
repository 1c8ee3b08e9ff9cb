/*
 * Draws the in-game bar each frame from globalVars. The top and bottom bars are tinted with
 * activeColor, the colour to collect, and the bar shows the target score, the current score and
 * the remaining seconds.
 */
using UnityEngine;

public class GUIScript : MonoBehaviour {
	
	
	public GUISkin skin2D;
	
	private void OnGUI(){
		GUI.skin = skin2D;
       
        GUI.backgroundColor = globalVars.activeColor;
		GUI.color = globalVars.activeColor;
		GUI.skin.label.fontSize = 32;
		GUI.Box (new Rect (0,0, Screen.width, GUI.skin.label.fontSize +6), string.Empty);
        GUI.Box (new Rect (0,Screen.height-14, Screen.width, 14f), string.Empty);
        GUI.Label (new Rect (Screen.width*0.5f-250, 2, 100, GUI.skin.label.fontSize+2),globalVars.targetScore.ToString());
		GUI.Label (new Rect (Screen.width*0.5f-50, 2, 100, GUI.skin.label.fontSize+2),globalVars.playerScore.ToString());
		
		// Seconds are rounded up, so 5.3 shows 6 in the normal colour and 4.2 shows 5 in red.
		if(Mathf.CeilToInt(globalVars.countdown) <= 5) {
			GUI.color = Color.red;
		}
		
		GUI.Label (new Rect (Screen.width*0.5f+75, 2, 100, GUI.skin.label.fontSize+2),Mathf.CeilToInt(globalVars.countdown).ToString());
		
		GUI.color = Color.black;
		// The captions need a style named Label2 in skin2D.
		GUI.Label (new Rect (Screen.width*0.5f-352, 6, 100, GUI.skin.label.fontSize+2),"Target",GUI.skin.GetStyle("Label2"));
		GUI.Label (new Rect (Screen.width*0.5f-152, 6, 100, GUI.skin.label.fontSize+2),"Score", GUI.skin.GetStyle("Label2"));
		
		
        	

    }
	
	private void FixedUpdate () {
	
	}
	
	
	 
}
