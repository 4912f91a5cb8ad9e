/*
 * A bomber descends at game speed, except while paused, until it reaches a bobbing hover height
 * near y 4. For 10 seconds it then tracks the player's x and drops bombs when roughly overhead,
 * before climbing away and destroying itself above y 10. Static bomberFlag is set while one lives,
 * and lastBomber holds the newest instance.
 */
using UnityEngine;

public class Bomber : MonoBehaviour {
	
	float bombTimer;
	float speed;
	//flags
	bool onPosition = false;
	float attackTimer;
	public static bool bomberFlag = false;
	public static Bomber lastBomber;
	
	void Start () {
		bombTimer = Time.time+3;
		speed = 10;
		
		Bomber.bomberFlag = true;
		Bomber.lastBomber = this;
	}
	
	void Update () {
		//attack
		if (onPosition && Time.time<attackTimer) {
			//position
			Vector2 pos;
			pos.x = Mathf.Lerp (transform.position.x, Globals.player.body.transform.position.x, Time.deltaTime*2.5f);
			// Hover height oscillates between 3.5 and 4.5.
			pos.y = 4+Mathf.Sin (Time.time*3)/2;
			rigidbody2D.position = pos;
			//bombs
			if (Mathf.Abs (transform.position.x - Globals.player.ragdoll.bodyInfo.body.limb.transform.position.x) < 0.5f && Time.time > bombTimer) {
				DropBomb();
				bombTimer = Time.time+Random.Range(2.5f,4);
			}	
		}
		
		//audio
		audio.volume = Mathf.Lerp(0.11f,0,(Mathf.Abs(transform.position.y)-5)/2);
	}
	
	void LateUpdate () {
		//moveset
		if (Globals.gameState != State.paused && !onPosition) {
			Vector2 velocity = rigidbody2D.velocity;
			velocity.y = -Globals.gameSpeed;
			rigidbody2D.velocity = velocity;
			if (transform.position.y < 4+Mathf.Sin (Time.time*3)/2) {
				Vector3 position = transform.position;
				position.y = 4+Mathf.Sin (Time.time*3)/2;
				transform.position = position;
				onPosition = true;
				attackTimer = Time.time+10;
			}
		} 
		if (Time.time > attackTimer && onPosition) {
			Vector2 velocity = rigidbody2D.velocity;
			velocity.y = Globals.gameSpeed;
			rigidbody2D.velocity = velocity;
			// Above y = 10 it is off-screen; OnDestroy then allows another bomber.
			if (transform.position.y>10) {
				Destroy (gameObject);
			}
		}
	}
	
	void DropBomb () {
		Instantiate(Globals.data.prefabs.bomb, transform.position, Quaternion.identity);
	}
	
	// However the bomber goes (flown off, blown up or cleared by a reset), another may come.
	void OnDestroy () {
		Bomber.bomberFlag = false;
	}
	
	//warp forced hide
	public void WarpHide() {
		// onPosition with an already expired attackTimer skips the descent and sends LateUpdate
		// straight into the climb-away branch.
		onPosition = true;
		attackTimer = Time.time-1;
	}
}
