/*
 * Holds the game's shared state as static fields and, as a component in the Game scene, runs a
 * level. Start resets the per-level counters, applies the difficulty, schedules a colour change
 * every colSwitchTime seconds and starts the countdown. Each frame, Update makes sure a cube of
 * the active colour exists, checks for a loss or a win and loads the End scene, handles Escape and
 * then ticks the timer. The End screen reads the flags and scores left here.
 */
using UnityEngine;
using System.Collections;

public class globalVars : MonoBehaviour {

	public static float versionNumber = 1.1f;
	
	public static int levelScore;
	public static int levelDifficulty = 1;
	public static int playerScore = 0;
	public static bool levelWon = false;
	public static bool levelLost = false;
	public static int targetScore = 50;
	public static int totalScore;
	public static bool cubeActive = false;
	public static int activeCubes = 0;
	public static int correctCubes = 0;
	public static int wrongCubes = 0;
	public static int correctInRow = 0;
	public static int potatoCount = 0;
	public static int potatoesSpawned = 0;
	public static int potatoChance = 20;
	public static int blueActive = 0;
	public static int greenActive = 0;
	public static int yellowActive = 0;
	public static bool spawnYellow = false;
	public static bool spawnGreen = false;
	public static bool spawnBlue = false;
	public static bool colorBalance = true;
	
	public static int countDownTime = 60;
	public static float playTime = 0f;
	private float colSwitchTime = 5f;
	
	public static Color activeColor;
	public static Color yellow = Color.yellow;
	public static Color green = Color.green;
	public static Color blue = new Color (0f, 0.5f, 1f, 1f);
	public static float countdown;
	private bool countdownRun;
	private bool colWarnActive;
	
	public Transform cube1;
	
	
	
	
	// Use this for initialization
	private void Start () {
		resetAll();
		// Order matters: resetAll restores the defaults, this call overrides them, and only then
		// are colSwitchTime and countDownTime read below.
		setLevelDifficulty();
		playerScore = 0;
		// randomColor is called by name, so renaming it breaks the schedule; the first call runs
		// at once.
		InvokeRepeating ("randomColor", 0, colSwitchTime);
		colorMix();
		StartCountdown(countDownTime);
	}
	
	// Update is called once per frame
	private void Update () {
		colorMix();
		if (countdown <= 0f) {
			levelLost = true;
			levelScore = Mathf.CeilToInt(playerScore * countdown);	
			Application.LoadLevel("End");
		}
		// The level score multiplies points by seconds left: 52 points with 12.5 seconds remaining
		// gives 650, which is added to totalScore.
		if (playerScore >=targetScore) {
			levelScore = Mathf.CeilToInt(playerScore * countdown);	
			totalScore += levelScore;
			playTime = countDownTime - countdown;
			countdownRun = false;	
			levelWon = true;	
			Application.LoadLevel("End");
		}			
		if (Input.GetKeyDown ("escape")) {
			Application.LoadLevel ("Start");
		}			
		Countdown();
		
	}
	
	/// <summary>
	/// Waits t seconds and then clears cubeActive, but only if cubeActive was set when the timer
	/// started.
	/// </summary>
	private IEnumerator cubeCollectTimer(float t){
		if (cubeActive) { 
			print ("pickup disabled");
			yield return new WaitForSeconds(t);
			cubeActive = false;
		}
		
	}
	
	
	private void randomColor() {
			int randomCol = Random.Range(1,4);
			Color oldColor = activeColor;
			Color newColor = Color.white;
			if (randomCol == 1) {
				newColor = yellow;
			}
			else if (randomCol == 2) {
				newColor = green;
			} else if (randomCol == 3) {
				newColor = blue;
			}
			colWarnActive = true;
			StartCoroutine(colWarning(0.05f,oldColor, newColor));
		
		}
	
	
	/// <summary>
	/// With t = 0.05 the colour alternates between old and new over five waits, about a quarter
	/// second, and ends on the new colour.
	/// </summary>
	private IEnumerator colWarning(float t, Color oC, Color nC) { 
		if (colWarnActive) {
			activeColor = oC;
			yield return new WaitForSeconds(t);
			activeColor = nC;
			yield return new WaitForSeconds(t);
			activeColor = oC;
			yield return new WaitForSeconds(t);
			activeColor = nC;	
			yield return new WaitForSeconds(t);
			activeColor = oC;
			yield return new WaitForSeconds(t);
			activeColor = nC;
			colWarnActive = false;
		}
	}
	private void StartCountdown(float time) {
		countdownRun = true;
		countdown = time;
	}
	
