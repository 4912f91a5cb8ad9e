/*
 * When a layer 8 collider enters and game.inProcess is false, kills the player unless the game is
 * over, then starts Reset.
 */
using UnityEngine;

public class BottomTrigger : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
	
	void OnTriggerEnter2D (Collider2D col) {
		if (col.gameObject.layer == 8 && !Globals.game.inProcess) {
			if (Globals.gameState!=State.gameOver) Globals.player.Kill();
			StartCoroutine(Globals.game.Reset());
		}
	}
}
