/*
 * Puts weapons into the scene's Inventory at start and exposes player health through the
 * CharacterHealth found in Awake, which runs before Start.
 */
using UnityEngine;
using Opsive.ThirdPersonController;


public class PlayerData : MonoBehaviour {
	public float Health;
	public WeaponItemBO[] Weapons;
	public GameObject Healthmonitor;

	CharacterHealth _healthmonitor;

	Inventory inventory;
	Health health;



	void Start () {
		// Clearing the first weapon's state makes loadWeapons treat it as not yet picked up.
		if (Weapons [0].getitemstate()) 
		{
			Weapons [0].setitemstate(false) ;
		}
		loadWeapons ();
	}
	void Awake(){
		inventory = FindObjectOfType<Inventory> ();
		_healthmonitor = FindObjectOfType<CharacterHealth> ();
	}

	public float PlayerHealth {
		
		get{
		return _healthmonitor.CurrentHealth;
		}
		set{

			// Setting PlayerHealth passes the value to Heal instead of assigning health directly.
			_healthmonitor.Heal (value);
		}
	}
	public void testmethod()
	{
		PlayerHealth = 50f;
		gameObject.GetComponent<Animator>().enabled = true;

	}
	public void loadWeapons()
	{
		for (int i = 0; i < Weapons.Length; i++) {
						if (inventory != null && !Weapons [i].getitemstate ()) {
								Weapons [i].Weapon.PickUpItems (inventory);
						}
				}
	}
}
