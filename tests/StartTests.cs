/*
 * Starts the scene and then a run, and checks the menu, the world's bounds, the player's launch
 * and the score that the distance gives.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The scene's start, the start of a run and the distance score.
/// </summary>
public class StartTests : Run {

	[Fact]
	public void SceneStartsInTheMenuWithTheBestScoreAndThePlayerStanding () {
		// Written before Start, so the rebuilt scene reads 123 and shows it padded to six digits.
		PlayerPrefs.SetInt("bestScore", 123);
		PlayerPrefs.Save();
		Start(1);
		Assert.Equal(-3, Globals.screenLeft, 3);
		Assert.Equal(3, Globals.screenRight, 3);
		Assert.Equal(5, Globals.screenTop, 3);
		Assert.Equal(-5, Globals.screenBottom, 3);
		Assert.True(Globals.menu.scrMain.activeSelf);
		Assert.Equal("000123", Globals.menu.bestScoreText.text);
		Engine.Run(1);
		Assert.Equal(-2.5f, Camera.main.transform.position.y);
		Assert.Equal(2.5f, Camera.main.orthographicSize);
		Assert.Equal(State.menu, Globals.gameState);
		Near(0.45f, torso.x, 0.001f);
		Near(-3.74f, torso.y, 0.001f);
	}

	[Fact]
	public void PlayStartsTheRunAndThePlayerTakesOff () {
		Do("play");
		Assert.False(Globals.menu.scrMain.activeSelf);
		Assert.True(Globals.game.distanceText.transform.parent.gameObject.activeSelf);
		Assert.True(Globals.menu.buttonsControlPanel.activeSelf);
		Assert.Equal(State.game, Globals.gameState);
		Assert.Equal(Globals.maxSpeed, Globals.gameSpeed);
		Assert.False(player.GetComponent<Animator>().enabled);
		Assert.False(player.body.isKinematic);
		Assert.True(player.body.collider2D.enabled);
		Assert.True(player.ragdoll.bodyInfo.head.limb.GetComponent<HingeJoint2D>().enabled);
		Do("hold up 2");
		Assert.True(torso.y > -2.5f);
		// Once flying, the camera widens to between 4.5 and 5 and follows the torso sideways.
		Assert.InRange(Camera.main.orthographicSize, 4.5f, 5);
		Near(torso.x, Camera.main.transform.position.x);
	}

	[Fact]
	public void DistanceGrowsFiveTimesTheSpeedEachSecond () {
		Do("play");
		Do("hold up 3.5");
		// At the scroll rate of 4, 3.5 s cover 14 units, and five times that is 70, shown padded
		// as 000070.
		Assert.Equal(70, Globals.score);
		Assert.Equal("000070", Globals.game.distanceText.text);
	}
}
