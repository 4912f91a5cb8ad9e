using UnityEngine;

/// <summary>
/// Sits on GameController and holds the prefabs, sounds and sprites that the other scripts read
/// through Globals.data.
/// </summary>
[System.Serializable]
public class Data : MonoBehaviour {
	public Prefabs prefabs;
	public Sounds sounds;
	public Sprites sprites;
}
