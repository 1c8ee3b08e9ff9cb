/*
 * Drives one pickup cube. When it is created it takes a colour, which is forced if globalVars set
 * a spawn flag, and it adds itself to the live and per-colour counts that globalVars.colorMix
 * reads. When the player touches it, the cube may spawn more cubes, adds or subtracts points by
 * size and colour match, triggers a sound, may spawn a potato, removes itself from the counts and
 * destroys itself.
 */
using UnityEngine;

public class cubeBehaviour : MonoBehaviour {
	public Transform cube1;
	public Transform potato;
     
	// Use this for initialization
	private void Start () {
		randomColor();
		globalVars.activeCubes++;
	}
	
	
	void OnTriggerEnter(Collider hit) { 
	if (hit.gameObject.tag == "Player" && !globalVars.cubeActive) {
			// Having fewer than six live cubes, or the colorBalance flag, adds one replacement
			// cube; clearing the flag lets it count only once.
			if (globalVars.activeCubes < 6 || globalVars.colorBalance) {	
				placeRandomly(1,1,cube1);
				globalVars.colorBalance = false;
				}
		 	// Random.Range with ints excludes the top value, so a correct hit spawns 0 to 7 more
		 	// cubes.
		 	int rnd = Random.Range(0, 8);	
			// Cube scale is 1 to 4, so a size 1 cube is worth (5-1)*2 = 8 points and a size 4 cube
			// is worth 2.
			int cubeSize = Mathf.FloorToInt(renderer.bounds.size.x);	
			
			// call the sound class
               
            soundBehaviour.soundOn = true;
            if (renderer.material.color == globalVars.activeColor) {
					soundBehaviour.playSound = "correct";
					placeRandomly(rnd,1,cube1);
           			globalVars.playerScore += (5-cubeSize) * 2;
						globalVars.correctCubes ++;
						
				} else if (renderer.material.color != globalVars.activeColor){
					soundBehaviour.playSound = "wrong";
               		globalVars.playerScore -= (5-cubeSize) * 2;
					globalVars.wrongCubes++;
				}
				
				
			// The potato roll happens on every hit, correct or wrong.
			randomPotato();
			globalVars.activeCubes--;
			if (renderer.material.color == globalVars.yellow) {
				globalVars.yellowActive--;
			} else if (renderer.material.color == globalVars.green) {
				globalVars.greenActive--;
			} else if (renderer.material.color == globalVars.blue) {
				globalVars.blueActive--;
			}
			Destroy (gameObject);
		}
	}
	
	 /// <summary>
	 /// Spawn bounds follow the orthographic camera: with size 10 on a 16:9 screen, x runs from -18
	 /// to 16 and z from -9 to 8. Scale is 1 to 4 times sizeMod.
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
	
	
	private void randomColor(){
		int randomCol = Random.Range(1,4);
		// A forced colour overrides the roll; only the first set flag, checked yellow then green
		// then blue, is used and cleared.
		if(globalVars.spawnYellow) {
			randomCol = 1;
			print ("col changed to yell");
			globalVars.spawnYellow = false;
		} else if(globalVars.spawnGreen) {
			randomCol = 2;
			print ("col changed to green");
			globalVars.spawnGreen = false;
		} else if(globalVars.spawnBlue) {
			randomCol = 3;
			print ("col changed to blue");
			globalVars.spawnBlue = false;
		}
		if(randomCol == 1) {
			renderer.material.color = globalVars.yellow;
			globalVars.yellowActive ++;
		} else if(randomCol == 2) {
			renderer.material.color = globalVars.green;
			globalVars.greenActive ++;
		} else if (randomCol == 3) {
			renderer.material.color = globalVars.blue;
			globalVars.blueActive ++;
		}
		
	}
	
	private void randomPotato() {
		// Range(1, potatoChance) yields 1 to potatoChance-1, so with the reset value 10 a potato
		// appears on one hit in nine.
		int rnd = Random.Range(1,globalVars.potatoChance);
		if (rnd==1) {
			placeRandomly(1,4,potato);
			globalVars.potatoesSpawned ++;
		}
		
	}
}
