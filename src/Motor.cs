using UnityEngine;

/// <summary>
/// Scrolls a platform row, obstacle or pickup down with the game speed, as EnvMotor does for the
/// scenery, and removes it below the screen. Only the vertical speed is set, so a Pipe can still
/// drive its own horizontal speed.
/// </summary>
public class Motor : MonoBehaviour {

	void Update () {
		if (Globals.gameState != State.paused) {
			Vector2 velocity = rigidbody2D.velocity;
			velocity.y = -Globals.gameSpeed;
			rigidbody2D.velocity = velocity;
		}
		//removal
		if (transform.position.y<-12) Destroy(gameObject);
	}
}
