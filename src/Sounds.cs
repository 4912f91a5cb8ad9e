/*
 * Serializable audio clips; Fuel plays a random fuelBonus entry on pickup.
 */
using UnityEngine;

[System.Serializable]
public class Sounds {
	public AudioClip explosionBig;
	public AudioClip explosionSmall;
	public AudioClip jetEngineEmpty;
	public AudioClip[] fuelBonus;
}
