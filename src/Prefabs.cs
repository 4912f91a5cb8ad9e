/*
 * Serializable group of prefab references; Bomb and Bomber instantiate their explosion and bomb
 * from it through Globals.data.prefabs.
 */
using UnityEngine;

[System.Serializable]
public class Prefabs {
	public GameObject player;
	
	public GameObject startElements;
	
	public GameObject prerieBg;
	
	public GameObject platform;
	public GameObject platformDouble;
	public GameObject platformSmall;
	public GameObject pipe;
	public GameObject magnet;
	
	public GameObject magnetPlatform;
	public GameObject machineGun;
	
	public GameObject bomber;
	public GameObject saw;
	
	public GameObject bullet;
	public GameObject bulletSpark;
	
	public GameObject explosion;
	public GameObject bomb;
	public GameObject grenade;
	
	public GameObject fuelBonus;
	public GameObject warpBonus;
	public GameObject bubbleBonus;
	public GameObject grenadeBonus;
}
