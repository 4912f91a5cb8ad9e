/*
 * Drives the jetpack character. Update drains fuel while thrust input is held, ends the game once
 * when it runs out and mirrors the level to the indicator. FixedUpdate, only in the game state
 * with controls on, applies upward force and sets horizontal speed by Globals.controlType, sparing
 * the pull of nearby obstacle magnets. The shield bubble and a five-second warp run as coroutines
 * that undo their changes when their time ends.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Player : MonoBehaviour
{
		public Rigidbody2D body;
		float force;
		Vector2 startHit;
		bool charTurnFlag;
		bool resetVelFlag;
		public bool playerMoveTop;
		public bool playerMoveLeft;
		public bool playerMoveRight;
		public GameObject bubble;
		public bool bubbleFlag;
		public bool warpFlag;
		public float fuel;
		public FuelIndicator fuelIndicator;
		public Ragdoll ragdoll;
		public Jetpack jetpack;
		bool playerControls = false;
		bool isFuelEmpty = false;

		public virtual void Start ()
		{
    // Fuel starts full at 1, and controls stay off until SetPlayerControls turns them on.
    force = 200f;
    fuel = 1f;
    playerControls = false;
    isFuelEmpty = false;
				
		
		}
		
		public virtual void Update ()
		{
    // fuel is public and can be raised from outside, so it is capped at 1 first. The drain is 0.15
    // per second of held input, so a full tank lasts about 6.7 seconds; warp does not drain it.
    if (fuel > 1f) {
        fuel = 1f;
    }
    if (Globals.gameState == State.game) {
        if (Input.GetMouseButton(0) || Input.GetKey(KeyCode.UpArrow)) {
            if (!warpFlag) {
                fuel -= 0.15f * Time.deltaTime;
            }
        }
    }
    // isFuelEmpty lets this run only once, and the state check skips it if the game already ended;
    // fuel is pinned to 0 so the indicator shows no negative level.
    if (fuel < 0 && Globals.gameState != State.gameOver && !isFuelEmpty) {
        jetpack.Stop();
        Kill();
        fuel = 0;
        isFuelEmpty = true;
    }
    
	if (fuel != fuelIndicator.fuelLevel) {
        fuelIndicator.fuelLevel = fuel;
    }
	
		}
		
		public virtual void FixedUpdate ()
		{
    	if (Globals.gameState == State.game && playerControls) {
        // With control type 2 or during warp, playerMoveTop is recomputed each physics step from
        // the mouse button, and warp forces it on; otherwise it keeps the last value given to the
        // public field.
        if (Globals.controlType == 2 || warpFlag) {
            playerMoveTop = false;
            if (Input.GetMouseButton(0) || warpFlag) {
                playerMoveTop = true;
            }
        }
        GameObject[] obstacleMagnets = GameObject.FindGameObjectsWithTag("ObstacleMagnet");
        bool isObstacleMagnetInRange = false;
        for (int x = 0; x < obstacleMagnets.Length; x++) {
            // The magnet range of 2.5 units counts only while the shield is down and warp is off,
            // as the magnet pulls only then.
            if (Vector2.Distance(obstacleMagnets[x].transform.position, transform.position) < 2.5f && !warpFlag && !bubbleFlag) {
                isObstacleMagnetInRange = true;
            }
        }

        if (playerMoveTop || Input.GetKey(KeyCode.UpArrow)) {
            // On the first thrust step while falling, every part loses its vertical speed;
            // resetVelFlag blocks a repeat until thrust is released, and is set even when a nearby
            // magnet skips the reset.
            if (!resetVelFlag) {
                if (body.velocity.y < 0) {
                    if (!isObstacleMagnetInRange) {
                        ragdoll.bodyInfo.SetVelocityY(0);
                    }
                    resetVelFlag = true;
                }
            }
            Vector2 mouseAimVec = startHit - (Vector2) Input.mousePosition;
            float screenHalfX = (Screen.width / 2f);
            if (warpFlag) {
                // During warp the push drops to force / 1.3, about 154, and applies only while
                // vertical speed is under 0.5 and the body is below y 3.
                if (body.velocity.y < 0.5f) {
                    if (body.transform.position.y < 3f) {
                        body.AddForce(Vector2.up * force / 1.3f);
                    }
                }
            } else {
                body.AddForce(Vector2.up * force);
            }
            jetpack.Thrust(true);
            if (Globals.controlType == 1) {
                // Maps mouse x to -10 at the left edge, 0 at the centre and 10 at the right; on an
                // 800-pixel screen, x 600 gives (600 - 400) / 400 * 10 = 5.
                body.velocity = new Vector2((Input.mousePosition.x - screenHalfX) / screenHalfX * 10f, body.velocity.y);
            }
        } else {
            if (!isObstacleMagnetInRange) {
                body.velocity = new Vector2(0, body.velocity.y);
            }
            resetVelFlag = false;
            jetpack.Thrust(false);
        }

        if (Globals.controlType == 1) {
            // These run after the mouse mapping and replace it with a fixed 6; with both keys
            // held, right wins because it is assigned last.
            if (playerMoveLeft || Input.GetKey(KeyCode.LeftArrow)) {
                body.velocity = new Vector2(-6, body.velocity.y);
            }
            if (playerMoveRight || Input.GetKey(KeyCode.RightArrow)) {
                body.velocity = new Vector2(6, body.velocity.y);
            }
        }

        if (Globals.controlType == 2) {
            body.velocity = new Vector2(Input.acceleration.x * 32, body.velocity.y);
        }
    } 

	}
		
		public virtual void KillFromSaw ()
		{
    // The state is set before the ragdoll switch; the hinge joints on both shoulders and thighs
    // are then destroyed, which Unity carries out at the end of the frame.
    Globals.gameState = State.gameOver;
    ragdoll.SetRagdollState(1);
    Destroy(ragdoll.bodyInfo.shoulderL.limb.GetComponent(typeof(HingeJoint2D)));
    Destroy(ragdoll.bodyInfo.shoulderR.limb.GetComponent(typeof(HingeJoint2D)));
    Destroy(ragdoll.bodyInfo.thighL.limb.GetComponent(typeof(HingeJoint2D)));
    Destroy(ragdoll.bodyInfo.thighR.limb.GetComponent(typeof(HingeJoint2D)));
		
		}
		
		public virtual void Kill ()
		{
    Globals.gameState = State.gameOver;
    ragdoll.SetRagdollState(1);
		
		}
		
		public virtual void Hide ()
		{
    HideRoot(transform);
		
		}
		
		public virtual void HideRoot ( Transform root  )
		{
    // Walks every descendant depth first; the root's own renderer is not touched.
    foreach (Transform child in root) {
        var sprite = child.GetComponent(typeof(SpriteRenderer));
        if (sprite) {
            ((SpriteRenderer) sprite).enabled = false;
        }
        HideRoot(child);
    }
		
		}
		
		public virtual void Teleport ( Vector2 pos  )
		{
    TeleportRoot(transform, pos);
		
		}
		
		public virtual void TeleportRoot ( Transform root, Vector2 pos  )
		{
    // Every Rigidbody2D below the root, at any depth, is moved to the same point; the root's own
    // body is not included.
    foreach (Transform child in root) {
        var limb = child.GetComponent(typeof(Rigidbody2D));
        if (limb) {
            ((Rigidbody2D) limb).MovePosition(pos);
        }
        TeleportRoot(child, pos);
    }
		
		}
		
		public virtual void  ActivateBubble ( float t  )
		{
			    // Each call starts its own countdown, so with overlapping calls the first deadline
			    // to pass turns the bubble off.
			    bubbleFlag = true;
    bubble.SetActive(true);
    StartCoroutine(UpdateBubble(Time.time + t));
		}
		
		public virtual void SetPlayerControls ( int state  )
		{
		playerControls = Sys.IntToBool(state);
		
		}
		
		public virtual IEnumerator UpdateBubble ( float t  )
		{
    while (Time.time < t) {
        yield return null;
    }
    bubble.SetActive(false);
    bubbleFlag = false;
		
		}
		
		public virtual void ActivateGrenades ()
		{
    print("grenades Activated!");
    Globals.menu.btnGrenade.SetActive(true);	
		
		}
		
		public virtual void SetAnimatorState ( int state  )
		{
		((Animator) GetComponent(typeof(Animator))).enabled = Sys.IntToBool(state);
		
		}
		
		public virtual void PlayerPartsSetActive ( int state  )
		{
    print ("PartsSetActive In Player");
		ragdoll.PartsSetActive(Sys.IntToBool(state), !Sys.IntToBool(state), Sys.IntToBool(state));
		
		}
		
		public virtual void ActivateWarp ()
		{
    print("activate warp");
    StartCoroutine(UpdateWarp(Time.time + 5));	
		
		}
		
		public virtual void TakeOff ()
		{
		((Animator) GetComponent(typeof(Animator))).SetBool("idle", false);
		((Animator) GetComponent(typeof(Animator))).SetBool("takeoff", true);
		
		}
		
		/// <summary>
		/// Unlike Reset, this leaves idle false as well as takeoff.
		/// </summary>
		public virtual void ResetAnimator ()
		{
		((Animator) GetComponent(typeof(Animator))).SetBool("idle", false);
		((Animator) GetComponent(typeof(Animator))).SetBool("takeoff", false);
		
		}
		
		public virtual void StartThrust ()
		{
			    // A single push of the current force, independent of input and fuel; before Start
			    // runs force is still 0.
			    body.AddForce(Vector2.up * force);
		}
		
		public virtual IEnumerator UpdateWarp (float t)
		{
    // The speed saved here is restored at the end. Collisions between layers 8 and 10 stay off for
    // the whole warp and come back on at its end or in Reset.
    float oldGameSpeed = Globals.gameSpeed;
    float timer = Time.time;
    warpFlag = true;
    Physics2D.IgnoreLayerCollision(8, 10, true);
    if (Bomber.bomberFlag) {
        Bomber.lastBomber.WarpHide();
    }
    Bomb.Delete();
    while (Time.time < t) {
        print("update warp");
        // Lerp clamps, so the ease in settles on 12 and 0.1 and holds them until second 4; a
        // window of one second alone would leave them a frame short of those values.
        if (Time.time - timer < 4) {
            Globals.gameSpeed = Mathf.Lerp(oldGameSpeed, 12, Time.time - timer);
            Globals.levelLeft.transform.localScale = new Vector3(Mathf.Lerp(1, 0.1f, Time.time - timer), Globals.levelLeft.transform.localScale.y, Globals.levelLeft.transform.localScale.z);
            Globals.levelRight.transform.localScale = new Vector3(Mathf.Lerp(1, 0.1f, Time.time - timer), Globals.levelRight.transform.localScale.y, Globals.levelRight.transform.localScale.z);
        }
        // From second 4 the values ease back over one second; with a saved speed of 4, at 4.5
        // seconds speed is Lerp(12, 4, 0.5) = 8 and side scale 0.55. At exactly second 4 neither
        // branch runs.
        if (Time.time - timer > 4) {
            Globals.gameSpeed = Mathf.Lerp(12, oldGameSpeed, Time.time - timer - 4);
            Globals.levelLeft.transform.localScale = new Vector3(Mathf.Lerp(0.1f, 1, Time.time - timer - 4), Globals.levelLeft.transform.localScale.y, Globals.levelLeft.transform.localScale.z);
            Globals.levelRight.transform.localScale = new Vector3(Mathf.Lerp(0.1f, 1, Time.time - timer - 4), Globals.levelRight.transform.localScale.y, Globals.levelRight.transform.localScale.z);
        }
        yield return null;
    }
    // The loop's last frame falls just short of the end of the ease, so the speed and the sides
    // are set to where the ease ends.
    Globals.gameSpeed = oldGameSpeed;
    Globals.levelLeft.transform.localScale = new Vector3(1, Globals.levelLeft.transform.localScale.y, Globals.levelLeft.transform.localScale.z);
    Globals.levelRight.transform.localScale = new Vector3(1, Globals.levelRight.transform.localScale.y, Globals.levelRight.transform.localScale.z);

    // playerMoveTop is cleared because warp forced it on every physics step.
    warpFlag = false;
    playerMoveTop = false;
    Moses.boost =false;
    Physics2D.IgnoreLayerCollision(8, 10, false);
		
		}
		
		public virtual void Reset ()
		{
	transform.position = new Vector3(0.45f, transform.position.y, transform.position.z);
    transform.position = new Vector3(transform.position.x, -4.09f, transform.position.z);
    ((Animator) GetComponent(typeof(Animator))).SetBool("idle", true);
    ((Animator) GetComponent(typeof(Animator))).SetBool("takeoff", false);
    warpFlag = false;
    playerMoveTop = false;
    Moses.boost =false;
    Physics2D.IgnoreLayerCollision(8, 10, false);
		
		
		}
}
