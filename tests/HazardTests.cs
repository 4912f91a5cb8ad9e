/*
 * Places hazard prefabs near the torso with Run's Place and judges each one by the game state, the
 * jetpack and counted objects. Several tests call Start(1) halfway through to rebuild the scene
 * for a second case. Time moves through Do's wait, or through Engine.Frame and Engine.Run where a
 * key must stay held or an object must be moved every frame.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The hazards, death and the debug keys. Most run with the level held still and
/// no gravity, so the player hovers where the hazard is placed.
/// </summary>
public class HazardTests : Run {

	/// <summary>
	/// gameSpeed is set after play because a started run has it at maxSpeed. With zero gravity the
	/// player stays where it was when the run began.
	/// </summary>
	static void Hover () {
		Physics2D.gravity = Vector2.zero;
		Do("play");
		Globals.gameSpeed = 0;
	}

	[Fact]
	public void MachineGunBurstKillsOrBlowsUpThePack () {
		Hover();
		MachineGun gun = Place(Globals.data.prefabs.machineGun, torso.x + 0.5f, torso.y).GetComponent<MachineGun>();
		// The burst lands between 1.4 s and 1.6 s after the gun is placed: the player survives the
		// first wait and is dead after the second.
		Do("wait 1.4");
		Assert.Equal(State.game, Globals.gameState);
		Do("wait 0.2");
		Assert.Equal(State.gameOver, Globals.gameState);
		Assert.True(player.jetpack);
		Assert.True(Count<Bullet>() > 0);
		Assert.True(gun.audioBullets.isPlaying);
		Do("wait 1.5");
		Assert.Equal(0, Count<Bullet>());

		// Second case: a gun placed just left of the torso and slightly above it destroys the
		// jetpack itself, which then tests false.
		Start(1);
		Hover();
		Place(Globals.data.prefabs.machineGun, -0.1f, torso.y + 0.15f);
		Do("wait 1.6");
		Assert.Equal(State.gameOver, Globals.gameState);
		Assert.False(player.jetpack);
	}

	[Fact]
	public void PipeShootsAcrossAndCrushes () {
		Hover();
		Place(Globals.data.prefabs.pipe, 1.5f, torso.y);
		Do("wait 0.3");
		Assert.Equal(State.gameOver, Globals.gameState);
		Assert.False(player.jetpack);
		Assert.True(Globals.game.inProcess);
	}

	[Fact]
	public void MagnetTurnsToThePlayerAndPulls () {
		Hover();
		float y = torso.y;
		Transform magnet = Place(Globals.data.prefabs.magnetPlatform, torso.x + 1, torso.y - 1.4f).transform.GetChild(3);
		// Out of reach on the other side: its sound follows the real horizontal gap.
		AudioSource far = Place(Globals.data.prefabs.magnetPlatform, -torso.x, torso.y + 3).transform.GetChild(3).audio;
		float x = torso.x;
		Do("wait 1");
		Near(45, magnet.eulerAngles.z, 5);
		Assert.True(torso.y < y - 0.1f);
		// No thrust and no shield: the pull sideways is not cancelled.
		Assert.True(torso.x > x + 0.2f);
		// The expected volume is 0.6, reduced linearly with the horizontal gap and reaching zero
		// at 6 units.
		Near(0.6f * (1 - (torso.x + x + 1) / 6), far.volume, 0.02f);
	}

	[Fact]
	public void BomberComesDownFollowsBombsAndLeaves () {
		GameObject bomber = Place(Globals.data.prefabs.bomber, 2, 10);
		Globals.gameSpeed = 4;
		Do("wait 2");
		Near(4, bomber.transform.position.y, 0.5f);
		Assert.True(Bomber.bomberFlag);
		// Held on the other side of the centre line, it drops nothing.
		for (int i = 0; i < 90; i++) {
			bomber.transform.position = new Vector3(-torso.x, bomber.transform.position.y, 0);
			Engine.Frame(1 / 60f);
		}
		Assert.Equal(0, Count<Bomb>());
		Do("wait 1");
		Near(torso.x, bomber.transform.position.x, 0.1f);
		Assert.Equal(1, Count<Bomb>());
		// It climbs away within 7.5 s more, is destroyed within 1.5 s after that, and the static
		// flag clears with it.
		Do("wait 7.5");
		Assert.True(bomber.transform.position.y > 4.5f);
		Do("wait 1.5");
		Assert.False(bomber);
		Assert.False(Bomber.bomberFlag);

		Start(1);
		bomber = Place(Globals.data.prefabs.bomber, 2, 10);
		Do("wait 0.1");
		bomber.GetComponent<Explosive>().Explode(0);
		Do("wait 0.1");
		Assert.False(Bomber.bomberFlag);
	}

	[Fact]
	public void BombExplodesOnTouchAndWhenShot () {
		Do("play");
		Place(Globals.data.prefabs.bomb, torso.x, torso.y + 1);
		Do("wait 0.5");
		Assert.Equal(0, Count<Bomb>());
		Assert.Equal(State.gameOver, Globals.gameState);
		Assert.Null(player.jetpack.transform.parent);

		Start(1);
		Hover();
		// Second case: the gun, 3 units above the hovering player, hits the bomb instead of the
		// player. A single explosion and a still-running game show this.
		GameObject bomb = Place(Globals.data.prefabs.bomb, torso.x + 1.5f, torso.y + 3);
		Place(Globals.data.prefabs.machineGun, torso.x + 0.5f, torso.y + 3);
		Do("wait 1.6");
		Assert.False(bomb);
		Assert.Equal(1, Count<AnimateAndDestroy>());
		Assert.Equal(State.game, Globals.gameState);
	}

	[Fact]
	public void SawKillsAndTearsTheLimbsOff () {
		Do("play");
		Place(Globals.data.prefabs.saw, torso.x, torso.y);
		Do("wait 0.05");
		Assert.Equal(State.gameOver, Globals.gameState);
		Rigidbody2D arm = player.ragdoll.bodyInfo.shoulderL.limb;
		// The saw cuts the left arm's joint but leaves the neck joint. The loose arm then drifts
		// more than 0.3 units farther off within 0.7 s.
		Assert.Null(arm.GetComponent<HingeJoint2D>());
		Assert.NotNull(player.ragdoll.bodyInfo.head.limb.GetComponent<HingeJoint2D>());
		float gap = Vector2.Distance(arm.position, torso);
		Do("wait 0.7");
		Assert.True(Vector2.Distance(arm.position, torso) > gap + 0.3f);
	}

	[Fact]
	public void FallingOffTheBottomKills () {
		Do("play");
		Do("wait 1");
		Assert.Equal(State.gameOver, Globals.gameState);
		Assert.True(Globals.game.inProcess);
	}

	[Fact]
	public void LeavingAPlatformZoneWhileFallingWithThrustStopsTheFall () {
		Do("play");
		Globals.gameSpeed = 0;
		Do("wait 0.3");
		// The key is set directly and time is advanced with Engine.Run, so up stays held across
		// the platform's placement and the velocity change.
		Input.SetKey(KeyCode.UpArrow, true);
		Engine.Run(0.3f);
		Vector2 head = player.ragdoll.bodyInfo.head.limb.position;
		Place(Globals.data.prefabs.platform, head.x, head.y + 0.4f);
		Engine.Run(0.05f);
		player.ragdoll.bodyInfo.SetVelocityY(-3);
		Engine.Run(0.1f);
		Near(0, player.body.velocity.y, 0.5f);
	}

	[Fact]
	public void DeathMakesARagdollAndTheDebugKeysWork () {
		Do("play");
		// space alone makes the ragdoll without ending the run. a then kills the player, and the
		// jetpack is thrown free of the body.
		Do("key space");
		HingeJoint2D neck = player.ragdoll.bodyInfo.head.limb.GetComponent<HingeJoint2D>();
		Assert.Equal(-30.3f, neck.limits.min);
		Assert.Equal(17.95f, neck.limits.max);
		Assert.False(player.body.isKinematic);
		Assert.False(player.body.fixedAngle);
		Do("key a");
		Assert.Equal(State.gameOver, Globals.gameState);
		Assert.Null(player.jetpack.transform.parent);
		Assert.Null(player.jetpack.GetComponent<HingeJoint2D>());
		float gap = Vector2.Distance(player.jetpack.transform.position, torso);
		Do("wait 0.5");
		Assert.True(Vector2.Distance(player.jetpack.transform.position, torso) > gap + 0.5f);
	}
}
