using UnityEngine;

/// <summary>
/// On the main camera. While isActive the camera eases from the menu close-up to the play view the
/// scene set up, and follows the player's torso sideways; while false it leaves the camera alone.
/// </summary>
public class UpdateCamera : MonoBehaviour {

	public static bool isActive;
	Vector3 playPosition;
	float playSize;

	// Awake runs before Globals.Start moves the camera to the close-up, so this is the play view.
	void Awake () {
		playPosition = transform.position;
		playSize = ((Camera)GetComponent(typeof(Camera))).orthographicSize;
	}

	void LateUpdate () {
		if (isActive) {
			Vector3 position = transform.position;
			position.x = Mathf.Lerp(position.x, Globals.player.body.transform.position.x, Time.deltaTime*2);
			position.y = Mathf.Lerp(position.y, playPosition.y, Time.deltaTime*2);
			transform.position = position;
			Camera.main.orthographicSize = Mathf.Lerp(Camera.main.orthographicSize, playSize, Time.deltaTime*2);
		}
	}
}
