/*
 * Spawns level content at a fixed height of 10 while the game is running. On each interval, Update
 * adds either a line of platforms (82%) or a single obstacle, always adds a fuel pickup, and
 * sometimes (6%) adds an extra bonus. Pieces are parented under the shared levelLeft, levelRight
 * or levelTop objects according to their side or kind. Pickups take their x from Perlin noise
 * sampled over time, so successive pickups drift smoothly across the width rather than jumping.
 * Update also shifts fuel and bonuses vertically so they don't overlap the row.
 */
using UnityEngine;

[System.Serializable]
public class LevelGenerator : MonoBehaviour {
	
	private float timer;
	private int oldGameState;
	private float fuelTimer;
	private float fuelTimerOffset;
	private float generalTimer;

	private float genHeight;

	public void Start(){
		this.timer = Time.time + 3;
		// The offset lies in [0, 50) and cancels out in Update's timing test. Because generalTimer
		// starts at 0, the first row spawns on the first frame of play.
		fuelTimerOffset = Random.Range (0, 50f);
		this.fuelTimer = Time.time + this.fuelTimerOffset;
		genHeight = 10;
	}

	public void Update () {
		// generalTimer is set to now + fuelTimerOffset + 1.8, and this test subtracts fuelTimerOffset.
		// A new row therefore spawns every 1.8 s while the game runs and no warp is active.
		if( Globals.gameState == State.game && !Globals.player.warpFlag && Time.time > generalTimer - this.fuelTimerOffset ) {
			GameObject obstacle = null;
			GameObject fuel = null;
			GameObject line = null;
			if( Random.value < 0.82f ) {
				line = this.CreateLine();
			} else {
				obstacle = this.CreateObstacle();
			}
			fuel = this.CreateBonus( 0 );
			if( line ) {
				// The fuel and the line parent are both placed at genHeight, so the difference is
				// 0 and Mathf.Sign(0) gives 1. The fuel is therefore lifted 1.5–2 units above the
				// line.
				if( Mathf.Abs(fuel.transform.position.y - line.transform.position.y) < 1 ){
					Vector3 pos = fuel.transform.position;
					pos.y = fuel.transform.position.y + Random.Range(1.5f, 2) * Mathf.Sign(fuel.transform.position.y - line.transform.position.y);
					fuel.transform.position = pos;
				}
			}
			if( obstacle ) {
				Vector3 pos = fuel.transform.position;
				// When the row has an obstacle, the fuel is moved to the centre, x = 0.
				pos.x = 0;
				fuel.transform.position = pos;
			}

			if( Random.value > 0.94f ) {
				// The integer Random.Range excludes 4, so the id is 1, 2 or 3: grenade, bubble or
				// warp.
				GameObject bonus = this.CreateBonus( Random.Range(1,4) );
				Vector3 pos;
				if( fuel || obstacle) {
					pos = bonus.transform.position;
					// This replaces the bonus's own +1.7 lift, placing it 2–2.5 units above the
					// fuel.
					pos.y = fuel.transform.position.y + Random.Range(2f, 2.5f);
					bonus.transform.position = pos;
				}
			}
			generalTimer = Time.time + fuelTimerOffset + 1.8f;
		}
	}

	public GameObject CreateLine() {
		// An empty, kinematic marker carrying Motor that is returned to the caller; the platforms
		// are parented to levelLeft or levelRight, not to this object.
		GameObject mainParent = new GameObject();
		mainParent.transform.position = new Vector2(0, this.genHeight);
		mainParent.AddComponent( typeof(Rigidbody2D));
		mainParent.AddComponent( typeof(Motor));
		((Rigidbody2D)mainParent.GetComponent(typeof(Rigidbody2D))).isKinematic = true;

		float nextX = -9;
		float prevScaleX = 0;
		// The first piece is shifted right by either 0 or 1.5; every later gap is 1.5
		// (extraOffset).
		float offset = 1.5f * Random.Range(0, 2);
		float extraOffset = 0;

		while( nextX < 9 ){
			GameObject prefab = Globals.data.prefabs.platform;
			int size = Random.Range(0,2);
			float scaleX = 3;
			if( size == 1 ){
				prefab = Globals.data.prefabs.platformSmall;
				scaleX = 1.2f;
			} else if( Random.value > 0.8f ){
				prefab = Globals.data.prefabs.saw;
				if( Random.value > 0.5f ){
					prefab = Globals.data.prefabs.magnetPlatform;
				}
			}

			GameObject newObj = (GameObject)Object.Instantiate( prefab, Vector3.zero, Quaternion.identity );
			// Centres are spaced by the two half-widths plus the gap. With offset 1.5, a large
			// first piece lands at -9+1.5+1.5 = -6. A small piece after it lands at -6+0.6+1.5+1.5
			// = -2.4.
			float newPosX = nextX + offset + prevScaleX/2 + scaleX/2 + extraOffset;

			Vector3 pos = newObj.transform.position;
			pos.x = newPosX;
			newObj.transform.position = pos;

			Vector3 posY = newObj.transform.position;
			posY.y = this.genHeight + Random.value - 0.5f;
			newObj.transform.position = posY;

			// Before parenting, the local position equals the world position. The loop stops once
			// a centre reaches 9, so the last piece can reach past 9.
			nextX = newObj.transform.localPosition.x;
			if( nextX < 0 ){
				newObj.transform.parent = Globals.levelLeft.transform;
			} else {
				newObj.transform.parent = Globals.levelRight.transform;
			}
			prevScaleX = scaleX;
			offset = 0;
			extraOffset = 1.5f;
		}

		return mainParent;
	}

