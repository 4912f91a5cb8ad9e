using UnityEngine;

/// <summary>
/// The warp pickup: GrenadeBonus's pickup, sound and grow-and-fade, starting the warp instead.
/// </summary>
public class WarpBonus : GrenadeBonus {

	public override void Activate () {
		Moses.boost = true;
		Globals.player.ActivateWarp();
	}
}
