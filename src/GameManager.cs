using UnityEngine;

/// <summary>
/// The game's state, one instance shared across scene loads. CurrentLevel is 1-based.
/// </summary>
public class GameManager {
	public static GameManager Instance = new GameManager ();
	public int CurrentLevel = 1;
	public int Objectives;
	public int headShootBonus;
	public string GameStatus;
	public bool isAutoAim;
	public bool isAutoHeadShoot;
	public float CurrentTime;

	public void LevelCheck () {
		Object.FindObjectOfType<LevelManager> ().LevelCheck ();
	}
}
