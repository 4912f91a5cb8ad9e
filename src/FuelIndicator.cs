/*
 * Scales the gauge height from 0 to 1.92 and tints it from red to dark green by fuelLevel, showing
 * the lamp below 0.2.
 */
using UnityEngine;

public class FuelIndicator : MonoBehaviour {
	
	public float fuelLevel;
	public GameObject lamp;
	SpriteRenderer sprite;
	
	void Start () {
		sprite = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
	}
	
	void Update () {
		Vector3 scale = transform.localScale;
		scale.y = Mathf.Lerp(0,1.92f,fuelLevel);
		transform.localScale = scale;
		sprite.color = Color.Lerp(Color.red, new Color(0,0.5f,0),fuelLevel);
		//exclamation lamp
		if (fuelLevel < 0.2f && !lamp.activeSelf) lamp.SetActive(true);
		// At exactly 0.2 neither test passes, so the lamp keeps its state.
		if (fuelLevel > 0.2f && lamp.activeSelf) lamp.SetActive(false);
	}
}
