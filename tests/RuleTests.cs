/*
 * Checks small rules directly: the values Sys's helpers return, that an Explosive waits out its
 * delay, and that pause has no effect once the run has ended.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the game rests on: Sys's helpers, an Explosive's delay and the pause's guard.
/// </summary>
public class RuleTests : Run {

	[Fact]
	public void SysHelpersKeepTheirRules () {
		Assert.False(Sys.IntToBool(0));
		Assert.True(Sys.IntToBool(-1));
		// A hundred draws of RandomSign must give -1 and 1 and nothing else.
		int[] signs = Enumerable.Range(0, 100).Select(i => Sys.RandomSign()).Distinct().OrderBy(s => s).ToArray();
		Assert.Equal(new[] { -1, 1 }, signs);
		// Scores are padded with zeros to six digits.
		Assert.Equal("001234", Sys.NormalizeTextScore("1234"));
	}

	[Fact]
	public void ExplosiveGoesOffOnlyAfterItsDelay () {
		GameObject saw = Place(Globals.data.prefabs.saw, 1, 1);
		saw.GetComponent<Explosive>().Explode(0.5f);
		// With a 0.5 s delay, the saw is still there at 0.4 s and gone by 0.6 s.
		Do("wait 0.4");
		Assert.True(saw);
		Assert.Equal(0, Count<AnimateAndDestroy>());
		Do("wait 0.2");
		Assert.False(saw);
		AnimateAndDestroy explosion = (AnimateAndDestroy)Object.FindObjectsOfType(typeof(AnimateAndDestroy)).Single();
		Near(1, explosion.transform.position.x, 0.01f);
		Assert.Equal(Globals.data.sounds.explosionBig, explosion.audio.clip);
		Assert.True(explosion.audio.isPlaying);
	}

	[Fact]
	public void OnlyARunningGamePauses () {
		Do("play");
		Do("key a");
		Do("pause");
		Assert.Equal(State.gameOver, Globals.gameState);
		Assert.Equal(1, Time.timeScale);
		Assert.False(Globals.menu.scrPause.activeSelf);
	}
}
