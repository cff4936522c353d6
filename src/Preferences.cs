/*
 * Saved settings exposed as properties of one shared instance: each getter reads PlayerPrefs on
 * every call and each setter writes straight through, so no value is cached between calls. Keys
 * never written read as 1 for LevelUnlock and Level and as 0 for the rest, and TotalBucks alone is
 * kept as a float.
 */
using UnityEngine;

public class Preferences {
	public static Preferences Instance = new Preferences ();

	public int LevelUnlock { get { return PlayerPrefs.GetInt ("LevelUnlock", 1); } set { PlayerPrefs.SetInt ("LevelUnlock", value); } }
	public int Level { get { return PlayerPrefs.GetInt ("Level", 1); } set { PlayerPrefs.SetInt ("Level", value); } }
	public int CurrentPlayer { get { return PlayerPrefs.GetInt ("CurrentPlayer"); } set { PlayerPrefs.SetInt ("CurrentPlayer", value); } }
	public int RevivePotion { get { return PlayerPrefs.GetInt ("RevivePotion"); } set { PlayerPrefs.SetInt ("RevivePotion", value); } }
	public int AutoAim { get { return PlayerPrefs.GetInt ("AutoAim"); } set { PlayerPrefs.SetInt ("AutoAim", value); } }
	public int AutoHeadShoot { get { return PlayerPrefs.GetInt ("AutoHeadShoot"); } set { PlayerPrefs.SetInt ("AutoHeadShoot", value); } }
	public int AutoReload { get { return PlayerPrefs.GetInt ("AutoReload"); } set { PlayerPrefs.SetInt ("AutoReload", value); } }
	public float TotalBucks { get { return PlayerPrefs.GetFloat ("TotalBucks"); } set { PlayerPrefs.SetFloat ("TotalBucks", value); } }
}
