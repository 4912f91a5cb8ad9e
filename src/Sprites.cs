/*
 * Serializable sprite arrays for metal and stone platforms, regular and small.
 */
using UnityEngine;

[System.Serializable]
public class Sprites {
	//platforms
	public Sprite[] platformMetal;
	public Sprite[] platformMetalSmall;
	public Sprite[] platformStone;
	public Sprite[] platformStoneSmall;
}
