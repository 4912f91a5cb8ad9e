/*
 * Tracks the distance run during play, turns it into the score on screen, and puts the scene back
 * to its starting setup after a run ends. ResetGame marks the game as over and starts the Reset
 * coroutine. Over 2.2 seconds, Reset fades a full-screen image in, rebuilds the player, camera,
 * level pieces and menu once at the one-second mark, and then fades the image out. Most of the
 * state it touches lives in static fields of Globals, which Update and Reset both read and write.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[System.Serializable]
public class Game : MonoBehaviour
{
    public Image screenFader;
    /// <summary>
    /// Lets the rebuild block in Reset run on a single frame of its loop; it is cleared when the
    /// coroutine finishes.
    /// </summary>
    public bool resetFlag = false;
    /// <summary>
    /// The process is Reset, from the fade-in and score save until the fader is hidden again.
    /// </summary>
    public bool inProcess = false; // indicate that the process is running
    public Text distanceText;
    private float distance = 0;
	
	public virtual void Start () {}
	
	public virtual void Update () {
       if (Globals.gameState == State.game)
       {
           // Distance grows by game speed times 5 per second; at speed 2 for 0.5 s it adds 5
           // units, and the score is that total rounded down.
           distance += Globals.gameSpeed * 5f * Time.deltaTime;
           Globals.score = Mathf.FloorToInt(distance);
           distanceText.text = Sys.NormalizeTextScore(Globals.score.ToString());
        }
    }

    public virtual void ResetGame()
    {
        // Time.time follows the time scale, so a scale of 0 would stop the fade timers in Reset
        // from ever running out.
        Time.timeScale = 1;
        // With the state set to game over, Update stops adding distance.
        Globals.gameState = State.gameOver;
        StartCoroutine(Reset());
    }
    public virtual IEnumerator Reset()
    {
        var timer = Time.time;
        screenFader.gameObject.SetActive(true);
        inProcess = true;
        Globals.menu.buttonsControlPanel.SetActive(false);
        // Runs before the rebuild below zeroes the distance.
        Sys.SaveScore();
        while (Time.time < timer + 2.2f)
        {
            if (Time.time < timer + 1f)
            {
                Color fadeInColor = screenFader.color;
                // Mathf.Lerp clamps its factor, so alpha rises from 0 to 1 over the first second;
                // at 0.5 s it is 0.5.
                fadeInColor.a = Mathf.Lerp(0, 1, Time.time - timer);
                screenFader.color = fadeInColor;
            }
            // Runs on the first frame past one second, while the screen is fully covered, and
            // resetFlag keeps it to that frame.
            if (Time.time > timer + 1f && !resetFlag)
            {
                // The jetpack is destroyed on its own, as a disconnected one is no longer a child
                // of the player object.
                if (Globals.player.jetpack)
                    Destroy(Globals.player.jetpack.gameObject);
                if (Globals.player)
                    Destroy(Globals.player.gameObject);
                GameObject player = Instantiate(Globals.data.prefabs.player, Vector3.zero, Quaternion.identity) as GameObject;
                player.name = "Player";
                Globals.player = (Player)player.GetComponent(typeof(Player));
                Globals.player.Reset();
                Globals.gameSpeed = 0;
                Globals.gameState = State.menu;
                UpdateCamera.isActive = false;
                // Camera size and height match what Globals.Start sets at launch.
                Camera.main.orthographicSize = 2.5f;
                Vector3 cameraPosition = Camera.main.transform.position;
                cameraPosition.x = 0;
                Camera.main.transform.position = cameraPosition;
                cameraPosition = Camera.main.transform.position;
                cameraPosition.y = -2.5f;
                Camera.main.transform.position = cameraPosition;
                foreach (Transform t in Globals.levelLeft.transform)
                    Destroy(t.gameObject);
                foreach (Transform t in Globals.levelRight.transform)
                    Destroy(t.gameObject);
                foreach (Transform t in Globals.levelTop.transform)
                {
                    // The LinearGradient child of the top level is kept, and every other child is
                    // removed.
                    if (!t.name.Equals("LinearGradient"))
						Destroy(t.gameObject);
                }
                GameObject startElements = Instantiate(Globals.data.prefabs.startElements, Vector3.zero, Quaternion.identity) as GameObject;
                startElements.transform.parent = Globals.levelTop.transform;
                Vector3 startElementsPosition = startElements.transform.position;
                startElementsPosition.y = 10.41f;
                startElements.transform.position = startElementsPosition;
                GameObject prerieBg = Instantiate(Globals.data.prefabs.prerieBg, Vector3.zero, Quaternion.identity) as GameObject;
                prerieBg.name = "PrerieBG";
                prerieBg.transform.parent = Globals.levelTop.transform;
                Vector3 prerieBgPosition = prerieBg.transform.position;
                prerieBgPosition.y = 0;
                prerieBg.transform.position = prerieBgPosition;
                // The menu's shadow now points at the sprite on the new background's first child,
                // since the old background was destroyed above.
                Globals.menu.playerShadow = (SpriteRenderer)prerieBg.transform.GetChild(0).GetComponent(typeof(SpriteRenderer));
                Fuel.threshold = 0.75f;
                Globals.menu.scrMain.SetActive(true);
                distanceText.transform.parent.gameObject.SetActive(false);
                distance = 0;
                Globals.menu.UpdateLabels();
                Globals.menu.btnGrenade.SetActive(false);
                Bomb.Delete();
                // Both side levels get an x scale of 1 again.
                Vector3 leftScale = Globals.levelLeft.transform.localScale;
                leftScale.x = 1;
                Globals.levelLeft.transform.localScale = leftScale;
                Vector3 rightScale = Globals.levelRight.transform.localScale;
                rightScale.x = 1;
                Globals.levelRight.transform.localScale = rightScale;
                resetFlag = true;
            }
            if (Time.time > timer + 1.2f)
            {
                Color fadeOutColor = screenFader.color;
                // The fade-out starts at 1.2 s; at 1.7 s alpha is 0.5, and it reaches 0 at 2.2 s,
                // when the loop ends.
                fadeOutColor.a = Mathf.Lerp(1, 0, Time.time - timer - 1.2f);
                screenFader.color = fadeOutColor;
            }
            yield return null;
        }
        resetFlag = false;
        inProcess = false;
        screenFader.gameObject.SetActive(false);
        // Restores listener volume from the stored sound setting.
        AudioListener.volume = Globals.sound;
    }
}
