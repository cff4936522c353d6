// The game's scenes, built in code as the editor's scene files would hold them: the real scripts,
// with blank placeholder objects where the inspector points at art or UI.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Opsive.ThirdPersonController;
using VoxelBusters.NativePlugins;

/// <summary>
/// Each scene method only creates objects and sets fields; the scripts' Awake, Start and Update
/// first run at the next Engine.Frame, after these values are in place.
/// </summary>
public static class Scenes {
	static readonly string[] WeaponKeys = { "Pistol", "Pistol2", "AssaultRifle", "MachineGun", "Shotgun" };
	/// <summary>
	/// Seventeen store items: indices 0 to 4 are the weapons, 5 to 12 cost 3000 and 13 to 16 cost
	/// 500.
	/// </summary>
	static readonly string[] ItemNames = { "AutoMag II", "AutoMag III", "StG 44", "Bren Light", "Remington 870", "Trevor", "StreetFigter", "Boss",
		"Slot8", "Slot9", "Slot10", "Slot11", "Slot12", "Drink", "AutoRelode", "AutoAim", "AutoHeadShoot" };

	public static void Register () {
		// No scene 2 is registered, so loading it makes Engine.Load throw.
		Engine.Scenes [0] = Splash;
		Engine.Scenes [1] = () => Debug.Log ("Main menu (scene 1): its scripts are not part of this code");
		Engine.Scenes [3] = Level;
		Engine.Scenes [4] = Store;
		Application.platform = RuntimePlatform.Android;
	}

	static void Splash () {
		Image bar = new GameObject ("filedbar").AddComponent<Image> ();
		// The stub Image starts full, so the bar is set empty here.
		bar.fillAmount = 0;
		new GameObject ("Splash").AddComponent<SplashScript> ().filedbar = bar;
	}

	static void Level () {
		LevelManager manager = new GameObject ("LevelManager").AddComponent<LevelManager> ();
		// Placeholders runs first so that the manager's object, UI and sound fields exist before
		// any of them is written or read.
		Placeholders (manager);
		manager.helth.value = 100;
		manager.Levels = new Level_Data[10];
		// Level i+1 sits at index i; spawn points are 10 apart on x, so level 3 spawns at (20, 0,
		// 0). Each level's objects start inactive.
		for (int i = 0; i < 10; i++)
			manager.Levels [i] = new Level_Data { Level_Object = Hidden ("Level" + (i + 1)), Spawn_Point = Make ("Spawn" + (i + 1), "Untagged", new Vector3 (i * 10, 0, 0)).transform,
				WholeInstruction = Hidden ("WholeInstruction" + (i + 1)), Instruction = "Level " + (i + 1) + ": clear the area", Objective = 2 };
		// CharacterHealth is a Health, so GetComponent<Health> on the player, as
		// CharacterRespawner.Spawn uses it, finds this component.
		GameObject player = Make ("Player", "Player", Vector3.zero, typeof(Rigidbody), typeof(Animator), typeof(PlayerData), typeof(CharacterHealth), typeof(Inventory), typeof(CharacterRespawner), typeof(CharacterIK));
		player.GetComponent<PlayerData> ().Weapons = Weapons (0);
		manager.Player_Main = player;
		// Tagged MainCamera so Camera.main finds it; with no rotation it looks along +z, toward
		// the enemies.
		manager.playerCamera = Make ("Main Camera", "MainCamera", new Vector3 (0, 1, -10), typeof(Camera)).transform;
		manager.level7Car = Make ("level7Car", "Untagged", new Vector3 (0, 0, 60)).transform;
		Make ("AutoAimScript", "Untagged", Vector3.zero, typeof(AutoAimScript));
		for (int i = 1; i <= 2; i++) {
			// x is i*3-3 and z is i*10, so the enemies stand at (0, 0, 10) and (3, 0, 20).
			EnemyBehaviour enemy = Make ("Enemy" + i, "Enemy", new Vector3 (i * 3 - 3, 0, i * 10), typeof(EnemyBehaviour), typeof(TerrorBehaviour1), typeof(Animator), typeof(AudioSource),
				typeof(BoxCollider), typeof(CapsuleCollider), typeof(bl_MiniMapItem)).GetComponent<EnemyBehaviour> ();
			enemy.Objective = enemy.isAutoAim = true;
			enemy.target = player.transform;
		}
		GameObject civilian = Make ("Civilian1", "Civilian", new Vector3 (-40, 0, 0), typeof(EnemyBehaviour), typeof(Animator), typeof(AudioSource), typeof(NavMeshAgent), typeof(Papolation));
		// Placed at the civilian's position itself, since a child does not follow its parent here.
		Make ("CivilianBody", "Untagged", civilian.transform.position, typeof(Health)).transform.parent = civilian.transform;
		Transform[] points = new Transform[3];
		for (int i = 0; i < 3; i++)
			points [i] = Make ("Point" + (i + 1), "CivilainPoint", new Vector3 (-50, 0, i * 10), typeof(BoxCollider)).transform;
		civilian.GetComponent<Papolation> ().TargetPoiints = points;
		GameObject walker = Make ("Walker", "Untagged", new Vector3 (100, 0, 0), typeof(CharacterController), typeof(PapulationScript));
		Make ("start", "Untagged", new Vector3 (100, 0, 1)).transform.parent = walker.transform;
		Make ("end", "Untagged", new Vector3 (100, 0, 3)).transform.parent = walker.transform;
		Image meter = Make ("pIndication", "Untagged", Vector3.zero, typeof(Image)).GetComponent<Image> ();
		meter.enabled = false;
		meter.fillAmount = 0;
		Make ("ParkingSpot", "Untagged", new Vector3 (0, 0, -50), typeof(ParkingSpot));
		// The car also carries the Player tag, so two objects share it; the player was made first.
		Make ("Car", "Player", new Vector3 (0, 0, -50), typeof(Rigidbody), typeof(BoxCollider), typeof(CarDistCalculator));
		Make ("PoliceCar", "Police", new Vector3 (0, 0, -50), typeof(Rigidbody), typeof(BoxCollider), typeof(CarDistCalculator));
	}

