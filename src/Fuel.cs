/*
 * On a layer 8 trigger outside game over, adds 0.25 to the player's fuel, capped at 1, adds 0.25
 * to static threshold and plays a random pickup clip at a random pitch. The pickup then grows to
 * scale 8 and fades out over 0.2 s, destroying itself once both the animation and the sound are
 * done.
 */
using UnityEngine;

public class Fuel : MonoBehaviour {
	
	bool isPicked = false;
	float scaleTimer;
	public static float threshold = 0;
	float startScale;
	
	void Start () {
	
	}
	
	void Update () {
		//picking animation
		if (isPicked) {
			//scale
			float scale = Mathf.Lerp(startScale,8,(Time.time-scaleTimer)*5);
			transform.localScale = new Vector3(scale,scale,1);
			//alpha
			float alpha = Mathf.Lerp(1,0,(Time.time-scaleTimer)*5);
			Color spriteColor = ((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).color;
			spriteColor.a = alpha;
			((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).color = spriteColor;
		}
		//destroy
		if (isPicked && !audio.isPlaying && (Time.time-scaleTimer)*5 > 1) Destroy(gameObject);
	}
	
	void OnTriggerEnter2D (Collider2D col) {
		//get fuel
		if (col.transform.root.gameObject.layer == 8 && Globals.gameState!=State.gameOver  && !isPicked) {
			audio.clip = Globals.data.sounds.fuelBonus[Random.Range(0,Globals.data.sounds.fuelBonus.Length)];
			audio.pitch = Random.Range(0.7f,1.1f);
			audio.Play ();
			Globals.player.fuel = Globals.player.fuel+0.25f;
			threshold+=0.25f;
			// Fuel at 0.9 becomes 1.15 and clamps to 1, while threshold still rises by the full
			// 0.25.
			if (Globals.player.fuel>1) Globals.player.fuel = 1;
			//start animation params
			Color pickColor = ((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).color;
			pickColor.a = 0;
			((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).color = pickColor;
			scaleTimer = Time.time;
			startScale = transform.localScale.x;
			isPicked = true;
		}
	}
}
