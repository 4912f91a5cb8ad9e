/*
 * Follows the generated rows, the parallax scenery and the fuel pickup through timed thrust. Every
 * asserted position is built on a scroll rate of 4 units a second.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The level, the scenery and the fuel pickup.
/// </summary>
public class LevelTests : Run {

	/// <summary>
	/// The platform lines' parents and the single obstacles.
	/// </summary>
	static Object[] Rows () {
		// The rows counted are the Motor objects with the default name, which are the platform
		// line parents, plus any Motor carrying a Pipe or MachineGun.
		return Object.FindObjectsOfType(typeof(Motor)).Cast<Motor>().Where(m => m.name == "New Game Object" || m.GetComponent<Pipe>() || m.GetComponent<MachineGun>()).ToArray();
	}

	[Fact]
	public void RowsComeEvery1_8SecondsScrollDownAndAreRemovedBelowTheScreen () {
		Do("play");
		Motor row = (Motor)Rows().Single();
		Do("hold up 2");
		Assert.Equal(2, Rows().Length);
		// Two seconds at 4 a second take the first row from 10 down to 2.
		Near(10 - 4 * 2, row.transform.position.y);
		Do("hold up 1.8");
		Assert.Equal(3, Rows().Length);
		Assert.All(Object.FindObjectsOfType(typeof(Platform)), p => Assert.NotNull(((Platform)p).metalPart[0].sprite));
		Do("hold up 1.8");
		// By 5.6 s the first row has scrolled below the screen and been destroyed.
		Assert.False(row);
		LevelGenerator generator = Globals.game.GetComponent<LevelGenerator>();
		int platforms = Count<Platform>(), fuel = Count<Fuel>();
		generator.CreateSimplePlatform(1);
		generator.CreateDoublePlatform();
		generator.CreateFuel();
		Do("wait 0.02");
		// Count matches the exact type only, so the simple and double platform calls together must
		// add two Platform objects.
		Assert.Equal(platforms + 2, Count<Platform>());
		Assert.Equal(fuel + 1, Count<Fuel>());
	}

	[Fact]
	public void SceneryLayersSpawnAndScrollWithParallax () {
		Do("play");
		Do("hold up 3");
		EnvMotor[] scenery = Object.FindObjectsOfType(typeof(EnvMotor)).Cast<EnvMotor>().Where(e => e.name == "New Game Object").ToArray();
		Assert.Contains(scenery, e => e.speedFactor >= 1.8f);
		Assert.Contains(scenery, e => e.speedFactor == 0.65f);
		EnvMotor background = scenery.Single(e => e.camScroll);
		EnvMotor bush = scenery.Last(e => e.speedFactor >= 1.8f);
		float y = bush.transform.position.y, backgroundY = background.transform.position.y;
		Do("hold up 0.5");
		// Each layer falls 4 times its speed factor per second. The background uses 0.4, and its x
		// follows the camera at two thirds.
		Near(y - 4 * bush.speedFactor * 0.5f, bush.transform.position.y, 0.05f);
		Near(backgroundY - 4 * 0.4f * 0.5f, background.transform.position.y, 0.05f);
		Near(Camera.main.transform.position.x / 1.5f, background.transform.position.x, 0.01f);
	}

	[Fact]
	public void FuelPickupAddsAQuarterUpToAFullTankThenFadesAndGoes () {
		Do("play");
		player.fuel = 0.5f;
		GameObject fuel = Place(Globals.data.prefabs.fuelBonus, torso.x, torso.y);
		Do("wait 0.05");
		Assert.Equal(0.75f, player.fuel);
		Assert.True(fuel.audio.isPlaying);
		Do("wait 0.1");
		Assert.True(fuel.transform.localScale.x > 2);
		Do("wait 0.3");
		Assert.False(fuel);
		player.fuel = 0.9f;
		Place(Globals.data.prefabs.fuelBonus, torso.x, torso.y);
		Do("wait 0.05");
		Assert.Equal(1, player.fuel);
	}
}
