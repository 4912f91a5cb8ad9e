/*
 * Explodes on collision with layer 8 unless the player is warping, in a bubble or the game is
 * over; Explode spawns a scaled explosion, may kill the player and knock off the jetpack, then
 * destroys the bomb. Bombs also vanish below y -10 or once static Delete sets destroyFlag.
 */
using UnityEngine;

public class Bomb : MonoBehaviour {
	
	public static bool destroyFlag = false;
	
	void Start () {
		// Any newly started bomb clears the shared flag, so a Delete sweeps only bombs whose
		// Update sees the flag before then.
		Bomb.destroyFlag = false;
	}
	
	void Update () {
		if (transform.position.y < -10 || Bomb.destroyFlag) Destroy(gameObject);
	}
	
	void OnCollisionEnter2D (Collision2D col) {
		if (col.transform.root.gameObject.layer == 8 && !Globals.player.warpFlag && !Globals.player.bubbleFlag && Globals.gameState!=State.gameOver) Explode (true);
	}
	
	public void Explode (bool killPlayer) {
		GameObject explosion = Instantiate (Globals.data.prefabs.explosion,transform.position, Quaternion.identity) as GameObject;
		explosion.audio.pitch = Random.Range(0.8f,1);
		explosion.transform.localScale = new Vector3(2.5f,2.5f,1);
		//player death
		if (killPlayer || Vector2.Distance (Globals.player.ragdoll.bodyInfo.body.limb.transform.position, transform.position) < 1) {
			if (Globals.gameState!=State.gameOver) {
				Globals.player.Kill();
				((Ragdoll)Globals.player.GetComponent(typeof(Ragdoll))).bodyInfo.body.limb.AddForce (new Vector2(0,-100), ForceMode2D.Impulse);
				//disconnect jet
				Globals.player.jetpack.Disconnect();
				Globals.player.jetpack.rigidbody2D.AddForce (new Vector2(10,-5), ForceMode2D.Impulse);
			}
		}
		Destroy(gameObject);
	}
	//commit suicide function (bombs off-screen to remove false player kills)
	public static void Delete () {
		destroyFlag = true;
	}
}
