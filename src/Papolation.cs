/*
 * Sends a NavMeshAgent civilian to a random waypoint, then to a different random one at each
 * trigger tagged CivilainPoint.
 */
using UnityEngine;

public class Papolation : MonoBehaviour {

	private UnityEngine.NavMeshAgent me;
	public Transform[] TargetPoiints;
	int currentPosition;

	void Start () {
		me = GetComponent<UnityEngine.NavMeshAgent> ();

		if (this.gameObject.CompareTag ("Civilian")) {
			currentPosition = Random.Range (0, TargetPoiints.Length);
			me.destination = TargetPoiints [currentPosition].position;
		}	
	}
	
	void OnTriggerEnter(Collider col)
	{
		if (col.CompareTag ("CivilainPoint")) {
			
			int x;
			// This loop needs at least two waypoints to find an index different from
			// currentPosition.
			do {
				x = Random.Range (0, TargetPoiints.Length);
			} while(x==currentPosition);
			me.destination = TargetPoiints [x].position;
			currentPosition=x;

		}	
	}
}
