using UnityEngine;

public class GameCurrency {
	public static GameCurrency Instance = new GameCurrency ();

	// Setting Currency adds the value to the saved balance: the store pays with a negative amount,
	// a won level adds its reward.
	public int Currency {
		get { return PlayerPrefs.GetInt ("Currency"); }
		set { PlayerPrefs.SetInt ("Currency", Currency + value); }
	}
}
