using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The example: does the engine's part. It builds the scene, runs the frames at 60 a second and
/// takes typed commands, one a line, as the player's input; after each it prints what the screen
/// would show. Arguments: [seed] [PlayerPrefs file].
/// </summary>
public static class Program {

	public static void Main (string[] args) {
		PlayerPrefs.path = args.Length > 1 ? args[1] : "PlayerPrefs.txt";
		Scene.Build(args.Length > 0 ? int.Parse(args[0]) : System.Environment.TickCount);
		Engine.StartScene();
		Engine.Frame(1 / 60f);
		Console.WriteLine(Status());
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit") {
			if (line.Trim() == "") continue;
			string answer = Command(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries));
			if (answer != null) Console.WriteLine(answer);
			Console.WriteLine(Status());
		}
	}

	/// <summary>
	/// Carries out one command; returns what it has to say, or null.
	/// </summary>
	public static string Command (string[] words) {
		Globals globals = (Globals)GameObject.Find("GameController").GetComponent(typeof(Globals));
		switch (words[0]) {
			case "play": return Click("Canvas/Main/Play", Globals.menu.Play);
			case "pause": return Click("Canvas/DistancePanel/Pause", Globals.menu.Pause);
			case "resume": return Click("Canvas/PauseScreen/Resume", Globals.menu.Resume);
			case "home": return Click("Canvas/PauseScreen/Home", Globals.menu.Home);
			case "grenade": return Click("Canvas/Grenade", globals.PlayerThrowGrenade);
			case "sound": return Click("Canvas/Main/Sound", () => Globals.menu.SetSound(int.Parse(words[1])));
			case "control": return Click("Canvas/Main/Control", () => Globals.menu.SetControlType(int.Parse(words[1])));
			case "wait": Engine.Run(float.Parse(words[1])); return null;
			case "mouse": Input.mousePosition.x = float.Parse(words[1]); return null;
			case "tilt": Input.acceleration.x = float.Parse(words[1]); return null;
			case "key":
				KeyCode key = words[1] == "a" ? KeyCode.A : KeyCode.Space;
				Input.SetKey(key, true);
				Engine.Frame(1 / 60f);
				Input.SetKey(key, false);
				return null;
			case "hold":
				string[] keys = words[1].Split('+');
				Hold(keys, true);
				Engine.Run(float.Parse(words[2]));
				Hold(keys, false);
				return null;
			case "button":
				// A touch on an on-screen button also holds the mouse button, as on a touch screen.
				string name = char.ToUpper(words[1][0]) + words[1].Substring(1);
				Action<bool> press = name == "Up" ? globals.PlayerMoveTop : name == "Left" ? (Action<bool>)globals.PlayerMoveLeft : globals.PlayerMoveRight;
				string shown = Click("Canvas/ControlButtons/" + name, () => { press(true); Input.SetMouseButton(true); });
				if (shown != null) return shown;
				Engine.Run(float.Parse(words[2]));
				press(false);
				Input.SetMouseButton(false);
				return null;
			default: return "unknown command: " + words[0];
		}
	}

	static void Hold (string[] keys, bool down) {
		foreach (string key in keys) {
			if (key == "mouse") Input.SetMouseButton(down);
			else Input.SetKey(key == "up" ? KeyCode.UpArrow : key == "left" ? KeyCode.LeftArrow : KeyCode.RightArrow, down);
		}
	}

	/// <summary>
	/// A click reaches its handler only while its button is shown; the frame it lands in runs.
	/// </summary>
	static string Click (string button, Action handler) {
		if (!GameObject.Find(button)) return "not shown: " + button;
		handler();
		Engine.Frame(1 / 60f);
		return null;
	}

	/// <summary>
	/// One line of what the screen would show.
	/// </summary>
	public static string Status () {
		Menu menu = Globals.menu;
		Player player = Globals.player;
		Camera camera = Camera.main;
		string[] screens = { "main", "pause", "hud", "buttons", "grenade", "fader" };
		GameObject[] shown = { menu.scrMain, menu.scrPause, Globals.game.distanceText.transform.parent.gameObject, menu.buttonsControlPanel, menu.btnGrenade, Globals.game.screenFader.gameObject };
		string state = new[] { "menu", "game", "paused", "gameOver", "startAnim" }[Globals.gameState];
		return string.Format("t={0:0.00} state={1} distance={2} fuel={3:0.00} lamp={4} torso={5} camera={6} size={7:0.00} shown=[{8}] best={9} warp={10} bubble={11} speed={12:0.0} sound={13} | {14}",
			Time.time, state, shown[2].activeSelf ? Globals.game.distanceText.text : "hidden", player.fuel, player.fuelIndicator.lamp.activeSelf ? "on" : "off",
			(Vector2)player.body.transform.position, (Vector2)camera.transform.position, camera.orthographicSize,
			string.Join(",", screens.Where((s, i) => shown[i].activeSelf)), menu.bestScoreText.text, player.warpFlag ? "on" : "off", player.bubbleFlag ? "on" : "off",
			Globals.gameSpeed, AudioListener.volume, Counts());
	}

	static string Counts () {
		var kinds = new[] { typeof(Platform), typeof(Saw), typeof(Magnet), typeof(Pipe), typeof(MachineGun), typeof(Bomber), typeof(Bomb), typeof(Bullet), typeof(Fuel), typeof(GrenadeBonus), typeof(BubbleBonus), typeof(WarpBonus), typeof(Grenade), typeof(AnimateAndDestroy), typeof(EnvMotor) };
		return string.Join(" ", kinds.Select(k => k.Name + "=" + GameObject.FindObjectsOfType(k).Count(o => o.GetType() == k)));
	}
}
