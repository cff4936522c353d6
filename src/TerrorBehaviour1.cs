using UnityEngine;

/// <summary>
/// The enemy's AI; EnemyBehaviour turns it off and removes it when the enemy dies.
/// </summary>
public class TerrorBehaviour1 : MonoBehaviour {
}
