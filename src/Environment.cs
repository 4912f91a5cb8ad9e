/*
 * While the state is game, spawns decorative sprite objects through CreateElement on timers:
 * foreground bushes on both sides, a single background, and midground bushes on a random side.
 * Spawn intervals are multiplied by 6/maxSpeed, so a higher maxSpeed spawns more often. Each
 * element gets an EnvMotor that scrolls it down and later destroys it, which empties
 * backgroundElement so the next Update creates a new background.
 */
using UnityEngine;

public class Environment : MonoBehaviour {
	
	public Sprite[] foreground;
	public Sprite[] background;
	public Sprite[] midground;
	
	float foregroundLeftTimer;
	float foregroundRightTimer;
	GameObject backgroundElement;
	float midgroundTimer;
	
	void Start () {
		foregroundLeftTimer = Time.time+0.5f;
		foregroundRightTimer = Time.time+0.5f;
		midgroundTimer = Time.time+2;
	}
	
	void Update () {
		//update only on game mode
		if (Globals.gameState == State.game) {
			//foreground bushes
			if (Time.time > foregroundLeftTimer) {
				CreateElement (foreground[Random.Range(0,foreground.Length)],-1,Random.Range(1.8f,2.1f),50);
				foregroundLeftTimer = Time.time+(Random.Range (0.4f,1f))*(6/Globals.maxSpeed);
			}
			if (Time.time > foregroundRightTimer) {
				CreateElement (foreground[Random.Range(0,foreground.Length)],1,Random.Range(1.8f,2.1f),50);
				foregroundRightTimer = Time.time+(Random.Range (0.4f,1f))*(6/Globals.maxSpeed);
			}
			//background landscape
			if (!backgroundElement) {
				backgroundElement = CreateElement (background[Random.Range(0,background.Length)],0,0.4f,-102);
				Vector3 backgroundScale = backgroundElement.transform.localScale;
				// A random sign mirrors the background horizontally.
				backgroundScale.x = backgroundElement.transform.localScale.x*Sys.RandomSign();
				backgroundElement.transform.localScale = backgroundScale;
			}
			//midground bushes
			if (Time.time > midgroundTimer) {
				//element
				int side = Sys.RandomSign();
				GameObject element = CreateElement (midground[Random.Range(0,midground.Length)],side,0.65f,-100);
				Vector3 elementScale = element.transform.localScale;
				// Mirrors the midground sprite against its side; a new object's scale x is 1, so
				// side 1 gives -1.
				elementScale.x = element.transform.localScale.x*-side;
				element.transform.localScale = elementScale;
				//color fade
				float tint = Random.Range (0.8f,1);
				element.GetComponent<SpriteRenderer>().color = new Color(tint,tint,tint,Random.Range (0.3f,1));
				//timer
				midgroundTimer = Time.time+(Random.Range (1.5f,3))*(6/Globals.maxSpeed);
			}
		}
	}
	
	/// <summary>
	/// Side -1, 0 or 1 places the element at levelRightX times side, at y 10 under levelTop; side 0
	/// is centered and follows the camera. layerOrder, cast to int for sorting, marks foreground at
	/// 50, which also gets a random scale of 0.8-1.6 and alpha of 0.4-1.
	/// </summary>
	public virtual GameObject CreateElement (Sprite spr, int side, float factor, float layerOrder) {
		GameObject element = new GameObject();
		SpriteRenderer elementSprite = (SpriteRenderer)element.AddComponent(typeof(SpriteRenderer));
		EnvMotor envMotor = (EnvMotor)element.AddComponent(typeof(EnvMotor));
		envMotor.speedFactor = factor;
		elementSprite.sprite = spr;
		elementSprite.sortingOrder = (int)layerOrder;
		element.transform.position = new Vector3(Globals.levelRightX*side,10,0);
		if (side == 0) envMotor.camScroll = true;
		if (layerOrder == 50) {
			float scale = Random.Range(0.8f,1.6f);
			element.transform.localScale = new Vector3(scale,scale,1);
			float alpha = Random.Range(0.4f, 1);
			Color sprColor = elementSprite.color;
			sprColor.a = alpha;
			elementSprite.color = sprColor;
		}
		element.transform.parent = Globals.levelTop.transform;
		return element;
	}
}
