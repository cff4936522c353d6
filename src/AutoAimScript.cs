using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the enemies in range and on screen; Target is the nearest of them.
/// </summary>
public class AutoAimScript : MonoBehaviour {
	public List<EnemyBehaviour> EnemiesList = new List<EnemyBehaviour> ();
	public EnemyBehaviour Target;

	public void Checkmindistance () {
		Target = null;
		foreach (EnemyBehaviour enemy in EnemiesList) {
			if (Target == null || enemy.Distance < Target.Distance)
				Target = enemy;
		}
	}
}
