using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On MenuController: the main screen, the pause screen, the in-game buttons and their handlers.
/// It loads the best score and the settings at start and keeps the player's shadow on the ground.
/// </summary>
[System.Serializable]
public class Menu : MonoBehaviour {

	public GameObject scrMain;
	public GameObject scrPause;
	public GameObject buttonsControlPanel;
	public GameObject btnGrenade;
	public SpriteRenderer playerShadow;
	public Text bestScoreText;

	void Start () {
		Globals.bestScore = PlayerPrefs.GetInt("bestScore",0);
		Globals.sound = PlayerPrefs.GetInt("sound",Globals.defaultSound);
		Globals.controlType = PlayerPrefs.GetInt("controlType",Globals.defaultControlType);
		AudioListener.volume = Globals.sound;
		UpdateLabels();
	}

	void Update () {
		// The shadow stays on the ground under the torso: full while he stands about a unit above
		// it, gone four units higher.
		if (playerShadow) {
			Vector3 torso = Globals.player.body.transform.position;
			Vector3 position = playerShadow.transform.position;
			position.x = torso.x;
			playerShadow.transform.position = position;
			Color color = playerShadow.color;
			color.a = Mathf.Lerp(1,0,(torso.y-position.y-1)/4);
			playerShadow.color = color;
		}
	}

	public virtual void UpdateLabels () {
		bestScoreText.text = Sys.NormalizeTextScore(Globals.bestScore.ToString());
	}

	/// <summary>
	/// The play button: the run starts and the player takes off with the calls the takeoff
	/// animation makes.
	/// </summary>
	public virtual void Play () {
		scrMain.SetActive(false);
		Globals.game.distanceText.transform.parent.gameObject.SetActive(true);
		buttonsControlPanel.SetActive(Globals.controlType == 1);
		Globals.gameState = State.game;
		Globals.gameSpeed = Globals.maxSpeed;
		UpdateCamera.isActive = true;
		Globals.player.TakeOff();
		Globals.player.SetAnimatorState(0);
		Globals.player.PlayerPartsSetActive(1);
		Globals.player.SetPlayerControls(1);
		Globals.player.StartThrust();
	}

	/// <summary>
	/// Only a running game pauses: time stops and the sound goes off under the pause screen.
	/// </summary>
	public virtual void Pause () {
		if (Globals.gameState == State.game) {
			Globals.gameState = State.paused;
			Time.timeScale = 0;
			AudioListener.volume = 0;
			scrPause.SetActive(true);
		}
	}

	public virtual void Resume () {
		scrPause.SetActive(false);
		Globals.gameState = State.game;
		Time.timeScale = 1;
		AudioListener.volume = Globals.sound;
	}

	/// <summary>
	/// Home from the pause screen: ResetGame restores the time scale and rebuilds the level.
	/// </summary>
	public virtual void Home () {
		scrPause.SetActive(false);
		Globals.game.ResetGame();
	}

	public virtual void SetSound (int state) {
		Globals.sound = state;
		AudioListener.volume = state;
		PlayerPrefs.SetInt("sound",state);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// 1 steers with the on-screen buttons, 2 by tilting; the buttons show in the next run for 1.
	/// </summary>
	public virtual void SetControlType (int type) {
		Globals.controlType = type;
		PlayerPrefs.SetInt("controlType",type);
		PlayerPrefs.Save();
	}
}