	static void Store () {
		StoreManager store = new GameObject ("StoreManager").AddComponent<StoreManager> ();
		Placeholders (store);
		store.guns = Panels ("Guns", 5);
		store.shield = Panels ("Shield", 3);
		store.bucks = Panels ("BuksPack", 5);
		store.Upgrads = Panels ("Upgrads", 4);
		// Priced 1000, 2000 and so on up to 5000 for the Shotgun.
		WeaponItemBO[] guns = Weapons (1000);
		store.inAppItems = new StoreItemBO[ItemNames.Length];
		for (int i = 0; i < ItemNames.Length; i++) {
			// The first five items are the weapon items themselves, so the name and image set
			// below land on guns[i]; the rest use their name as preference key.
			StoreItemBO item = i < 5 ? guns [i] : new StoreItemBO { preferenceKey = ItemNames [i], itemPrice = i < 13 ? 3000 : 500 };
			item.itemName = ItemNames [i];
			item.itemImage = new GameObject (ItemNames [i]).AddComponent<Image> ();
			new GameObject ("Button").transform.parent = item.itemImage.transform;
			store.inAppItems [i] = item;
		}
		// A second set of five pickups with the same names; Program's lookup by name returns the
		// earlier set from Weapons(1000).
		store.Bullets = Weapons (100);
		for (int i = 1; i <= 5; i++)
			new GameObject ("Pistol" + i + "Bullets");
		NPSettings.Billing.Products = new BillingProduct[6];
		for (int i = 0; i < 6; i++)
			NPSettings.Billing.Products [i] = new BillingProduct { Name = "BucksPack" + i };
	}

	/// <summary>
	/// The five weapons, which the store sells and the player picks up, priced price, 2 x price and so on.
	/// </summary>
	static WeaponItemBO[] Weapons (float price) {
		WeaponItemBO[] weapons = new WeaponItemBO[WeaponKeys.Length];
		for (int i = 0; i < weapons.Length; i++)
			weapons [i] = new WeaponItemBO { preferenceKey = WeaponKeys [i], itemPrice = price * (i + 1), perUnitPrice = 10, Weapon = Make (WeaponKeys [i], "Untagged", Vector3.zero, typeof(ItemPickup)).GetComponent<ItemPickup> () };
		return weapons;
	}

	static void Placeholders (MonoBehaviour script) {
		// Only public instance fields declared by the script's own class: GameObject fields get a
		// hidden object named after the field, UnityEngine.UI or AudioSource fields a new object
		// with that component, and any other field keeps its value.
		foreach (FieldInfo field in script.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
			if (field.FieldType == typeof(GameObject))
				field.SetValue (script, Hidden (field.Name));
			else if (field.FieldType.Namespace == "UnityEngine.UI" || field.FieldType == typeof(AudioSource))
				field.SetValue (script, new GameObject (field.Name).AddComponent (field.FieldType));
		}
	}

	static GameObject[] Panels (string name, int count) {
		GameObject[] panels = new GameObject[count];
		for (int i = 0; i < count; i++)
			panels [i] = Hidden (name + (i + 1));
		return panels;
	}

	static GameObject Hidden (string name) {
		GameObject hidden = new GameObject (name);
		// Inactive, so its scripts do not wake and GameObject.Find cannot see it until it is
		// activated.
		hidden.SetActive (false);
		return hidden;
	}

	static GameObject Make (string name, string tag, Vector3 position, params Type[] components) {
		GameObject made = new GameObject (name);
		made.tag = tag;
		made.transform.position = position;
		foreach (Type type in components)
			made.AddComponent (type);
		return made;
	}
}
