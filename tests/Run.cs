using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the example's scene with a seeded Random and a PlayerPrefs file of its own,
/// and fails if any script threw while it ran.
/// </summary>
public abstract class Run : IDisposable {
	protected static readonly string prefs = Path.Combine(Path.GetTempPath(), "jetpack-tests-prefs.txt");

	protected Run () {
		File.Delete(prefs);
		Start(1);
	}

	protected static void Start (int seed) {
		PlayerPrefs.path = prefs;
		Scene.Build(seed);
		Engine.StartScene();
		Engine.Frame(1 / 60f);
	}

	public void Dispose () {
		Assert.Equal(0, Engine.errors);
	}

	protected static void Do (string command) {
		Assert.Null(Program.Command(command.Split(' ')));
	}

	protected static Player player { get { return Globals.player; } }
	protected static Vector2 torso { get { return player.body.transform.position; } }

	/// <summary>
	/// A prefab placed in the level, as the level generator would place it.
	/// </summary>
	protected static GameObject Place (GameObject prefab, float x, float y) {
		GameObject o = (GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity);
		o.transform.parent = Globals.levelTop.transform;
		return o;
	}

	protected static void Near (float expected, float actual, float tolerance = 0.3f) {
		Assert.InRange(actual, expected - tolerance, expected + tolerance);
	}

	protected static int Count<T> () {
		return UnityEngine.Object.FindObjectsOfType(typeof(T)).Count(o => o.GetType() == typeof(T));
	}
}
