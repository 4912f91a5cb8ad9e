/*
 * A magnet that turns on and off every 1.5 s, starting on, and aims at the player's body every
 * frame. While on, it shows its field sprite and loops its sound. It also pulls any rigidbody
 * staying in its trigger toward itself unless the player is warping or bubbled, and the field
 * brightens during the pull.
 */
using UnityEngine;

[System.Serializable]
public class Magnet : MonoBehaviour {

	public SpriteRenderer field;
	private float timer;
	private bool isActive;

	public void Start(){
		this.timer = Time.time + 1.5f;
		this.isActive = true;
		Vector3 rotZ = transform.eulerAngles;
		// This random angle is overwritten by the aim in the first Update.
		rotZ.z = Random.Range(0, 360f);
		transform.eulerAngles = rotZ;
	}

	public void Update () {
		float alpha;
		if( this.isActive ) {
			alpha = 0.36f;
			Color color = this.field.color;
			color.a = alpha;
			this.field.color = color;
			if( !this.audio.isPlaying ) this.audio.Play();
		} else {
			if( this.audio.isPlaying ) this.audio.Stop();
		}
			
		// A horizontal distance of 0 gives (0+1)/6, so alpha is about 0.83; at 5 units or more the
		// magnet is silent.
		alpha = Mathf.Lerp(1, 0, (Mathf.Abs( this.transform.position.x - Globals.player.body.transform.position.x ) + 1)/6);
		this.audio.volume = Mathf.Lerp( 0.6f, 0, (Mathf.Abs( this.transform.position.y ) - 5) / 2 ) * alpha;

		if( Time.time > this.timer ) {
			this.isActive = !this.isActive;
			if( !this.isActive ) {
					Color color = this.field.color;
					color.a = 0;
					this.field.color = color;
			}
			this.timer = Time.time + 1.5f;
		}

		Vector3 rotZ = transform.eulerAngles;
		// The angle between straight down and the player-to-magnet vector, signed by which side of
		// the player the magnet is on.
		rotZ.z = Vector2.Angle( -Vector2.up, (transform.position - Globals.player.body.transform.position)) * Mathf.Sign( transform.position.x - Globals.player.body.transform.position.x );
		transform.eulerAngles = rotZ;
	}

	public void OnTriggerStay2D( Collider2D col ){
		if( this.isActive && col.rigidbody2D && !Globals.player.warpFlag && !Globals.player.bubbleFlag ) {
			float speed = 20;
			// The pull factor moves from 20 at the centre to 5 at 2.5 units or more. At 1.25 units
			// the factor is 12.5, giving a force of about 15.6.
			col.rigidbody2D.AddForce( Vector2.Lerp ( (transform.position - col.transform.position)*speed, (transform.position - col.transform.position)*(speed/4 ), Vector2.Distance( transform.position, col.transform.position )/2.5f ));
			float alpha = 0.9f;
			Color color = this.field.color;
			color.a = alpha;
			this.field.color = color;
		}
	}
}
