/*
 * Scrolls its object down at gameSpeed times speedFactor unless paused, optionally pins x to the
 * camera's x divided by 1.5, and destroys it below y -12.
 */
using UnityEngine;

public class EnvMotor: MonoBehaviour {

	public float speedFactor = 1;
	public bool camScroll;
	
	void Start () {
		
	}
	
	void LateUpdate () {
	    //scrolling
		if (Globals.gameState != State.paused) transform.Translate(0,-Globals.gameSpeed*speedFactor*Time.deltaTime,0);
		//sticking to camera
		if (camScroll) {
			Vector3 position = transform.position;
			position.x = Camera.main.transform.position.x/1.5f;
			transform.position = position;
		}
		//removal
		if (transform.position.y<-12) Destroy(gameObject);
	}
}
