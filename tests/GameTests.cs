using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example's scenes through the stand-in's frames, as a player would.
public class GameTests {
	/// <summary>
	/// Gathers everything written to the console, including the "sound: " lines that
	/// AudioSource.Play writes.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	/// <summary>
	/// Seed 7 makes the cube spawns the same on every run. The static quit flag would otherwise
	/// carry over from a test that pressed escape.
	/// </summary>
	public GameTests() {
		UnityEngine.Random.seed = 7;
		Console.SetOut(output);
		Program.DefineScenes();
		Host.quit = false;
		Host.Load("Start");
		Host.Run(1);
	}

	static string Scene => Application.loadedLevelName;
	/// <summary>
	/// First throws when no object is tagged Player, so this works only while Game is loaded.
	/// </summary>
	static Transform Player => Host.objects.First(o => o.tag == "Player").transform;
	static IEnumerable<GameObject> Cubes => Host.objects.Where(o => o.GetComponent<cubeBehaviour>() != null);
	static string Labels => string.Join("\n", Host.drawn.Where(d => d.kind == "label").Select(d => d.text));

	// Keeps the player away from the cubes, which may spawn anywhere, between its touches.
	static void Park() {
		Player.position = new Vector3(100, 0, 100);
	}

	/// <summary>
	/// At equal positions every distance is 0, so the two boxes overlap. The overlap check runs at
	/// the start of the next frame, before Update, and fires OnTriggerEnter then.
	/// </summary>
	static void Touch(GameObject target) {
		Player.position = target.transform.position;
		Host.Run(1);
		Park();
	}

	static bool Active(GameObject cube) => cube.GetComponent<Renderer>().material.color == globalVars.activeColor;
	static GameObject Target() => Cubes.FirstOrDefault(Active);

	// A cube of the active colour or not, with no other collider where the player would stand on it.
	static GameObject Lone(bool active) => Cubes.FirstOrDefault(c => Active(c) == active && Host.objects.All(o => o == c || o == Player.gameObject
		|| o.GetComponent<Collider>() == null || Math.Abs(c.transform.position.x - o.transform.position.x) * 2 >= o.transform.localScale.x + 1
		|| Math.Abs(c.transform.position.z - o.transform.position.z) * 2 >= o.transform.localScale.z + 1));

	/// <summary>
	/// The key press loads Game at the end of that frame, so Park moves the new player before the
	/// scene's first frame runs.
	/// </summary>
	static void Play() {
		Host.Run(1, "return");
		Park();
		Host.Run(20);
	}

	static void Win() {
		globalVars.playerScore = globalVars.targetScore;
		Host.Run(1);
	}

	[Fact]
	public void StartScreenResetsAndStartsOrQuits() {
		globalVars.levelDifficulty = 3;
		globalVars.totalScore = 99;
		Host.Load("Start");
		Host.Run(1);
		Assert.Contains("Cubecatcher v1.1", Labels);
		Assert.Contains("Move the red cube with WASD or use the arrow keys.", Labels);
		Assert.Equal((1, 0), (globalVars.levelDifficulty, globalVars.totalScore));
		Host.Run(1, "space");
		Assert.Equal("Game", Scene);
		Host.Load("Start");
		Host.Run(1, "escape");
		Assert.True(Host.quit);
	}

	[Theory]
	[InlineData(1, 60, 50)]
	[InlineData(4, 30, 150)]
	[InlineData(7, 60, 500)]
	public void LevelStartsFromResetCountersWithItsDifficulty(int difficulty, int seconds, int target) {
		globalVars.levelDifficulty = difficulty;
		globalVars.wrongCubes = globalVars.potatoCount = globalVars.playerScore = 9;
		Host.Run(1, "return");
		Host.Run(1);
		Assert.Equal((seconds, target, 0, 0, 0), (globalVars.countDownTime, globalVars.targetScore, globalVars.wrongCubes, globalVars.potatoCount, globalVars.playerScore));
		// One frame has already run in Game, so a 60 s level shows 60 − 0.02 = 59.98.
		Assert.Equal(seconds - 0.02f, globalVars.countdown, 3);
	}

	// Counts the changes of the active colour over the next half second.
	static int Flashes() {
		int changes = 0;
		for (int i = 0; i < 25; i++) {
			Color before = globalVars.activeColor;
			Host.Run(1);
			if (globalVars.activeColor != before) changes++;
		}
		return changes;
	}

	[Fact]
	public void ActiveColourFlashesToANewOneEverySwitchInterval() {
		globalVars.levelDifficulty = 4;
		// Black is none of the three cube colours, so the first switch also counts as a change.
		globalVars.activeColor = Color.black;
		Host.Run(1, "return");
		// Five changes in 25 frames means one switch every 0.1 s at difficulty 4.
		Assert.Equal(5, Flashes());
		Assert.Contains(globalVars.activeColor, new[] { globalVars.yellow, globalVars.green, globalVars.blue });
		// 170 more frames (3.4 s) pass to check that the flashing keeps going later in the level.
		Host.Run(170);
		globalVars.activeColor = Color.black;
		Assert.Equal(5, Flashes());
	}

	[Fact]
	public void EachLevelAndRetryHasACubeOfTheActiveColour() {
		Play();
		Win();
		Host.Run(1, "return");
		Park();
		Host.Run(1);
		Assert.NotNull(Target());
		Touch(Target());
		Host.Run(1);
		Assert.NotNull(Target());
		globalVars.countdown = 0;
		Host.Run(1);
		Host.Run(1, "return");
		Park();
		Host.Run(1);
		Assert.NotNull(Target());
	}

