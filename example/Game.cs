// The host's part: builds each level as its Unity scene holds it, runs the frames, takes typed commands and prints each screen.
using System;
using System.Linq;
using UnityEngine;

public static class Game {
	public static void Main(string[] args) {
		Start("PlayerPrefs.txt");
		Console.WriteLine(Do("wait 0"));
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) Console.WriteLine(Do(line));
	}

	public static void Start(string prefs) {
		PlayerPrefs.Open(prefs);
		Engine.Start(Level);
	}

	// click NAME, key NAME or wait SECONDS; answers with the screen of the last frame and its level.
	public static string Do(string command) {
		var words = command.Split(' ', 2);
		if (words[0] == "click") Engine.Click(words[1]);
		if (words[0] == "key") Engine.Press(words[1]);
		int frames = words[0] == "wait" ? (int)Math.Round(float.Parse(words[1]) / Time.deltaTime) : 1;
		int level = Application.loadedLevel;
		for (int i = 0; i < Math.Max(frames, 1) && !Engine.quit; i++) {
			level = Application.loadedLevel;
			Engine.Frame();
		}
		return "level " + level + "\n  " + string.Join("\n  ", Engine.screen);
	}

	static void Level(int level) {
		var camera = Make("Main Camera", typeof(Camera));
		camera.transform.position = new Vector3(0, 1, -10);
		if (level == 0) {
			Make("activity", typeof(activity), typeof(AudioSource));
			Make("Exit", typeof(Exit));
			Make("Music", typeof(Music));
			Make("title", typeof(Textures));
		} else if (level == 1) {
			Make("showroom", typeof(showroom));
		} else if (level == 2) {
			Make("carbon", typeof(GUITexture));
		} else if (level == 3) {
			string[] cars = { "Fiorria", "Lorgwinn", "DeKram", "Sewrool", "Nexion", "Bewner" }, wheels = { "Fer", "Lap", "Sped", "Tis", "Bok", "Cah" };
			for (int i = 0; i < cars.Length; i++) {
				Make(cars[i], typeof(AudioSource)).transform.position = new Vector3(0, 0, 60);
				foreach (var wheel in new[] { "roataFata", "roataSpate" }) {
					Make(wheel + wheels[i]);
					Make(wheel + wheels[i] + "3");
				}
			}
			GameObject.Find("Fiorria").transform.Rotate(90, 0, 0);
			GameObject.Find("Lorgwinn").transform.Rotate(0, 180, 0);
			var enemy = Make("enemy");
			enemy.tag = "bruno";
			enemy.transform.position = new Vector3(5, 0, 43.5f);
			Make("Gars", typeof(Gears)).GetComponent<Gears>().camera1 = camera;
			Make("finish", typeof(finish)).transform.position = new Vector3(0, 0, 43.5f - 150);
			Make("starter", typeof(EnemyBehaviour));
			Make("carGo", typeof(carGo));
			foreach (var flag in new[] { "isRpm", "isLRpm", "isRRpm", "isDShift" })
				typeof(Textures).GetField(flag).SetValue(Make(flag, typeof(GUITexture), typeof(Textures)).GetComponent<Textures>(), true);
		} else if (level == 4) {
			Make("rezultat", typeof(Renderer));
		}
	}

	// An object of the level; every empty Texture2D, Font and AudioClip field gets a blank placeholder named after the field.
	static GameObject Make(string name, params Type[] parts) {
		var o = new GameObject(name);
		foreach (var c in parts.Select(o.AddComponent))
			foreach (var f in c.GetType().GetFields().Where(f => new[] { typeof(Texture2D), typeof(Font), typeof(AudioClip) }.Contains(f.FieldType) && f.GetValue(c) == null)) {
				var art = (UnityEngine.Object)Activator.CreateInstance(f.FieldType);
				art.name = f.Name;
				f.SetValue(c, art);
			}
		return o;
	}
}
