/*
 * Rocks its object between -10 and +10 degrees around z, one cycle about every 1.05 s.
 */
using UnityEngine;

public class Bubble : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
		//fluctuation
		Vector3 angles = transform.eulerAngles;
		angles.z = Mathf.Sin(Time.time*6)*10;
		transform.eulerAngles = angles;
	}
}