	private void Countdown() {
		if (countdownRun == true) {
			countdown -= Time.deltaTime;
			// Counting stops once the timer reaches zero, so countdown may end slightly below
			// zero.
			if(countdown <=0) {
				countdownRun = false;
				
			}
		}
	}
	
	/// <summary>
	/// When no cube of the active colour is live, a flag is set and one cube is spawned. That
	/// cube's randomColor consumes the flag and raises the count, so the check stops firing. For
	/// example, blue active with blueActive 0 spawns a blue cube, which makes blueActive 1.
	/// </summary>
	private void colorMix() {
		if (activeColor == yellow && yellowActive == 0){
			print ("yelloooo");
			spawnYellow = true;
			placeRandomly(1,1,cube1);
		} 
		if (activeColor == green && greenActive == 0) {
            print ("greeeeen");
			spawnGreen = true;
			placeRandomly (1,1,cube1);
		} 
		if (activeColor == blue && blueActive == 0) {
			print ("bluuuueee");
			spawnBlue = true;
			placeRandomly (1,1,cube1);
		}
	}
	
	/// <summary>
	/// Every level above 5 uses the last row. For example, level 3 gives 45 seconds and a target of
	/// 125, and level 7 gives 60 seconds and a target of 500.
	/// </summary>
	private void setLevelDifficulty() {
		if (levelDifficulty == 1) {
			countDownTime = 60;
			targetScore = 50;
		} else if (levelDifficulty == 2) {
			countDownTime = 60;
			targetScore = 100;
		} else if (levelDifficulty == 3) {
			countDownTime = 45;
			targetScore = 125;
		} else if (levelDifficulty == 4) {
			countDownTime = 30;
			targetScore = 150;
			colSwitchTime = 4f;
		} else if (levelDifficulty == 5) {
			countDownTime = 30;
			targetScore = 200;
			colSwitchTime = 4f;
		} else {
			countDownTime = 60;
			targetScore = 500;
			colSwitchTime = 3f;
		}
	}
	
	/// <summary>
	/// levelDifficulty and totalScore are not reset here, so they carry over from one Game load to
	/// the next; potatoChance becomes 10, replacing the field's initial 20.
	/// </summary>
	private void resetAll() {
		playerScore = 0;
		targetScore = 50;
		levelScore = 0;
		cubeActive = false;
		activeCubes = 0;
		yellowActive = 0;
		greenActive = 0;
		blueActive = 0;
		countdownRun = false;
		countDownTime = 60;
		potatoCount = 0;
		potatoesSpawned = 0;
		correctCubes = 0;
		wrongCubes = 0;
		correctInRow = 0;
		potatoChance = 10;
		levelWon = false;
		levelLost = false;
		playTime = 0f;
		colSwitchTime = 5f;
		
	}
	
		
	
	/// <summary>
	/// Spawns the same way as cubeBehaviour.placeRandomly: integer positions inside the camera view
	/// at y 0, with scale 1 to 4 times sizeMod.
	/// </summary>
	void placeRandomly(int number, int sizeMod, Transform objectType) {
      	int i = 0;
		float width = Screen.width;
		float height = Screen.height;
		float ratio = width / height;
		int minimumX = Mathf.FloorToInt(-Camera.main.orthographicSize * ratio);
		int maximumX = Mathf.FloorToInt(Camera.main.orthographicSize* ratio);
		int minimumZ = Mathf.FloorToInt(-Camera.main.orthographicSize+1);
		int maximumZ = Mathf.FloorToInt(Camera.main.orthographicSize-1);
		
		// Create random postitions for the pickups
		while (i < number) {
			int x = Random.Range(minimumX, maximumX);
			int z = Random.Range (minimumZ,maximumZ);
			int y = 0;
			Vector3 cubePos = new Vector3 (x,y,z);
			
			Transform newObject = Instantiate(objectType, cubePos, Quaternion.identity) as Transform;
			int randomSize = Random.Range(1,5) * sizeMod;
			newObject.transform.localScale = new Vector3(randomSize, randomSize, randomSize);
			i++;
		}
        
    }
	
}
