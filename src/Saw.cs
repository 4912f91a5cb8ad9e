using UnityEngine;

/// <summary>
/// A saw on a platform line: touching it tears the player's limbs off, unless he is warping or
/// shielded.
/// </summary>
public class Saw : MonoBehaviour {

	void OnTriggerEnter2D (Collider2D col) {
		if (col.transform.root.gameObject.layer == 8 && !Globals.player.warpFlag && !Globals.player.bubbleFlag && Globals.gameState!=State.gameOver) {
			Globals.player.KillFromSaw();
		}
	}
}
