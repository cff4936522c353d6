/*
 * Walks a CharacterController forward at moveSpeed from a random starting heading. It turns 90
 * degrees whenever a linecast between its child transforms "start" and "end" hits any collider.
 */
using UnityEngine;

[RequireComponent(typeof(CharacterController))]

public class PapulationScript : MonoBehaviour {

	private CharacterController controller;
	private Transform myTransform;
	public Transform start;
	public Transform end;

	public float moveSpeed = 5;
	

	RaycastHit hit;

	void Start () {
		controller = GetComponent<CharacterController>();
		start = transform.FindChild ("start");
		end = transform.FindChild ("end");
		myTransform = transform;


		// x is 0 to 3 and picks a turn of +90, -90, 180 or none.
		int x = Random.Range (0, 4);
		if (x == 0) {
			myTransform.eulerAngles = new Vector3 (0, myTransform.eulerAngles.y + 90f, 0);

		} else if (x == 1) {
			myTransform.eulerAngles = new Vector3 (0, myTransform.eulerAngles.y - 90f, 0);
		} else if (x == 2) {
			myTransform.eulerAngles = new Vector3 (0, myTransform.eulerAngles.y + 180f, 0);
		
		} else if (x == 3) {
			myTransform.eulerAngles = new Vector3 (0, myTransform.eulerAngles.y, 0);
		}
	}

	void Update () {
		Vector3 forward=transform.TransformDirection(Vector3.forward);
		// Move takes an offset for this frame, so scaling by deltaTime makes moveSpeed a rate in
		// units per second.
		controller.Move (forward*moveSpeed*Time.deltaTime);

		if(Physics.Linecast(start.position,end.position,out hit)){
			if(hit.collider.gameObject!=null){
				myTransform.eulerAngles = new Vector3 (0, myTransform.eulerAngles.y + 90f, 0);
				
			}
		}

	}


}
