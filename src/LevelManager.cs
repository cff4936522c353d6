/*
 * Runs one gameplay level. Start reads GameManager.CurrentLevel, activates the matching Level_Data
 * entry, places the player and shows the instructions, and Update then counts elapsed time and
 * drives the loading bar. Other scripts report outcomes through LevelCheck, which reads
 * GameManager's GameStatus and Objectives to open either the revive panel or the completion
 * screen. Completion unlocks the next level and computes and animates time, health and headshot
 * rewards. Level numbers are 1-based, so entry Current - 1 is used throughout.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Advertisements;
using System;

/// <summary>
/// One entry per level, edited in the inspector; Levels[n - 1] describes level n.
/// </summary>
[System.Serializable]
public class Level_Data
{
	public GameObject Level_Object;
	public Transform Spawn_Point;
	public int Objective;
	public float Level_Time;
	public GameObject WholeInstruction;
	[Multiline]
	public string Instruction;


}
public class LevelManager : MonoBehaviour {
	[Header("Main Player")]
	public GameObject Player_Main;
	[Header("Game Dialogues")]
	public GameObject LevelComplete;
	public GameObject FinalComplete;
	public GameObject LevelFailed;
	public GameObject Level3FailedInfo;
	public GameObject Level5FailedInfo;
	public GameObject Level7FailedInfo;
	public GameObject Level10FailedInfo;
	public GameObject GameExit;
	public GameObject Instruction_Panel;
	public GameObject LoadingScreen;
	public Text Instruction_txt;
	public Text Timer;
	public Text HealthBonus;
	public Text TimeBonus;
	public Text HeadShootBonus;
	public Text TotalBucks;

	public Text Headshhot;
	public Text AutoAim;
	public Text Reload;

	public float Total_Time;




	public float TimeBucks;
	public float HealthBucks;
	public Slider helth;
	[Header("SFX Objects")]
	public GameObject LevelCompleteSFX;
	public GameObject LevelFailedSFX;
	public GameObject CoundDownSFX;
	public GameObject mTCompletedText;
	[Header("Game Levels")]
	public Level_Data[] Levels;
	/// <summary>
	/// Read when the component is created, so UpdateLevel compares against the unlock value from
	/// before this level was played.
	/// </summary>
	int lvl = Preferences.Instance.LevelUnlock;

	public GameObject VladCar;
	public GameObject VladCar_L2;

	public Transform level7Car;
	public Transform playerCamera;
	int Current;
	public float LevelTime;

	AsyncOperation async = null;

	public Image FillBar;

	public Image joystickbg;
	public Image joystick;

	public GameObject retrive;
	public Text totalrevive;

	public Button retrivebtn;
	public Button retrivedilog;
	public Button retrivecircle;
	public GameObject NotEnoughDilog;

	public AudioSource coinsaudio;
	void Awake(){
		Preferences.Instance.CurrentPlayer = 2;
	}

	// Use this for initialization
	void Start () {
		// Unsubscribed in OnDestroy, so a reloaded scene leaves no handler pointing at a destroyed
		// object.
		ConsoliAds.onRewardedVideoAdCompletedEvent+=onRewardedVideoCompleted;
		Time.timeScale = 1f;
	
		LoadingScreen.SetActive(true);
		GameManager.Instance.GameStatus = null;
		
		GameManager.Instance.isAutoAim=false;
		GameManager.Instance.isAutoHeadShoot=false;

		Current = GameManager.Instance.CurrentLevel;
		GameManager.Instance.headShootBonus = 0;

		TotalBucks.text = "$ "+GameCurrency.Instance.Currency.ToString();

		// ActivateLevel must run before Total_Time is set, because it loads LevelTime from the
		// level data.
		SpawnPlayer ();
		ActivateLevel ();
		ShowInstruction();
		ShowWholeInstruction ();
		Total_Time = LevelTime;

		PlayerPrefs.SetInt ("Pistol2Bullets", 50000);
		PlayerPrefs.SetInt ("AssaultRifleBullets", 50000);
		PlayerPrefs.SetInt ("MachineGunBullets", 50000);
		PlayerPrefs.SetInt ("ShotgunBullets", 50000);
		PlayerPrefs.SetInt ("PistolBullets", 20000);
		PlayerPrefs.SetInt ("PistolBullets", 20000);
		ConsoliAds.Instance.HideBanner ();


	}

	void OnDestroy () {
		ConsoliAds.onRewardedVideoAdCompletedEvent-=onRewardedVideoCompleted;
	}
	
	// Update is called once per frame
	void Update () {
		// Only LevelStart sets async, so the bar moves only while a scene is loading.
		if (async != null) {

			FillBar.fillAmount=async.progress;

			// Snaps the bar to full from 0.9 on, since Unity reports load progress as 0.9 until
			// the scene activates.
			if(async.progress >= .9f){
			
				FillBar.fillAmount=1f;
			}

		}	
	

		if (Application.platform == RuntimePlatform.Android) {
			if (Input.GetKey (KeyCode.Escape)) {
				GameExit.SetActive (true);
			}	
		}


		Headshhot.text = Preferences.Instance.AutoHeadShoot.ToString ();
		AutoAim.text = Preferences.Instance.AutoAim.ToString ();
		Reload.text = Preferences.Instance.AutoReload.ToString ();

		GameTimer ();
	}

	void SpawnPlayer(){
		StartCoroutine (PlayerSponing ());
	}

	void ActivateLevel()
	{
		Levels [Current - 1].Level_Object.SetActive (true);
		GameManager.Instance.Objectives = Levels [Current - 1].Objective;
		LevelTime = Levels [Current - 1].Level_Time;
	}

	public void ShowInstruction(){
		
		Instruction_txt.text = Levels [Current - 1].Instruction;
		Instruction_Panel.SetActive (true);
	}
	public void ShowWholeInstruction()
	{
		AudioListener.pause = true;
		Levels [Current - 1].WholeInstruction.SetActive (true);
	
	}
	public void HideInstruction()
	{
		AudioListener.pause = false;
		Time.timeScale = 1f;
		Levels [Current - 1].WholeInstruction.SetActive (false);
		
	}

	void GameTimer()
	{

		// Counts up from the level's Level_Time. For example, 125.7 becomes (int)125, which gives
		// 2 minutes and 5 seconds, shown as 02:05.
		LevelTime += Time.deltaTime;
		
		int minutes = (int)LevelTime / 60;
		int seconds = (int)LevelTime % 60;
		GameManager.Instance.CurrentTime = LevelTime;
		Timer.text = string.Format("{0:00}:{1:00}",minutes,seconds);
	}
	//-------------------------------------
	//	Level Complet & Level Failed
	//-------------------------------------
	public void LevelCheck(){
	
		// Failure is checked first, so a loss takes priority over objectives reaching zero in the
		// same call.
		if (GameManager.Instance.GameStatus == "Loose") {
			LevelFailedSFX.SetActive(true);
			StartCoroutine(Game_LevelFailed());
		}

		else if(GameManager.Instance.Objectives == 0){
			GameManager.Instance.GameStatus = "Win";
			LevelCompleteSFX.SetActive(true);
			StartCoroutine(Game_LevelComplete());
		}
	}

	private IEnumerator Game_LevelComplete(){
		// WaitForSeconds uses scaled time and stalls while timeScale is 0.
		yield return new WaitForSeconds (2f);
	
		UpdateLevel ();
		BucksCheck ();
		// Level 10 is the last, so it shows FinalComplete, and NextLevel also stops there.
		if (GameManager.Instance.CurrentLevel == 10) {
			FinalComplete.SetActive (true);
		
				} else {
		
			LevelComplete.SetActive(true);

				}
		ShowAds (3);
	}

	private IEnumerator Game_LevelFailed()
	{
		yield return new WaitForSeconds (0.5f); 
		retrive.SetActive (true);
		// The game is paused behind the revive panel until retriveup, the rewarded ad callback or
		// LevelFailedMethod acts.
		Time.timeScale=0;
		
	}
	public void LevelFailedMethod()
	{
		Time.timeScale=0;
		retrive.SetActive (false);
		FailedInformation ();
		LevelFailed.SetActive (true);
		ShowAds (3);
	}

	//======================
	void onRewardedVideoCompleted()
	{
		Time.timeScale=1;
		retrive.SetActive (false);
		Player_Main.GetComponent<Opsive.ThirdPersonController.CharacterRespawner> ().Spawn ();
		// Replaces the "Loose" status, so a later LevelCheck no longer treats the level as lost.
		GameManager.Instance.GameStatus = "asc";
	}
	//	---------------------

	public void retriveup()
	{
		
		// With no potions, nothing happens and the revive panel stays open.
		if(Preferences.Instance.RevivePotion>0)
		{
			Preferences.Instance.RevivePotion--;
			totalrevive.text=Preferences.Instance.RevivePotion.ToString();
			Time.timeScale=1;
			retrive.SetActive (false);
			Player_Main.GetComponent<Opsive.ThirdPersonController.CharacterRespawner> ().Spawn ();
			GameManager.Instance.GameStatus = "asc";
		}
	

	}

	// Level Sponing
	IEnumerator PlayerSponing()
	{
		// Both waits use scaled time, which Start has just set to 1.
		yield return new WaitForSeconds (0.3f);
		Player_Main.transform.position = Levels [Current - 1].Spawn_Point.position;
		Player_Main.transform.rotation = Levels [Current - 1].Spawn_Point.rotation;
		// In level 7 the player rides on a car: player and camera are parented to it, its
		// Rigidbody is frozen and IK is switched off.
		if (Current == 7) {
			
			Player_Main.transform.parent = level7Car;
			Player_Main.GetComponent<Rigidbody>().constraints=RigidbodyConstraints.FreezeAll;
			Player_Main.GetComponent<Opsive.ThirdPersonController.CharacterIK>().enabled=false;
			playerCamera.parent = level7Car;


		}
		yield return new WaitForSeconds (0.3f);
		LoadingScreen.SetActive (false);
		// The level starts paused; HideInstruction sets timeScale back to 1.
		Time.timeScale=0;

	}
	//-----------------------------------
	//			AD
	//-----------------------------------

	private void UpdateLevel(){


			// Unlocks one more level only when the level just played is the highest unlocked one
			// and not the last, so replaying an earlier level unlocks nothing.
			if (Preferences.Instance.Level == lvl && Preferences.Instance.Level < Levels.Length) {
						Preferences.Instance.LevelUnlock++;

				} 
	}

		//	--------AD-------

		void ShowAds(int seq)
		{
			// Ads are skipped once the remove-ads flag is stored as true.
			if(!(PlayerPrefsX.GetBool("jetfighter_remove_ads")))
			{
				ConsoliAds.Instance.ShowAd (seq);
			}
		}
	//--------ENDING-------
	public void PauseGame()
	{
		ShowAds (2);
		Time.timeScale=0;
		AudioListener.pause=true;
	}
	public void ResumeGame()
	{
		Time.timeScale=1;
		AudioListener.pause=false;
	}

	//	------ENDING--------
	public  void RetryLevel()
	{
		
		LoadingScreen.SetActive (true);    

		// Build index 3 is reloaded both here and by NextLevel after it raises CurrentLevel, and
		// Start then reads the new value.
		StartCoroutine (LevelStart (3));

	}

	public void NextLevel(){

		Debug.Log (Levels.Length);
		// After level 10 this call does nothing.
		if (Current != 10) {
		Preferences.Instance.Level++;
		GameManager.Instance.CurrentLevel++;
				LoadingScreen.SetActive (true);

				StartCoroutine (LevelStart (3));
		}
	}



	//	----------BUCKS--------------
	public void BucksCheck()
	{
		
		// Pays by elapsed time: up to 60 s pays 5000, up to 180 s pays 3000, up to 300 s pays
		// 2000, and anything longer pays 1000.
		if (LevelTime <= 60) {
			TimeBucks = 5000;
		} else if (LevelTime > 60 && LevelTime <= 180) {
			TimeBucks = 3000;
		} else if (LevelTime > 180 && LevelTime <= 300) {
			TimeBucks = 2000;
		} else if (LevelTime > 300) {
			TimeBucks = 1000;
		} 


		// Pays by health slider in quarter steps: 1000, 2000, 3000 or 5000.
		if (helth.value <= 25) {
			HealthBucks = 1000;
		} else if (helth.value > 25 && helth.value <= 50) {
			HealthBucks = 2000;
		} else if (helth.value > 50 && helth.value <= 75) {
			HealthBucks = 3000;
		} else if (helth.value > 75) {
			HealthBucks = 5000;
		}


		// Example: 45 s, health 80 and 3 headshots give 5000 + 5000 + 1500 = 11500. This total is
		// then added to the currency.
		Preferences.Instance.TotalBucks =  TimeBucks + HealthBucks+(GameManager.Instance.headShootBonus*500);
		// The last argument staggers the three counters so they start 0.2, 0.9 and 1.4 seconds
		// after this call.
		StartCoroutine(CoinsAdjustwait(HealthBonus, HealthBucks,0));
		StartCoroutine(CoinsAdjustwait(TimeBonus, TimeBucks,1));
		StartCoroutine(CoinsAdjustwait(HeadShootBonus, GameManager.Instance.headShootBonus*500,2));
			
		// Currency is set to this level's total, cast to int.
		GameCurrency.Instance.Currency = (int)Preferences.Instance.TotalBucks;
		TotalBucks.text = string.Format ("{0}",GameCurrency.Instance.Currency);

	}
	
	
	//	-------ENDING--------
	



	IEnumerator CoinsAdjustwait(Text text,float amount,int count)
	{
		// The cases differ only in their first delay and in the pause at the end of case 2. Each
		// one counts up by showing amount divided by 100, 75, 50, 25, 10, 5, 3, 2 and then 1, 0.02
		// s apart, so 3000 shows 30, 40, 60, 120, 300, 600, 1000, 1500, 3000.
		switch(count)
		{
		case 0:
		if (amount > 0) {
			yield return new WaitForSeconds (0.2f);
			coinsaudio.Play ();
			yield return new WaitForSeconds (0.02f);
			text.text = string.Format ("{0}", ((int)amount / 100));
			yield return new WaitForSeconds (0.02f);
			text.text = string.Format ("{0}", ((int)amount / 75));
			yield return new WaitForSeconds (0.02f);
			text.text = string.Format ("{0}", ((int)amount / 50));
			yield return new WaitForSeconds (0.02f);
			text.text = string.Format ("{0}", ((int)amount / 25));
			yield return new WaitForSeconds (0.02f);
			text.text = string.Format ("{0}", ((int)amount / 10));
			yield return new WaitForSeconds (0.02f);
			text.text = string.Format ("{0}", ((int)amount / 5));
			yield return new WaitForSeconds (0.02f);
			text.text = string.Format ("{0}", ((int)amount / 3));
			yield return new WaitForSeconds (0.02f);
			text.text = string.Format ("{0}", ((int)amount / 2));
			yield return new WaitForSeconds (0.02f);
			text.text = string.Format ("{0}", ((int) amount));
			coinsaudio.Stop ();
			} else {
			// A zero amount shows blank text instead of a count.
			text.text = "  ";
	
		}
			break;
		case 1:
			if (amount > 0) {
				yield return new WaitForSeconds (0.9f);
				coinsaudio.Play ();
				yield return new WaitForSeconds (0.02f);
				text.text = string.Format ("{0}", ((int)amount / 100));
				yield return new WaitForSeconds (0.02f);
				text.text = string.Format ("{0}", ((int)amount / 75));
				yield return new WaitForSeconds (0.02f);
				text.text = string.Format ("{0}", ((int)amount / 50));
				yield return new WaitForSeconds (0.02f);
				text.text = string.Format ("{0}", ((int)amount / 25));
				yield return new WaitForSeconds (0.02f);
				text.text = string.Format ("{0}", ((int)amount / 10));
				yield return new WaitForSeconds (0.02f);
				text.text = string.Format ("{0}", ((int)amount / 5));
				yield return new WaitForSeconds (0.02f);
				text.text = string.Format ("{0}", ((int)amount / 3));
				yield return new WaitForSeconds (0.02f);
				text.text = string.Format ("{0}", ((int)amount / 2));
				yield return new WaitForSeconds (0.02f);
				text.text = string.Format ("{0}", ((int) amount));
				coinsaudio.Stop ();
			} else {
				text.text = "  ";

			}
			break;
		case 2:		
			if (amount > 0) {
				yield return new WaitForSeconds (1.4f);
				coinsaudio.Play ();
				yield return new WaitForSeconds (0.02f);
				text.text = string.Format ("{0}", ((int)amount / 100));
				yield return new WaitForSeconds (0.02f);
				text.text = string.Format ("{0}", ((int)amount / 75));
				yield return new WaitForSeconds (0.02f);
				text.text = string.Format ("{0}", ((int)amount / 50));
				yield return new WaitForSeconds (0.02f);
				text.text = string.Format ("{0}", ((int)amount / 25));
				yield return new WaitForSeconds (0.02f);
				text.text = string.Format ("{0}", ((int)amount / 10));
				yield return new WaitForSeconds (0.02f);
				text.text = string.Format ("{0}", ((int)amount / 5));
				yield return new WaitForSeconds (0.02f);
				text.text = string.Format ("{0}", ((int)amount / 3));
				yield return new WaitForSeconds (0.02f);
				text.text = string.Format ("{0}", ((int)amount / 2));
				yield return new WaitForSeconds (0.02f);
				text.text = string.Format ("{0}", ((int) amount));
				coinsaudio.Stop ();
				// Case 2 finishes last, so it pauses the game once all three counters are done.
				Time.timeScale=0;
			} else {
				yield return new WaitForSeconds (1.4f);
				text.text = "  ";
				Time.timeScale=0;

			}
			break;
		}	
	}
	// If Level Failed
	public void FailedInformation()
	{
		// Only levels 3, 5, 7 and 10 show an extra failure panel.
		if (Current == 3) {
			Level3FailedInfo.SetActive(true);		
		}
		else if (Current == 5) {
			Level5FailedInfo.SetActive(true);
		}
		else if (Current == 7) {
			Level7FailedInfo.SetActive(true);	
		}
		else if (Current == 10) {
			Level10FailedInfo.SetActive(true);
		}
	}
	// Main menu
	public void MainMenu()
	{

		LoadingScreen.SetActive (true);
		Time.timeScale = 1f;
		StartCoroutine (LevelStart (1));

	}
	//	------ENDING-----------
	//Store
	public void Store()
	{

		LoadingScreen.SetActive (true);
		Time.timeScale = 1f;
		StartCoroutine (LevelStart (4));		


	}
	//	-----------
	//	--------ENDING-------
	public void ExitGame(){
		
		Time.timeScale = 1f;
		StartCoroutine (LevelStart (1));	
		


	}

	IEnumerator LevelStart(int level)
	{

		// Loads by build index. The operation is stored so Update can show its progress.
		async = Application.LoadLevelAsync (level);

		FillBar.fillAmount = 0;
		LoadingScreen.SetActive (true);

		yield return async;

	}
	public void Rewardedvideo(){
		ShowAds (5);
	}
}
