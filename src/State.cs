/*
 * Integer codes for game states, compared against Globals.gameState.
 */
using UnityEngine;

public static class State
{
	public static int menu;
	public static int game = 1;
	public static int paused = 2;
	public static int gameOver = 3;
	public static int startAnim = 4;
}
