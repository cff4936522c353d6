/*
 * Splash screen that fills a progress bar and then loads the scene at build index 1, or loads it
 * at once when SplashBtn is pressed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;    
	    
	public class SplashScript : MonoBehaviour {     

 public Image filedbar; 

	void Start()
	{
		StartCoroutine(Splashwait());
	}

	public void SplashBtn()
	{
		Application.LoadLevel(1);
		
	}
	/// <summary>
	/// Ten adds of 0.1, each followed by a 0.6 s wait, fill the bar in about six seconds. The last
	/// add goes past 1, which Image clamps, just before the scene loads.
	/// </summary>
	IEnumerator Splashwait()
	{
		filedbar.fillAmount += 1.0f / 10;
		yield return new WaitForSeconds(.6f);
		
		filedbar.fillAmount += 1.0f / 10;
		yield return new WaitForSeconds(.6f);

		filedbar.fillAmount += 1.0f / 10;
		yield return new WaitForSeconds(.6f);

		filedbar.fillAmount += 1.0f / 10;
		yield return new WaitForSeconds(.6f);

		filedbar.fillAmount += 1.0f / 10;
		yield return new WaitForSeconds(.6f);

		filedbar.fillAmount += 1.0f / 10;
		yield return new WaitForSeconds(.6f);

		filedbar.fillAmount += 1.0f / 10;
		yield return new WaitForSeconds(.6f);

		filedbar.fillAmount += 1.0f / 10;
		yield return new WaitForSeconds(.6f);

		filedbar.fillAmount += 1.0f / 10;
		yield return new WaitForSeconds(.6f);

		filedbar.fillAmount += 1.0f / 10;
		yield return new WaitForSeconds(.6f);


		filedbar.fillAmount += 1.0f / 10;

		Application.LoadLevel (1);
	}
}
