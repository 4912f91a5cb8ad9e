/*
 * A pickup that grants grenades when something on layer 8 touches it. It plays its sound, grows
 * and fades its sprite, and destroys itself once both the sound and the animation are done.
 */
using UnityEngine;

[System.Serializable]
public class GrenadeBonus : MonoBehaviour
{
    private bool isPicked = false;
    private float scaleTimer;
    private float startScale;

	public virtual void Start () {}
	
	public virtual void Update ()
    {
        if (isPicked)
        {
            // Scale goes from its size at pickup to 8 in 0.2 s, because the factor is elapsed time
            // times 5.
            this.transform.localScale = new Vector3(Mathf.Lerp(startScale, 8, (Time.time - scaleTimer) * 5f),
                Mathf.Lerp(startScale, 8, (Time.time - scaleTimer) * 5f), 1f);
            Color spriteColor = ((SpriteRenderer)this.GetComponent(typeof(SpriteRenderer))).color;
            spriteColor.a = Mathf.Lerp(1f, 0, (Time.time - scaleTimer) * 5f);
            ((SpriteRenderer)this.GetComponent(typeof(SpriteRenderer))).color = spriteColor;
        }
        // Destruction waits for the sound to end and for the 0.2 s animation to finish.
        if (isPicked && !this.audio.isPlaying && (Time.time - scaleTimer) * 5f > 1)
            Destroy(this.gameObject);
    }

    /// <summary>
    /// What the pickup gives; BubbleBonus and WarpBonus give theirs through the same pickup.
    /// </summary>
    public virtual void Activate()
    {
        Globals.player.ActivateGrenades();
    }

    public virtual void OnTriggerEnter2D(Collider2D col)
    {
        // The root object's layer is checked, so a collider on any child of the player counts;
        // isPicked blocks a second pickup.
        if (col.transform.root.gameObject.layer == 8 && Globals.gameState != State.gameOver && !isPicked)
        {
            Activate();
            this.audio.Play();
            Color spriteColor = ((SpriteRenderer)this.GetComponent(typeof(SpriteRenderer))).color;
            spriteColor.a = 0;
            ((SpriteRenderer)this.GetComponent(typeof(SpriteRenderer))).color = spriteColor;
            scaleTimer = Time.time;
            startScale = this.transform.localScale.x;
            isPicked = true;
        }
    }
}
