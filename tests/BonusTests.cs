/*
 * Three tests each start a run with Do("play"), put a bonus prefab on the torso with Place,
 * advance with wait or hold commands, and then assert on the player's flags, the menu, Globals and
 * which objects survive. Asserting False on a GameObject or component uses the engine's bool
 * conversion, which reads false once the object is destroyed. That is how the tests check that the
 * grenade, the hazards and the bomber are gone.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The grenade, the bubble shield and the warp.
/// </summary>
public class BonusTests : Run {

	[Fact]
	public void GrenadeFliesToTheCentreFlashesAndBlowsUpTheHazards () {
		Do("play");
		Assert.NotNull(Program.Command(new[] { "grenade" }));
		Place(Globals.data.prefabs.grenadeBonus, torso.x, torso.y);
		Do("wait 0.05");
		Assert.True(Globals.menu.btnGrenade.activeSelf);
		GameObject gun = Place(Globals.data.prefabs.machineGun, 1, 4);
		GameObject bomb = Place(Globals.data.prefabs.bomb, -1, 4);
		Do("grenade");
		Assert.False(Globals.menu.btnGrenade.activeSelf);
		Grenade grenade = (Grenade)Object.FindObjectsOfType(typeof(Grenade))[0];
		Do("wait 0.9");
		Near(2.2f, grenade.transform.position.y, 0.2f);
		Assert.True(grenade.flash.enabled);
		Do("wait 0.5");
		Assert.False(grenade);
		Assert.False(gun);
		Assert.False(bomb);
		Assert.Equal(2, Count<AnimateAndDestroy>());
	}

	[Fact]
	public void BubbleShieldsThePlayerForItsTime () {
		Do("play");
		// With zero gravity the physics step adds no downward speed, so bodies keep the heights
		// they were placed at unless something else moves them.
		Physics2D.gravity = Vector2.zero;
		Place(Globals.data.prefabs.bubbleBonus, torso.x, torso.y);
		Do("wait 0.05");
		Assert.True(player.bubbleFlag);
		Assert.True(player.bubble.activeSelf);
		Globals.gameSpeed = 0;
		Place(Globals.data.prefabs.saw, torso.x, torso.y);
		Place(Globals.data.prefabs.bomb, torso.x, torso.y + 0.5f);
		Place(Globals.data.prefabs.pipe, torso.x + 1, torso.y);
		Place(Globals.data.prefabs.machineGun, torso.x, torso.y);
		Do("wait 3");
		Assert.Equal(State.game, Globals.gameState);
		Assert.True(player.jetpack);
		Do("wait 4");
		Assert.False(player.bubbleFlag);
		Assert.False(player.bubble.activeSelf);
	}

	[Fact]
	public void WarpSpeedsUpSqueezesTheSidesAndSendsTheBomberAwayForFiveSeconds () {
		GameObject bomber = Place(Globals.data.prefabs.bomber, 0, 6);
		Do("play");
		Place(Globals.data.prefabs.bomb, 2, 4);
		Place(Globals.data.prefabs.warpBonus, torso.x, torso.y);
		Do("hold up 1.1");
		Assert.True(player.warpFlag);
		Near(12, Globals.gameSpeed, 0.01f);
		Near(0.1f, Globals.levelLeft.transform.localScale.x, 0.01f);
		Near(0.1f, Globals.levelRight.transform.localScale.x, 0.01f);
		Assert.Equal(1, player.fuel);
		// Layers 8 and 10 stop colliding during the warp; the check after the wait shows they
		// collide again once it ends.
		Assert.True(Physics2D.GetIgnoreLayerCollision(8, 10));
		Assert.Equal(0, Count<Bomb>());
		Assert.True(bomber.rigidbody2D.velocity.y > 0);
		Do("wait 4");
		Assert.False(player.warpFlag);
		Near(4, Globals.gameSpeed, 0.01f);
		Near(1, Globals.levelLeft.transform.localScale.x, 0.01f);
		Assert.False(Physics2D.GetIgnoreLayerCollision(8, 10));
		Assert.False(bomber);
	}
}
