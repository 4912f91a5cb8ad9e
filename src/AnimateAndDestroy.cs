/*
 * Plays sprites as a frame animation, one frame per freq seconds, then destroys its object.
 */
using UnityEngine;

public class AnimateAndDestroy : MonoBehaviour {
	
	public Sprite[] sprites;
	public float freq = 0.02f;
	public int spriteNum;
	float timer;
	
	void Start () {
		timer = Time.time+freq;
	}
	
	void Update () {
		if (Time.time > timer) {
			spriteNum++;
			if (spriteNum<sprites.Length) GetComponent<SpriteRenderer>().sprite = sprites[spriteNum];
			else GetComponent<SpriteRenderer>().sprite = null;
			timer = Time.time+freq;
		}
		//destroy
		if (audio) {
			// With 5 sprites this fires once spriteNum reaches 4, the frame just set, so the last
			// frame stays up only while the sound plays.
			if (spriteNum > sprites.Length-2 && !audio.isPlaying) Destroy(gameObject);
		} else {
			if (spriteNum > sprites.Length-2) Destroy(gameObject);
		}
	}
}
