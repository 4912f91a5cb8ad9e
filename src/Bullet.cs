/*
 * Flies 30 units/s along local x, negative for positive sign, and dies once its world x passes the
 * shared static hitPoint.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {

	public int sign;
	public static Vector2 hitPoint;
	
	void Start () {
	
	}
	
	void Update () {
		transform.Translate(new Vector3(-30*sign*Time.deltaTime,0,0));
		if (sign>0)  if (transform.position.x < hitPoint.x)  Destroy(gameObject); 	
		if (sign<0)  if (transform.position.x > hitPoint.x)  Destroy(gameObject);
	}
}
