/*
 * Awards a level objective when the right car stays nearly still inside this trigger long enough
 * to fill a radial meter. OnTriggerStay runs one Parked step at a time, guarded by mParking, and
 * each step adds to the meter's fill. Leaving the trigger hides and empties the meter. Levels
 * below 6 accept the Player tag; later levels accept the Police tag.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;

public class ParkingSpot : MonoBehaviour {

	public Image mPIndication;
	public bool mParking;
	// Use this for initialization
	void Start () {

		// Replaces any Inspector value with the Image on the scene object named pIndication; if no
		// such object exists, Start throws.
		mPIndication = GameObject.Find("pIndication").GetComponent<Image>();
	
	}
	
	// Update is called once per frame
	void Update () {

	}


	void OnTriggerStay(Collider other)
	{
		Debug.Log("" + other.gameObject.tag);
		if (GameManager.Instance.CurrentLevel < 6) {
						if (other.gameObject.tag == "Player") {
								if (other.gameObject.GetComponent<Rigidbody>().velocity.magnitude < 0.1f && other.gameObject.GetComponent<CarDistCalculator>() != null && !mParking) {
										mParking = true;
										mPIndication.enabled = true;
										StartCoroutine (Parked (other.gameObject));
								}
						}
				} else {
						if (other.gameObject.tag == "Police") {
								if (other.gameObject.GetComponent<Rigidbody>().velocity.magnitude < 0.1f && other.gameObject.GetComponent<CarDistCalculator>() != null && !mParking) {
										mParking = true;
										mPIndication.enabled = true;
										StartCoroutine (Parked (other.gameObject));
								}
						}
				}
	}

	void OnTriggerExit(Collider other)
	{
		if (GameManager.Instance.CurrentLevel < 6) {
			if (other.gameObject.tag == "Player" && other.gameObject.GetComponent<CarDistCalculator>() != null)
			{
				mPIndication.enabled = false;
				mPIndication.fillAmount = 0f;
			}
		} else {
			if (other.gameObject.tag == "Police" && other.gameObject.GetComponent<CarDistCalculator>() != null)
			{
				mPIndication.enabled = false;
				mPIndication.fillAmount = 0f;
			}
		}

	}

	IEnumerator Parked(GameObject car) {

		// Each step waits 0.1 s and then adds 0.05, so a full meter takes about twenty steps,
		// roughly two seconds of standing still.
		yield return new WaitForSeconds(0.1f);

		mPIndication.fillAmount += 0.05f;
	
		if (mPIndication.fillAmount >= 1f) {

			GameManager.Instance.Objectives--;
			GameManager.Instance.LevelCheck();
			car.GetComponent<Rigidbody>().isKinematic = true;
			yield break;
		}

		// Cleared only while the meter is short, so that OnTriggerStay can start the next step and a
		// finished spot takes no further objective.
		mParking = false;
	}

}
