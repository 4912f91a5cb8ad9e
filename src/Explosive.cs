using UnityEngine;
using System.Collections;

/// <summary>
/// On the hazards a grenade blows up: after the delay, the explosion with the big explosion sound
/// takes the object's place.
/// </summary>
public class Explosive : MonoBehaviour {

	public virtual void Explode (float delay) {
		StartCoroutine(ExplodeAfter(Time.time+delay));
	}

	IEnumerator ExplodeAfter (float t) {
		while (Time.time < t) yield return null;
		GameObject explosion = (GameObject)Instantiate(Globals.data.prefabs.explosion, transform.position, Quaternion.identity);
		explosion.audio.clip = Globals.data.sounds.explosionBig;
		explosion.audio.Play();
		Destroy(gameObject);
	}
}
