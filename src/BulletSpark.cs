/*
 * Shows one random sprite from sprites and destroys itself after lifetime seconds; Start turns
 * lifetime into an absolute end time.
 */
using UnityEngine;

public class BulletSpark : MonoBehaviour {
	
	public Sprite[] sprites;
	public float lifetime = 0.02f;
	
	void Start () {
		lifetime = Time.time+lifetime;
		((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).sprite = sprites[Random.Range(0,sprites.Length)];
	}
	
	void Update () {
		//spark life
		if (Time.time > lifetime) Destroy(gameObject);
	}
}