	public void CreateSimplePlatform(int id) {
		GameObject prefab = Globals.data.prefabs.platform;
		if( id == 1 ) prefab = Globals.data.prefabs.platformSmall;

		GameObject newObj = (GameObject)Object.Instantiate( prefab, Vector3.zero, Quaternion.identity );
		// Perlin noise of roughly 0–1 maps to roughly ±(levelRightX−0.5), which keeps pickups half
		// a unit inside the edge. The same mapping appears below.
		float newPosX = (Mathf.PerlinNoise( Time.time/2, 0) - 0.5f) * (Globals.levelRightX-0.5f) * 2;
		Vector3 pos = newObj.transform.position;
		pos.x = newPosX;
		newObj.transform.position = pos;

		Vector3 posY = newObj.transform.position;
		posY.y = this.genHeight;
		newObj.transform.position = posY;
		if( newPosX < 0 ){
			newObj.transform.parent = Globals.levelLeft.transform;
		} else {
			newObj.transform.parent = Globals.levelRight.transform;
		}
		// The scale is set relative to the new parent after reparenting.
		newObj.transform.localScale = Vector2.one;
	}


	public void CreateFuel() {
		GameObject newObj = (GameObject)Object.Instantiate( Globals.data.prefabs.fuelBonus, Vector3.zero, Quaternion.identity );
		float newPosX = (Mathf.PerlinNoise( Time.time/2, 0) - 0.5f) * (Globals.levelRightX-0.5f) * 2;
		Vector3 pos = newObj.transform.position;
		pos.x = newPosX;
		newObj.transform.position = pos;

		Vector3 posY = newObj.transform.position;
		posY.y = this.genHeight;
		newObj.transform.position = posY;
		if( newPosX < 0 ){
			newObj.transform.parent = Globals.levelLeft.transform;
		} else {
			newObj.transform.parent = Globals.levelRight.transform;
		}
		newObj.transform.localScale = Vector2.one;
	}

	public GameObject CreateBonus(int id) {
		// An id outside 0–3 falls back to fuel.
		GameObject prefabMain = Globals.data.prefabs.fuelBonus;
		if( id == 0 ) prefabMain = Globals.data.prefabs.fuelBonus;
		if( id == 1 ) prefabMain = Globals.data.prefabs.grenadeBonus;
		if( id == 2 ) prefabMain = Globals.data.prefabs.bubbleBonus;
		if( id == 3 ) prefabMain = Globals.data.prefabs.warpBonus;

		GameObject newObj = (GameObject)Object.Instantiate( prefabMain, Vector3.zero, Quaternion.identity );
		float newPosX = (Mathf.PerlinNoise( Time.time/2, 0) - 0.5f) * (Globals.levelRightX-0.5f) * 2;
		Vector3 pos = newObj.transform.position;
		pos.x = newPosX;
		newObj.transform.position = pos;

		Vector3 posY = newObj.transform.position;
		posY.y = this.genHeight;
		newObj.transform.position = posY;

		// Every bonus except fuel sits 1.7 units above genHeight.
		if( id > 0 ) {
			Vector3 posY1 = newObj.transform.position;
			posY1.y = newObj.transform.position.y + 1.7f;
			newObj.transform.position = posY1;
		}

		if( newPosX < 0 ){
			newObj.transform.parent = Globals.levelLeft.transform;
		} else {
			newObj.transform.parent = Globals.levelRight.transform;
		}
		newObj.transform.localScale = Vector2.one;

		return newObj;
	}

	public void CreateDoublePlatform() {
		GameObject newObj = (GameObject)Object.Instantiate( Globals.data.prefabs.platformDouble, Vector3.zero, Quaternion.identity );
		// A margin of 1 instead of 0.5 keeps the wider double platform inside the edges.
		float newPosX = (Mathf.PerlinNoise( Time.time/2, 0) - 0.5f) * (Globals.levelRightX-1) * 2;
		Vector3 pos = newObj.transform.position;
		pos.x = newPosX;
		newObj.transform.position = pos;

		Vector3 posY = newObj.transform.position;
		posY.y = this.genHeight;
		newObj.transform.position = posY;
		if( newPosX < 0 ){
			newObj.transform.parent = Globals.levelLeft.transform;
		} else {
			newObj.transform.parent = Globals.levelRight.transform;
		}
		newObj.transform.localScale = Vector2.one;
	}

	public GameObject CreateObstacle() {
		GameObject prefab = Globals.data.prefabs.pipe;
		// The outcomes are a pipe 50% of the time and a machine gun about 45%; the remaining 5%
		// becomes a bomber only when none exists, otherwise a machine gun. All of them have x in
		// ±1.7 except the bomber, which is centred.
		float valX = Random.Range(-1.7f, 1.7f);

		if( Random.value > 0.5f ) {
			valX = Random.Range(-1.7f, 1.7f);
			prefab = Globals.data.prefabs.machineGun;
			// A bomber only spawns while Bomber.bomberFlag is false. That limits it to one at a
			// time.
			if( Random.value > 0.9f && !Bomber.bomberFlag) {
				valX = 0;
				prefab = Globals.data.prefabs.bomber;
			}
		}
		GameObject newObj = (GameObject)Object.Instantiate( prefab, Vector3.zero, Quaternion.identity );
		Vector3 pos = newObj.transform.position;
		pos.x = valX;
		newObj.transform.position = pos;
		
		Vector3 posY = newObj.transform.position;
		posY.y = this.genHeight;
		newObj.transform.position = posY;
		// The bomber goes under levelRight; every other obstacle goes under levelTop.
		if( prefab.Equals (Globals.data.prefabs.bomber) ){
			newObj.transform.parent = Globals.levelRight.transform;
		} else {
			newObj.transform.parent = Globals.levelTop.transform;
		}

		return newObj;
	}
}
