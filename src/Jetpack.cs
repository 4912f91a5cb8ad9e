/*
 * Runs the player's jetpack: it shows the flames and engine sound for thrusting or idling, and it
 * can be detached or blown up. Thrust is meant to be called every frame with whether thrust is on.
 * It switches between the full and idle nozzle flames and eases the flame scale, pitch and volume
 * toward fixed targets. Disconnect, which the A key also calls, kills the player and turns the
 * pack into a loose physics body that FixedUpdate then pushes along its own up axis. Explode kills
 * the player, knocks a nearby limb aside and destroys the pack, and Stop leaves only a one-shot
 * empty-engine sound.
 */
using UnityEngine;

[System.Serializable]
public class Jetpack : MonoBehaviour {
	
	public GameObject nozzleFireLf;
	public GameObject nozzleFireRt;
	public GameObject nozzleFireIdleLf;
	public GameObject nozzleFireIdleRt;
	public AudioSource flameSound;

	private bool isDisconnected;

	private bool oldThrustVal;
	private float thrustTimer;

	/// <summary>
	/// Static, so it is shared by every Jetpack; each Thrust call overwrites it with the latest
	/// value.
	/// </summary>
	public static bool thrustFlag;

	public void Start(){
	}

	public void Update () {
		if( Input.GetKeyDown (KeyCode.A )){
			Disconnect();
		}
	}

	public void FixedUpdate(){
		// The force is relative to the pack's rotation, so once the torque from Disconnect spins
		// it, the pack flies wherever its up axis points. It is applied on every physics step with
		// no limit.
		if( this.isDisconnected ) this.rigidbody2D.AddRelativeForce( Vector2.up*20);
	}

	public void Explode(){
		GameObject explosion = (GameObject)Instantiate( Globals.data.prefabs.explosion, this.transform.position, Quaternion.identity );
		explosion.audio.clip = Globals.data.sounds.explosionSmall;
		explosion.audio.Play();
		explosion.audio.pitch = Random.Range( 0.9f, 1.1f );

		if( Globals.gameState != State.gameOver ) Globals.player.Kill();

		// Only a limb within 1 unit of the blast gets the leftward impulse of 50.
		if( Vector2.Distance( Globals.player.ragdoll.bodyInfo.body.limb.transform.position, this.transform.position ) < 1) Globals.player.ragdoll.bodyInfo.body.limb.AddForce (new Vector2 (-50, 0), ForceMode2D.Impulse);
		Destroy(this.gameObject);
	}

	public void Disconnect(){
		// The kill happens on every call, but detaching is guarded by isDisconnected, so it runs
		// only once.
		if( Globals.gameState != State.gameOver ) Globals.player.Kill();

		if( !this.isDisconnected ){
			this.transform.parent = null;
			this.rigidbody2D.isKinematic = false;
			// With the parent cleared and the body no longer kinematic, removing the hinge leaves
			// the pack to fall and spin freely.
			Destroy (this.gameObject.GetComponent( typeof(HingeJoint2D) ));
			this.rigidbody2D.AddTorque (-10 );
			this.isDisconnected = true;
		}
	}

	public void Thrust( bool val ){
		if (this.oldThrustVal != val) this.thrustTimer = Time.time;

		float speed = 10;

		if( val ){
			thrustFlag = true;
			if( !this.nozzleFireLf.activeSelf) this.nozzleFireLf.SetActive( true );
			if( !this.nozzleFireRt.activeSelf) this.nozzleFireRt.SetActive( true );
			if( this.nozzleFireIdleLf.activeSelf) this.nozzleFireIdleLf.SetActive( false );
			if( this.nozzleFireIdleRt.activeSelf) this.nozzleFireIdleRt.SetActive( false );
			// The lerp factor deltaTime*10 is about 0.167 at 60 fps, so a scale of 1 grows to 1 +
			// 5*0.167 ≈ 1.83 on the first frame and keeps closing in on 6.
			this.nozzleFireLf.transform.localScale = Vector3.Lerp( this.nozzleFireLf.transform.localScale, new Vector3( 6, 6, 1 ), Time.deltaTime*speed );
			this.nozzleFireRt.transform.localScale = Vector3.Lerp( this.nozzleFireRt.transform.localScale, new Vector3( 6, 6, 1 ), Time.deltaTime*speed );
			this.flameSound.audio.pitch = Mathf.Lerp( this.flameSound.audio.pitch, 1, Time.deltaTime*speed );
			this.flameSound.audio.volume = Mathf.Lerp( this.flameSound.audio.volume, 1, Time.deltaTime*speed );
		} else {
			thrustFlag = false;
			if( this.nozzleFireLf.activeSelf) this.nozzleFireLf.SetActive( false );
			if( this.nozzleFireRt.activeSelf) this.nozzleFireRt.SetActive( false );
			if( !this.nozzleFireIdleLf.activeSelf) this.nozzleFireIdleLf.SetActive( true );
			if( !this.nozzleFireIdleRt.activeSelf) this.nozzleFireIdleRt.SetActive( true );
			// The scale snaps back to 1 so the next thrust grows the flame from small again; the
			// idle sound eases toward pitch 0.85 and volume 0.6.
			this.nozzleFireLf.transform.localScale = new Vector3( 1, 1, 1 );
			this.nozzleFireRt.transform.localScale = new Vector3( 1, 1, 1 );
			this.flameSound.audio.pitch = Mathf.Lerp( this.flameSound.audio.pitch, 0.85f, Time.deltaTime*speed );
			this.flameSound.audio.volume = Mathf.Lerp( this.flameSound.audio.volume, 0.6f, Time.deltaTime*speed );
		}
	}

	public void Stop(){
		nozzleFireLf.SetActive( false );
		nozzleFireRt.SetActive( false );
		nozzleFireIdleLf.SetActive( false );
		nozzleFireIdleRt.SetActive( false );
		// The looping flame clip is swapped for the empty-engine clip played once.
		this.flameSound.audio.clip = Globals.data.sounds.jetEngineEmpty;
		this.flameSound.volume = 0.4f;
		this.flameSound.loop = false;
		this.flameSound.Play();
	}
}
