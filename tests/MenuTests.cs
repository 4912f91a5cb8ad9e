/*
 * Plays runs to their end and checks what the game writes back. This covers the fade and the
 * rebuilt menu after death, the best score in memory and in the prefs file, pause and home, and
 * the sound and control settings kept across a restart with Start.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The reset after death, pause and home, the settings and the best score.
/// </summary>
public class MenuTests : Run {

	[Fact]
	public void ResetAfterDeathFadesSavesTheBestScoreAndRebuildsTheMenu () {
		// Kept from before play so the test can later see this Player destroyed and a new one
		// built.
		Player dead = player;
		Do("play");
		Do("hold up 1");
		Do("wait 2");
		int score = Globals.score;
		Assert.True(score > 20);
		// Two seconds after thrust stops, the run is over and the fader is more than half opaque.
		// Two seconds more and the menu is back.
		Assert.True(Globals.game.screenFader.gameObject.activeSelf);
		Assert.True(Globals.game.screenFader.color.a > 0.5f);
		Do("wait 2");
		Assert.False(Globals.game.screenFader.gameObject.activeSelf);
		Assert.False(dead);
		Assert.Equal("Player", player.name);
		Near(-3.74f, torso.y, 0.001f);
		Assert.Equal(State.menu, Globals.gameState);
		Assert.Equal(0, Globals.gameSpeed);
		Assert.True(Globals.menu.scrMain.activeSelf);
		Assert.False(Globals.game.distanceText.transform.parent.gameObject.activeSelf);
		Assert.Equal(Sys.NormalizeTextScore(score.ToString()), Globals.menu.bestScoreText.text);
		Assert.Equal(0, Globals.levelLeft.transform.childCount + Globals.levelRight.transform.childCount);
		Assert.Equal(3, Globals.levelTop.transform.childCount);
		Assert.Equal(Globals.levelTop.transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>(), Globals.menu.playerShadow);
		PlayerPrefs.path = prefs;
		Assert.Equal(score, PlayerPrefs.GetInt("bestScore"));

		// A shorter second run must not lower the stored best score.
		Do("play");
		Do("hold up 0.5");
		Do("wait 4");
		Assert.Equal(State.menu, Globals.gameState);
		Assert.Equal(score, Globals.bestScore);
	}

	[Fact]
	public void PauseStopsTimeResumeCarriesOnAndHomeGoesBackToTheMenu () {
		// Before play the pause button is hidden, so the command reports that instead of returning
		// null.
		Assert.Equal("not shown: Canvas/DistancePanel/Pause", Program.Command(new[] { "pause" }));
		Do("play");
		Do("hold up 1");
		Do("pause");
		Assert.Equal(State.paused, Globals.gameState);
		Assert.True(Globals.menu.scrPause.activeSelf);
		Assert.Equal(0, AudioListener.volume);
		string distance = Globals.game.distanceText.text;
		Vector2 position = torso;
		float time = Time.time;
		Do("wait 1");
		Assert.Equal(time, Time.time);
		Assert.Equal(distance, Globals.game.distanceText.text);
		Assert.Equal(position, torso);
		Do("resume");
		Assert.Equal(State.game, Globals.gameState);
		Assert.Equal(1, AudioListener.volume);
		Do("hold up 0.5");
		Assert.True(Globals.score > 20);
		int score = Globals.score;
		Do("pause");
		Do("home");
		Assert.False(Globals.menu.scrPause.activeSelf);
		Do("wait 2.5");
		Assert.Equal(State.menu, Globals.gameState);
		Assert.Equal(score, Globals.bestScore);
	}

	[Fact]
	public void SettingsAreStoredAndReadAtStart () {
		Assert.Equal(Globals.defaultSound, Globals.sound);
		Assert.Equal(Globals.defaultControlType, Globals.controlType);
		Assert.Equal(1, AudioListener.volume);
		Do("sound 0");
		Do("control 2");
		Assert.Equal(0, AudioListener.volume);
		// Start keeps the prefs file, which only the Run constructor deletes, so the settings
		// survive the restart.
		Start(1);
		Assert.Equal(0, Globals.sound);
		Assert.Equal(2, Globals.controlType);
		Assert.Equal(0, AudioListener.volume);
		Do("play");
		Assert.False(Globals.menu.buttonsControlPanel.activeSelf);
		Do("wait 4");
		Assert.Equal(0, AudioListener.volume);
		Do("control 1");
		Do("play");
		Assert.True(Globals.menu.buttonsControlPanel.activeSelf);
	}
}
