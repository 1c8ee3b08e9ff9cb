// The program's start, doing the engine host's part and no more: it defines the scenes "Start",
// "Game" and "End" as their scene files would (skins and clips are blank placeholders), loads
// "Start", and runs frames from typed input. Each line holds the key names pressed and held, then
// optionally for how many frames (1 by default); a number alone runs that many frames with no key.
using System;
using System.Linq;
using UnityEngine;

public static class Program {
	public static void DefineScenes() {
		Host.scenes["Start"] = () => {
			StartUp startUp = new GameObject("StartUp").AddComponent<StartUp>();
			startUp.skin2D = new GUISkin();
			startUp.menuSkin = new GUISkin();
			return new[] { startUp.gameObject };
		};
		Host.scenes["Game"] = () => {
			GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
			camera.AddComponent<Camera>().orthographicSize = 10;
			GameObject player = Box("Player", Color.red);
			player.tag = "Player";
			player.AddComponent<playerBehaviour>();
			GameObject potato = Box("potato", new Color(0.6f, 0.4f, 0.2f, 1f));
			potato.AddComponent<potatoBehaviour>();
			GameObject cube = Box("cube", Color.white);
			cubeBehaviour pickup = cube.AddComponent<cubeBehaviour>();
			pickup.cube1 = cube.transform;
			pickup.potato = potato.transform;
			GameObject game = new GameObject("Game");
			game.AddComponent<globalVars>().cube1 = cube.transform;
			game.AddComponent<GUIScript>().skin2D = new GUISkin { customStyles = new[] { new GUIStyle { name = "Label2" } } };
			soundBehaviour sound = game.AddComponent<soundBehaviour>();
			sound.correctClip = Clip("correct");
			sound.wrongClip = Clip("wrong");
			sound.potatoClip = Clip("potato");
			sound.looseClip = Clip("loose");
			sound.winClip = Clip("win");
			return new[] { camera, player, game };
		};
		Host.scenes["End"] = () => {
			End end = new GameObject("End").AddComponent<End>();
			end.skin2D = new GUISkin();
			end.menuSkin = new GUISkin();
			end.looseClip = Clip("loose");
			end.winClip = Clip("win");
			return new[] { end.gameObject };
		};
	}

	static GameObject Box(string name, Color color) {
		GameObject box = new GameObject(name);
		box.AddComponent<Renderer>().material.color = color;
		box.AddComponent<Collider>();
		return box;
	}

	static AudioClip Clip(string name) => new AudioClip { name = name };

	public static void Main() {
		DefineScenes();
		Host.Load("Start");
		Host.Run(1);
		Show();
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			int frames = words.Length > 0 && int.TryParse(words[^1], out int n) ? n : 1;
			Host.Run(frames, words.Where(w => !int.TryParse(w, out _)).ToArray());
			Show();
		}
		if (Host.quit) Console.WriteLine("== quit");
	}

	/// <summary>Prints the last frame as text.</summary>
	static void Show() {
		Console.WriteLine($"== {Application.loadedLevelName} {Time.timeSinceLevelLoad:0.00}s");
		foreach (Drawn d in Host.drawn)
			Console.WriteLine($"{d.kind} {Name(d.color)} [{d.style}] {d.text}");
		foreach (GameObject o in Host.objects.Where(o => o.GetComponent<Renderer>() != null))
			Console.WriteLine($"{o.name} {Name(o.GetComponent<Renderer>().material.color)} at {o.transform.position} size {o.transform.localScale}");
	}

	static string Name(Color c) => c == Color.yellow ? "yellow" : c == Color.green ? "green" : c == globalVars.blue ? "blue"
		: c == Color.red ? "red" : c == Color.white ? "white" : c == Color.black ? "black" : c.ToString();
}
