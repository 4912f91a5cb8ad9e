/*
 * Moves a thrown grenade toward the point (0, 2.2). On arrival it shows a brief flash, sets off
 * every Explosive in the scene and removes itself.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Grenade : MonoBehaviour
{
    public SpriteRenderer flash;
    private bool isBlinking = false;

	public virtual void Start () {}
	
	public virtual void Update ()
    {
	    // Each frame covers a share of the remaining distance, about 6.7% at 60 fps, so the
	    // grenade slows and never exactly arrives.
	    this.transform.position = Vector2.Lerp(this.transform.position, new Vector2(0, 2.2f), 4f * Time.deltaTime);
	    // Close enough counts as arrived; Update keeps running while Blink waits, so isBlinking
	    // starts Blink once.
	    if (Vector2.Distance(this.transform.position, new Vector2(0, 2.2f)) < 0.2f && !isBlinking) {
            isBlinking = true;
            StartCoroutine(Blink());
        }
    }
    public virtual IEnumerator Blink()
    {
        var timer = Time.time;
        flash.enabled = true;
        // The flash shows for 0.1 s before the explosions.
        while (Time.time < timer + 0.1f)
            yield return null;
        Explosive[] explosives = FindObjectsOfType(typeof(Explosive)) as Explosive[];
        foreach (Explosive explosive in explosives)
            explosive.Explode(Random.Range(0f, 0.3f));
        Destroy(this.gameObject);
    }
}
