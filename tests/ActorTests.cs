/*
 * Drives single actors in scene 3 through script commands and checks how they react: enemy and
 * civilian deaths, a hurt civilian fleeing, auto-aim target tracking, civilian waypoints, a walker
 * turning at obstacles, the parking meter, and weapon pickup with healing. Each test starts from
 * Playing or Level, then alternates Run waits with assertions on components looked up by object
 * name.
 */
using Opsive.ThirdPersonController;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ActorTests : Play {
	/// <summary>
	/// A missing object makes the GetComponent call throw, while a component that was destroyed
	/// reads as null, which the Assert.Null checks depend on.
	/// </summary>
	static T Of<T> (string name) where T : Component {
		return GameObject.Find (name).GetComponent<T> ();
	}

	[Fact]
	public void DeadEnemyFallsAndCountsOnce () {
		Playing (1);
		// The flags are set before two short waits so the death handling has had two steps to run
		// before the first checks.
		Run ("set Enemy1.isDead true", "set Enemy1.isOnce true", "wait 0.02", "wait 0.02");
		Assert.False (Of<TerrorBehaviour1> ("Enemy1").enabled);
		Assert.Equal ("DieBackShootStanding", Get ("Enemy1.state"));
		Assert.True (Of<Rigidbody> ("Enemy1").useGravity && Of<AudioSource> ("Enemy1").isPlaying && Of<bl_MiniMapItem> ("Enemy1").hidden);
		Assert.Null (Of<CapsuleCollider> ("Enemy1"));
		Assert.Equal (1, GameManager.Instance.Objectives);
		// After one more second the behaviour component is destroyed, the body is frozen as
		// kinematic and its box collider is off, so the corpse no longer moves or collides.
		Run ("wait 1");
		Assert.Null (Of<TerrorBehaviour1> ("Enemy1"));
		Assert.True (Of<Rigidbody> ("Enemy1").isKinematic);
		Assert.False (Of<BoxCollider> ("Enemy1").enabled);
	}

	[Fact]
	public void WoundedCivilianRunsThenDiesAndGoes () {
		Playing (1);
		// Health 10 on CivilianBody sends Civilian1 running at speed 3 within one step, and the
		// flight ends within five seconds.
		Run ("set CivilianBody.CurrentHealth 10", "wait 0.02");
		Assert.Equal ("run", Get ("Civilian1.state"));
		Assert.Equal (3f, Get ("Civilian1.speed"));
		Run ("wait 5");
		Assert.Equal ("walk", Get ("Civilian1.state"));
		Assert.Equal (1f, Get ("Civilian1.speed"));
		Run ("set Civilian1.isDead true", "set Civilian1.isOnce true", "wait 0.02");
		// The death can pick either of two states, so both are accepted.
		Assert.Contains ((string)Get ("Civilian1.state"), new[] { "Die", "Die2" });
		Assert.True (Of<NavMeshAgent> ("Civilian1").isStopped && Of<AudioSource> ("Civilian1").isPlaying);
		Run ("wait 2");
		Assert.Null (GameObject.Find ("Civilian1"));
	}

	[Fact]
	public void AutoAimTracksEnemiesInRangeAndView () {
		Playing (1);
		AutoAimScript aim = Of<AutoAimScript> ("AutoAimScript");
		// While auto-aim is off the list stays empty even with enemies nearby.
		Run ("wait 0.1");
		Assert.Empty (aim.EnemiesList);
		GameManager.Instance.isAutoAim = true;
		Run ("wait 0.1");
		Assert.Equal ("Enemy1, Enemy2", string.Join (", ", aim.EnemiesList));
		Assert.Equal ("Enemy1", aim.Target.name);
		// When the current target dies, the next listed enemy takes its place.
		Run ("set Enemy1.isDead true", "set Enemy1.isOnce true", "wait 0.02");
		Assert.Equal ("Enemy2", aim.Target.name);
		// Both positions drop Enemy2 from the list: the first lies farther along z, the second off
		// to the side. With no enemy left, Target is cleared.
		GameObject.Find ("Enemy2").transform.position = new Vector3 (0, 0, 60);
		Run ("wait 0.02");
		Assert.Empty (aim.EnemiesList);
		GameObject.Find ("Enemy2").transform.position = new Vector3 (40, 0, 20);
		Run ("wait 0.02");
		Assert.Empty (aim.EnemiesList);
		Assert.Null (aim.Target);
	}

	[Fact]
	public void CivilianHeadsForAnotherPointAtEachPoint () {
		Playing (1);
		NavMeshAgent agent = Of<NavMeshAgent> ("Civilian1");
		Vector3 heading = agent.destination;
		// A car trigger leaves the destination unchanged; only a point trigger picks a new one.
		Run ("call Civilian1.OnTriggerEnter Car");
		Assert.Equal (heading, agent.destination);
		for (int i = 0; i < 10; i++) {
			Run ("call Civilian1.OnTriggerEnter Point1");
			Assert.NotEqual (heading, agent.destination);
			// Over ten touches, each new destination differs from the last but always keeps x at
			// -50.
			Assert.Equal (-50, agent.destination.x);
			heading = agent.destination;
		}
	}

	[Fact]
	public void WalkerWalksAheadAndTurnsAtAnObstacle () {
		Level (1);
		Run ("wait 0.1");
		Transform walker = GameObject.Find ("Walker").transform;
		float yaw = walker.eulerAngles.y;
		Assert.Equal (0, yaw % 90);
		Vector3 from = walker.position;
		Run ("wait 0.1");
		// Moving 0.5 units in 0.1 s along its own forward axis gives a speed of 5 units per
		// second.
		Assert.Equal (0.5f, Vector3.Distance (from, walker.position), 3);
		Assert.Equal (0, Vector3.Distance (walker.position, from + walker.TransformDirection (Vector3.forward) * 0.5f), 3);
		// A crate with a box collider at (100, 0, 2) makes the walker add 90 degrees to its yaw
		// within 0.02 s, wrapping at 360, so 270 becomes 0.
		new GameObject ("Crate").AddComponent<BoxCollider> ().transform.position = new Vector3 (100, 0, 2);
		Run ("wait 0.02");
		Assert.Equal ((yaw + 90) % 360, walker.eulerAngles.y);
	}

	[Fact]
	public void StillCarFillsTheMeterAndParks () {
		Playing (1);
		// In level 1 a police car leaves the meter at zero.
		Run ("call ParkingSpot.OnTriggerStay PoliceCar", "wait 0.12");
		Assert.Equal (0, Of<Image> ("pIndication").fillAmount);
		// Twenty stays of 0.12 s by the plain car complete the parking, which counts the objective
		// and freezes the car as kinematic.
		for (int i = 0; i < 20; i++)
			Run ("call ParkingSpot.OnTriggerStay Car", "wait 0.12");
		Assert.True (Of<Image> ("pIndication").enabled);
		Assert.Equal (1, GameManager.Instance.Objectives);
		Assert.True (Of<Rigidbody> ("Car").isKinematic);
		// One more stay after parking does not count the objective a second time.
		Run ("call ParkingSpot.OnTriggerStay Car", "wait 0.12");
		Assert.Equal (1, GameManager.Instance.Objectives);
		// When a car other than the parked one exits, the meter stays full; when the parked car
		// exits, the meter resets to 0 and is hidden.
		Run ("call ParkingSpot.OnTriggerExit PoliceCar");
		Assert.Equal (1, Of<Image> ("pIndication").fillAmount);
		Run ("call ParkingSpot.OnTriggerExit Car");
		Assert.Equal (0, Of<Image> ("pIndication").fillAmount);
		Assert.False (Of<Image> ("pIndication").enabled);
	}

	[Fact]
	public void FromLevelSixOnlyPoliceCarsPark () {
		// From level 6 the roles swap: the plain car is ignored, while each police car stay of
		// 0.12 s adds 0.05, and its exit clears the meter.
		Playing (6);
		Run ("call ParkingSpot.OnTriggerStay Car", "wait 0.12");
		Assert.Equal (0, Of<Image> ("pIndication").fillAmount);
		Run ("call ParkingSpot.OnTriggerStay PoliceCar", "wait 0.12");
		Assert.Equal (0.05f, Of<Image> ("pIndication").fillAmount);
		Run ("call ParkingSpot.OnTriggerExit PoliceCar");
		Assert.Equal (0, Of<Image> ("pIndication").fillAmount);
	}

	[Fact]
	public void PlayerPicksUpFirstAndBoughtWeaponsAndHeals () {
		// The bought flag for MachineGun is cleared, yet the inventory still holds Pistol then
		// MachineGun.
		PlayerPrefsX.SetBool ("MachineGun", false);
		Level (1);
		Run ("wait 0.02");
		Assert.Equal ("Pistol, MachineGun", string.Join (", ", Of<Inventory> ("Player").Items));
		Run ("set Player.CurrentHealth 30");
		// The Animator is turned off first so the test can see testmethod turn it back on; the
		// call lifts health from 30 to 80, that is 50 points.
		Of<Animator> ("Player").enabled = false;
		Assert.Equal (30f, Get ("Player.PlayerHealth"));
		Run ("call Player.testmethod");
		Assert.Equal (80f, Get ("Player.PlayerHealth"));
		Assert.True (Of<Animator> ("Player").enabled);
	}
}
