/*
 * When the head leaves a trigger on layer 10 or 13 while the player is falling with fuel left and
 * thrust on, it zeroes the ragdoll's vertical speed.
 */
using UnityEngine;

[System.Serializable]
public class Head : MonoBehaviour
{
    private Ragdoll ragdoll;
    private Player player;

	public virtual void Start ()
    {
        // Both components are read from the root, so the head must sit under an object that
        // carries them.
        ragdoll = (Ragdoll)this.transform.root.GetComponent(typeof(Ragdoll));
        player = (Player)this.transform.root.GetComponent(typeof(Player));
    }
	
	public virtual void Update () {}
	
	public virtual void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.layer == 10 || col.gameObject.layer == 13)
            if (player.fuel > 0)
                if (player.body.velocity.y < 0 && Globals.gameState != State.gameOver && Jetpack.thrustFlag)
                    ragdoll.bodyInfo.SetVelocityY(0);
    }
}
