/*
 * Drives the jetpack through Run's text commands and checks it by the torso's position, the nozzle
 * flame objects and the fuel gauge. Each test starts from the seeded scene that Run builds.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Flying and the fuel.
/// </summary>
public class FlightTests : Run {

	[Fact]
	public void ThrustLiftsAndTheControlsSteer () {
		Do("play");
		float y = torso.y;
		Do("hold up 1");
		Assert.True(torso.y > y + 0.5f);
		Assert.True(player.jetpack.nozzleFireLf.activeSelf);
		Assert.False(player.jetpack.nozzleFireIdleLf.activeSelf);
		float x = torso.x;
		// Up with left carries the torso about 3 units left in 0.5 s, and right alone brings it
		// back the same distance in the same time.
		Do("hold up+left 0.5");
		Near(x - 3, torso.x);
		Do("button right 0.5");
		Near(x, torso.x);
		Do("mouse 480");
		Do("hold up 0.3");
		Near(x + 3, torso.x);
		Do("wait 0.1");
		Assert.False(player.jetpack.nozzleFireLf.activeSelf);
		Assert.True(player.jetpack.nozzleFireIdleLf.activeSelf);
	}

	[Fact]
	public void TiltSteersInControlTypeTwoAndTheMouseThrusts () {
		Do("control 2");
		Do("play");
		Assert.False(Globals.menu.buttonsControlPanel.activeSelf);
		Do("tilt 0.25");
		float x = torso.x, y = torso.y;
		Do("hold mouse 0.5");
		Near(x + 4, torso.x);
		Assert.True(torso.y > y);
	}

	[Fact]
	public void FuelDrainsWhileThrustingAndAnEmptyTankKills () {
		Do("play");
		Do("hold up 2");
		// Two seconds of thrust leave 0.7 in the tank, and the gauge's height is 1.92 times the
		// fuel, so here it is 1.344.
		Assert.Equal(0.7f, player.fuel, 2);
		Assert.Equal(1.92f * 0.7f, player.fuelIndicator.transform.localScale.y, 2);
		Assert.False(player.fuelIndicator.lamp.activeSelf);
		player.fuel = 0.1f;
		Do("wait 0.1");
		Assert.True(player.fuelIndicator.lamp.activeSelf);
		// At fuel 0.1 the warning lamp is on and the gauge colour sits one tenth of the way from
		// red to dark green.
		Assert.Equal(Color.Lerp(Color.red, new Color(0, 0.5f, 0), 0.1f), player.fuelIndicator.GetComponent<SpriteRenderer>().color);
		Do("hold up+left 1");
		Assert.Equal(0, player.fuel);
		Assert.Equal(State.gameOver, Globals.gameState);
		Assert.False(player.jetpack.nozzleFireIdleLf.activeSelf);
		Assert.Equal(Globals.data.sounds.jetEngineEmpty, player.jetpack.flameSound.clip);
	}
}
