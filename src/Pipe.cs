/*
 * Drives a pipe that shoots sideways at speed while armed, is clamped at a limit dist from its
 * start, then creeps back, stops near the far side of its start and re-arms. Pipes that start left
 * of zero are mirrored through sign. Warping stops horizontal motion. A trigger check kills the
 * player when the pipe is far out. Sounds play on release, and volumes fade with height.
 */
using UnityEngine;

public class Pipe : MonoBehaviour {
	public AudioSource scrapeSound;
	bool isCocked;
	bool oldIsCocked;
	/// <summary>
	/// 1 when the pipe starts at x &gt;= 0, otherwise -1; it flips every speed and limit below.
	/// </summary>
	int sign;
	public Transform pipeWall;
	float volume;
	public LayerMask layerMask;
	bool oldBubbleState;
	float startPos;
	float dist;
	
	void Start(){
		isCocked = true;
		oldIsCocked = true;
		volume = 1;
		
		sign = 1;
		startPos = transform.position.x;
		dist = 2.85f;
		
		if(startPos < 0){
			// Left-side pipes turn 180 degrees about y to face the other way.
			transform.eulerAngles = new Vector3(transform.eulerAngles.x, 180, transform.eulerAngles.z);
			sign = -1;
		}
	}


	void Update () {
	
		RaycastHit2D hit = Physics2D.Raycast(transform.position,-Vector2.right*sign,15,layerMask);
		bool ray = false;
		
		if(hit.collider)ray = true;
		
		if(!Globals.player.warpFlag){
		//If player is in pipe
		
		if(isCocked && !Globals.player.bubbleFlag){
			//Speed up the pipe
			volume = 1;
			rigidbody2D.velocity = new Vector2(-30*sign, rigidbody2D.velocity.y);
			if(scrapeSound.pitch < 1.1f)scrapeSound.pitch = 1.3f;
			// With sign 1 and startPos 5, the pipe moves left at 30 until x < 2.15, then is
			// clamped there and disarmed.
			if(sign > 0)if(rigidbody2D.position.x < startPos-dist){
				rigidbody2D.velocity = new Vector2(0, rigidbody2D.velocity.y);
				rigidbody2D.position = new Vector2(startPos-dist, rigidbody2D.position.y);
				
				//Released!
				isCocked = false;
			}
			if(sign < 0)if(rigidbody2D.position.x > startPos+dist){
				rigidbody2D.velocity = new Vector2(0, rigidbody2D.velocity.y);
				rigidbody2D.position = new Vector2(startPos+dist, rigidbody2D.position.y);
				
				//Released!
				isCocked = false;
			}
		} else {
			//Player is outside, the pipe is going home
			rigidbody2D.velocity = new Vector2(4*sign, rigidbody2D.velocity.y);
			if(scrapeSound.pitch > 1.2f)scrapeSound.pitch = 1;
			// With startPos 5 the return stops at 7.65; it re-arms only if bubbleFlag is off,
			// otherwise the scrape is muted.
			if(sign > 0)if(transform.position.x > startPos+dist-0.2f){
				rigidbody2D.velocity = new Vector2(0, rigidbody2D.velocity.y);
				transform.position = new Vector3(startPos+dist-0.2f, transform.position.y, transform.position.z);
				if(!Globals.player.bubbleFlag)isCocked = true;
				else {
					volume = 0;
				}
			}
			if(sign < 0)if(transform.position.x < startPos-dist+0.2f){
				rigidbody2D.velocity = new Vector2(0, rigidbody2D.velocity.y);
				transform.position = new Vector3(startPos-dist+0.2f, transform.position.y, transform.position.z);
				if(!Globals.player.bubbleFlag)isCocked = true;
				else {
					volume = 0;
				}
			}
		}
			
		} else {
			rigidbody2D.velocity = new Vector2(0, rigidbody2D.velocity.y);
		}
		
		//No matter what, keep this thing on top of the pipe!
		pipeWall.position = new Vector3(startPos, pipeWall.position.y, pipeWall.position.z);
		
		
		//Play a sound!
		if(oldIsCocked != isCocked){
			// The release sound plays only on the change to disarmed, not on re-arming.
			oldIsCocked = isCocked;
			if(!isCocked)audio.Play();
		}
		
		// t = (|y| - 5) / 2 is clamped, so volume is full up to |y| 5 and silent from |y| 7; |y| 6
		// gives half.
		scrapeSound.volume = Mathf.Lerp(volume,0,(Mathf.Abs(transform.position.y)-5)/2);
		audio.volume = Mathf.Lerp(1,0,(Mathf.Abs(transform.position.y)-5)/2);
		
		
	}
	
	void OnTriggerStay2D(Collider2D col){
		//Player needs to die!
		if(col.gameObject.layer == 8){
			// Kills only on layer 8, when the pipe is over 2.35 from its start and x has the
			// opposite sign to sign.
			if(!(Mathf.Abs(transform.position.x - startPos) <= dist - 0.5f)){
				if(Mathf.Sign(transform.position.x) == -sign && Globals.gameState != State.gameOver){
					//Death
					Globals.player.jetpack.Explode();
					Globals.player.ragdoll.PartsSetActive(true,true,false);
					Globals.player.Teleport(new Vector2(0,-10));
					Globals.gameState = State.gameOver;
				}
			}
		}
	}
	
}
