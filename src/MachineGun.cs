/*
 * A wall-mounted gun that alternates between firing for 1 s and pausing for 1.5 s. Start moves it
 * 2.82 units outward on its side, and on the left it also rotates it 180° about y and sets sign to
 * -1, so the shot always points toward the centre. While firing, each shot spawns a cosmetic
 * bullet and casts a 10-unit ray. The ray's hit decides the effect: exploding the jetpack, killing
 * the player on layer 8, pushing the body, spawning sparks or detonating a bomb on layer 12. The
 * static Bullet.hitPoint receives every ray result.
 */
using UnityEngine;

[System.Serializable]
public class MachineGun : MonoBehaviour {
	
	public Transform bulletEmitter;
	public GameObject smoke;
	public SpriteRenderer muzzleFlash;
	public Sprite[] muzzleFlashSprites;
	public LayerMask layerMask;
	public AudioSource audioShoot;
	public AudioSource audioBullets;

	private bool isActive;
	private float timer;
	private float shootTimer;
	private int sign;

	public void Start(){
		// The first burst starts 1.5 s after spawning.
		this.timer = Time.time + 1.5f;
		this.shootTimer = 0;
		sign = 1;
		if( this.transform.position.x < 0 ) {
			Vector3 rot = transform.eulerAngles;
			rot.y = 180;
			transform.eulerAngles = rot;

			Vector3 posX = transform.position;
			posX.x = this.transform.position.x - 2.82f;
			transform.position = posX;

			this.sign = -1;
		} else {
			Vector3 posX = transform.position;
			posX.x = this.transform.position.x + 2.82f;
			transform.position = posX;
		}
	}

	public void Update () {
		if( Time.time > this.timer ) {
			isActive = !isActive;
			if( isActive ) {
				this.muzzleFlash.enabled = true;
				smoke.SetActive( false );
			} else {
				this.muzzleFlash.enabled = false;
				smoke.SetActive( true );
			}
			this.timer = Time.time + 1;
			// Firing lasts 1 s and the pause lasts 1 + 0.5 = 1.5 s.
			if( !isActive ) this.timer += 0.5f;
		}

		if( isActive ) {
			// The difference of absolute x values over 6, clamped by Lerp. A gun at |x| = 5 with
			// the player at x = 2 gives 3/6, so alpha is 0.5.
			float alpha = Mathf.Lerp(1, 0, Mathf.Abs( Mathf.Abs (this.transform.position.x) - Mathf.Abs (Globals.player.body.transform.position.x))/6);
			// Full volume while |y| ≤ 5, fading to silent at |y| = 7. The bullet sound is not
			// scaled by alpha.
			this.audioShoot.volume = Mathf.Lerp( 0.4f, 0, (Mathf.Abs( this.transform.position.y ) - 5) / 2 ) * alpha;
			this.audioBullets.volume = Mathf.Lerp( 0.3f, 0, (Mathf.Abs( this.transform.position.y ) - 5) / 2 );
			if( !this.audioShoot.isPlaying ) this.audioShoot.Play();
			if( Time.time > this.shootTimer ) {
				GameObject newObj = (GameObject)Object.Instantiate( Globals.data.prefabs.bullet, bulletEmitter.position, Quaternion.identity );
				Vector3 posX = newObj.transform.position;
				posX.x = newObj.transform.position.x + Random.Range (-0.2f, 0.2f);
				newObj.transform.position = posX;
				// The bullet is parented to the gun and mirrored by sign so it travels the same
				// way as the ray.
				newObj.transform.parent = this.transform;

				Vector3 scale = newObj.transform.localScale;
				scale.x = newObj.transform.localScale.x * sign;
				newObj.transform.localScale = scale;

				((Bullet)newObj.GetComponent( typeof (Bullet))).sign = sign;

				// The integer range gives indices 0–3, so at least four sprites must be assigned.
				this.muzzleFlash.sprite = this.muzzleFlashSprites[ Random.Range(0, 4) ];

				float maxDistance = 10;
				RaycastHit2D hit =  Physics2D.Raycast( bulletEmitter.position, -Vector2.right*sign, maxDistance, layerMask);
				if( hit.rigidbody ){
					if( !this.audioBullets.isPlaying) this.audioBullets.Play();

					// The jetpack is found by collider name, and warp or bubble makes the player
					// immune to it.
					if( hit.collider.name.Equals("Jetpack") && !Globals.player.warpFlag && !Globals.player.bubbleFlag ){
						Jetpack jet = ((Jetpack) hit.collider.gameObject.GetComponent("Jetpack"));
						jet.Explode();
					} else if ( hit.rigidbody.gameObject.layer == 8 && Globals.gameState != State.gameOver && !Globals.player.warpFlag && !Globals.player.bubbleFlag && !hit.collider.name.Equals("Jetpack") ) {
						Globals.player.Kill();
					}

					float force = 200;
					// A force of 200 along the shot direction is applied at the hit point.
					if( !Globals.player.warpFlag && !Globals.player.bubbleFlag && hit.rigidbody ) hit.rigidbody.AddForceAtPosition ( -Vector2.right*sign*force, hit.point);
					Bullet.hitPoint = hit.point;

					if( !hit.collider.name.Equals("Jetpack") ) {
						if( hit.rigidbody.gameObject.layer != 8 || !Globals.player.warpFlag || Globals.player.bubbleFlag ){
							GameObject bulletSpark = (GameObject)Object.Instantiate( Globals.data.prefabs.bulletSpark, hit.point, Quaternion.identity );
							Vector3 sparkScale = bulletSpark.transform.localScale;
							sparkScale.x = bulletSpark.transform.localScale.x * sign;
							bulletSpark.transform.localScale = sparkScale;
						}
					}

					// Layer 12 bodies are expected to carry a Bomb component.
					if( hit.rigidbody && hit.rigidbody.gameObject.layer == 12 ){
						((Bomb)hit.rigidbody.gameObject.GetComponent(typeof(Bomb))).Explode( false );
					}
				} else {
					// With no hit, hitPoint is set 6 units toward the centre-facing side at y = 0.
					Bullet.hitPoint = new Vector2( -6*sign, 0);
					if( this.audioBullets.isPlaying ) this.audioBullets.Stop();
				}

				// Shots happen at most once per frame. At 60 fps (0.0167 s frames), the 0.02 s
				// wait passes every second frame, which gives about 30 shots per second.
				this.shootTimer = Time.time + 0.02f;
			}
		} else {
			if( this.audioShoot.isPlaying ) this.audioShoot.Stop();
			if( this.audioBullets.isPlaying ) this.audioBullets.Stop();
		}
	}
}