	[Fact]
	public void ArrowsAndWasdMoveThePlayer() {
		Play();
		Player.position = new Vector3(0, 0, 0);
		Host.Run(50, "d");
		// Speed 10 × 0.02 s = 0.2 units per frame, so 50 frames move the player 10 units. The
		// player is never turned, so its axes are the world's.
		Assert.Equal(10f, Player.position.x, 3);
		Host.Run(50, "up");
		Assert.Equal(10f, Player.position.z, 3);
		Host.Run(25, "a", "s");
		// 25 frames back on both axes take 5 units off each, from 10 to 5.
		Assert.Equal(5f, Player.position.x, 3);
		Assert.Equal(5f, Player.position.z, 3);
	}

	[Fact]
	public void CubePickupScoresBySizeCountsSpawnsAndSounds() {
		Play();
		GameObject cube = Lone(true);
		// Worth is read before the cube is destroyed. A cube of scale 2, for example, is worth (5
		// − 2) × 2 = 6.
		int worth = (5 - (int)cube.transform.localScale.x) * 2;
		Touch(cube);
		Assert.Equal((worth, 1), (globalVars.playerScore, globalVars.correctCubes));
		Assert.DoesNotContain(cube, Host.objects);
		Assert.NotEmpty(Cubes);
		Assert.Contains("sound: correct", output.ToString());
		Host.Run(1);
		// With black active no cube matches, so the chosen cube is sure to count as wrong.
		globalVars.activeColor = Color.black;
		cube = Lone(false);
		Touch(cube);
		Assert.Equal((worth - (5 - (int)cube.transform.localScale.x) * 2, 1), (globalVars.playerScore, globalVars.wrongCubes));
		Assert.Contains("sound: wrong", output.ToString());
	}

	[Fact]
	public void PotatoScoresWhatTheStartScreenSays() {
		Assert.Contains("Potatoes count 25 points!", Labels);
		Play();
		Transform prefab = Target().GetComponent<cubeBehaviour>().potato;
		// The clone appears 3 units from the parked player, too far to overlap it. The 5 frames
		// that follow let its Start run before the touch.
		Transform potato = (Transform)UnityEngine.Object.Instantiate(prefab, new Vector3(103, 0, 100), Quaternion.identity);
		Host.Run(5);
		Touch(potato.gameObject);
		Assert.Equal((25, 1), (globalVars.playerScore, globalVars.potatoCount));
		Assert.DoesNotContain(potato.gameObject, Host.objects);
		Assert.Contains("sound: potato", output.ToString());
	}

	[Fact]
	public void ScoreBarShowsTargetScoreAndSecondsInTheActiveColour() {
		Play();
		Assert.All(Host.drawn.Where(d => d.kind == "box"), d => Assert.Equal(globalVars.activeColor, d.color));
		Assert.Equal(new[] { "50", "0", "60" }, Host.drawn.Where(d => d.style == "label").Select(d => d.text));
		Assert.Equal(globalVars.activeColor, Host.drawn.First(d => d.text == "60").color);
		Assert.Equal(new[] { "Target", "Score" }, Host.drawn.Where(d => d.style == "Label2" && d.color == Color.black).Select(d => d.text));
		// Together with Play's 20 frames this makes 2755 × 0.02 = 55.1 s, which leaves 4.9 s,
		// drawn as "5".
		Host.Run(2735);
		Assert.Equal(Color.red, Host.drawn.First(d => d.text == "5").color);
	}

	[Fact]
	public void ReachingTheTargetWinsWithScoreTimesSecondsLeft() {
		Play();
		while (Scene == "Game") {
			if (Target() is GameObject cube) Player.position = cube.transform.position;
			Host.Run(1);
		}
		Assert.True(globalVars.levelWon);
		// For example, a score of 50 with 41.3 s left gives ceil(2065) = 2065.
		Assert.Equal(Mathf.CeilToInt(globalVars.playerScore * globalVars.countdown), globalVars.levelScore);
		Assert.Equal(globalVars.levelScore, globalVars.totalScore);
		Assert.Equal(60 - globalVars.countdown, globalVars.playTime);
		Assert.Equal("End", Scene);
	}

	[Fact]
	public void RunningOutOfTimeLoses() {
		Play();
		// 3020 frames make 60.4 s, which is past the 60 s limit.
		Host.Run(3000);
		Assert.Equal("End", Scene);
		Assert.True(globalVars.levelLost);
		Assert.False(globalVars.levelWon);
	}

	[Fact]
	public void EscapeInALevelReturnsToTheStartScreen() {
		Play();
		Host.Run(1, "escape");
		Assert.Equal("Start", Scene);
	}

	[Fact]
	public void EndScreenShowsTheResultPlaysItsClipOnceAndGoesOn() {
		Play();
		Win();
		Host.Run(3);
		Assert.Contains("CONGRATULATIONS, YOU WON!\n Your level score: " + globalVars.levelScore, Labels);
		// Three frames on the end screen must still play the win clip only once.
		Assert.Single(output.ToString().Split('\n'), l => l == "sound: win");
		Host.Run(1, "return");
		Host.Run(1);
		Assert.Equal(100, globalVars.targetScore);
		globalVars.countdown = 0;
		Host.Run(2);
		Assert.Contains("Oh, it looks like you lost.", Labels);
		Assert.Contains("sound: loose", output.ToString());
		Host.Run(1, "space");
		Host.Run(1);
		// Retrying keeps difficulty 2 and its target. After one frame the countdown is 59.98,
		// which rounds up to 60.
		Assert.Equal((2, 100, 60), (globalVars.levelDifficulty, globalVars.targetScore, Mathf.CeilToInt(globalVars.countdown)));
		globalVars.countdown = 0;
		Host.Run(2);
		Host.Run(1, "escape");
		Assert.Equal("Start", Scene);
	}
}
