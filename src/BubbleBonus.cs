using UnityEngine;

/// <summary>
/// The bubble pickup: GrenadeBonus's pickup, sound and grow-and-fade, shielding the player instead.
/// </summary>
public class BubbleBonus : GrenadeBonus {
	public float seconds = 7;

	public override void Activate () {
		Globals.player.ActivateBubble(seconds);
	}
}
