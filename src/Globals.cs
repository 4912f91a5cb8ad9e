/*
 * Holds shared game state and scene references as static fields that other scripts read directly.
 * Awake finds GameController, MenuController, Player and the Level children by name or path and
 * stores their components. Start converts the screen edges to world coordinates and places the
 * camera. The remaining methods pass movement and grenade input on to the current player.
 */
using UnityEngine;


[System.Serializable]
public class Globals : MonoBehaviour
{
	/// <summary>
	/// Holds one of the integer codes defined in State.
	/// </summary>
	public static int gameState;
	public static float maxSpeed;
	public static float gameSpeed;
	public static string version = "1.0.1";
	public static Data data;
	public static Player player;
	public static Game game;
	public static Menu menu;
	public static string playerName = "Player";
	public static float screenLeft;
	public static float screenRight;
	public static float screenTop;
	public static float screenBottom;
	public static GameObject levelLeft;
	public static GameObject levelRight;
	public static float levelLeftX;
	public static float levelRightX;
	public static GameObject levelTop;
	public static GameObject skyBg;
	public static int score;
	public static int launchCounter;
	public static int bestScore;
	public static int lastSendedScore;
	public static string scoreHash;
	public static string scoreHashPause;
	public static string regHash;
	public static string regHash2;
	public static int nameChanged;
	public static string playerNameChange;
	public static int sound;
	public static int controlType;
    public static string defaultPlayerName ;
    public static int defaultSound = 1;
    public static int defaultControlType = 1;

    public virtual void Awake()
    {
        maxSpeed = 4f;
        // These lookups depend on the named objects existing in the scene when Awake runs.
        data = (Data)GameObject.Find("GameController").GetComponent(typeof(Data));
        player = (Player)GameObject.Find("Player").GetComponent(typeof(Player));
        game = (Game)GameObject.Find("GameController").GetComponent(typeof(Game));
        menu = (Menu)GameObject.Find("MenuController").GetComponent(typeof(Menu));
        levelLeft = GameObject.Find("Level/Left");
        levelRight = GameObject.Find("Level/Right");
        levelTop = GameObject.Find("Level/Top");
        skyBg = GameObject.Find("SkyBackground");
    }

    public virtual void Start ()
    {
        // The edges are measured from the camera as it stands before the lines below move it and
        // set its size.
        screenLeft = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).x;
        screenRight = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x;
        screenTop = Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, 0)).y;
        screenBottom = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).y;
        Vector3 cameraPosition = Camera.main.transform.position;
        cameraPosition.y = -2.5f;
        Camera.main.transform.position = cameraPosition;
        Camera.main.orthographicSize = 2.5f;
        // Records the starting x positions of the left and right level objects.
        levelLeftX = levelLeft.transform.position.x;
        levelRightX = levelRight.transform.position.x;
    }

    public virtual void Update ()
    {}

    public virtual void PlayerMoveLeft(bool state)
    {
        // The flag stays set until the method is called again with false, so a press and its
        // release each need a call.
        player.playerMoveLeft = state;
    }
    
    public virtual void PlayerMoveRight(bool state)
    {
        player.playerMoveRight = state;
    }

    public virtual void PlayerMoveTop(bool state)
    {
        player.playerMoveTop = state;
    }

    public virtual void PlayerThrowGrenade()
    {
        // A grenade is thrown only during play; it spawns at the player's limb and the grenade
        // button is hidden.
        if (Globals.gameState == State.game)
        {
            Instantiate(Globals.data.prefabs.grenade, player.ragdoll.bodyInfo.body.limb.transform.position, Quaternion.identity);
            menu.btnGrenade.SetActive(false);
        }
    }
}
