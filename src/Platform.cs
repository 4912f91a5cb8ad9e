/*
 * Gives each platform one random metal sprite and one random stone sprite at start, taken from the
 * small sets when isSmall is on, and puts that same pick on every part.
 */
using UnityEngine;

public class Platform : MonoBehaviour {

	public SpriteRenderer[] metalPart;
	public SpriteRenderer[] stonePart;
	public bool isSmall;
	
	// Use this for initialization
	void Start () {
		Sprite metalSprite = Globals.data.sprites.platformMetal[Random.Range(0,Globals.data.sprites.platformMetal.Length)];
		// Each sprite array must be non-empty, because Random.Range(0, 0) returns 0 and indexing
		// an empty array throws.
		if(isSmall)metalSprite = Globals.data.sprites.platformMetalSmall[Random.Range(0,Globals.data.sprites.platformMetalSmall.Length)];
		for(var i =0;i<metalPart.Length;i++)metalPart[i].sprite = metalSprite;
		
		Sprite stoneSprite = Globals.data.sprites.platformStone[Random.Range(0,Globals.data.sprites.platformStone.Length)];
		if(isSmall)stoneSprite = Globals.data.sprites.platformStoneSmall[Random.Range(0,Globals.data.sprites.platformStoneSmall.Length)];
		for(var j =0;j<stonePart.Length;j++)stonePart[j].sprite = stoneSprite;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
