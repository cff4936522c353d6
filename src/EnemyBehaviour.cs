/*
 * Drives one enemy or civilian through auto-aim registration and a one-time death sequence,
 * checked every frame. While it is alive and auto-aim is on, Update keeps this object in the
 * shared AutoAimScript list only while it is on screen and within 50 units of target. Once isDead
 * and isOnce are both true, the death branch runs one time. Civilians at low health also run for
 * five seconds.
 */
using UnityEngine;
using System.Collections;
using Opsive.ThirdPersonController;

public class EnemyBehaviour : MonoBehaviour {
	public float Distance;
	public GameObject me;
	public Renderer merender;

	public bool isAutoAim;
	bool isadd;
	AutoAimScript autoAim;
	public Transform target;
	public bool isDead;
	public bool isOnce;

	public float shootRange=40f;

	public Health health;
	public bool Objective;
	bool isrun;

	void Start(){
		me = this.gameObject;
		merender = me.GetComponentInChildren<Renderer>();
		// Shared by every EnemyBehaviour, which all add themselves to and remove themselves from
		// its EnemiesList.
		autoAim = (AutoAimScript)FindObjectOfType (typeof(AutoAimScript));
		if (this.gameObject.tag == "Civilian") {
			health=this.gameObject.transform.GetComponentInChildren<Health>();

		}

	}
	IEnumerator Kinamatic()
	{
		yield return new WaitForSeconds (1f);

		Destroy (GetComponent<TerrorBehaviour1> ());
		GetComponent<Rigidbody> ().isKinematic = true;
		GetComponent<BoxCollider> ().enabled = false;
	}
	
	// Update is called once per frame
	void Update () {

		if(GameManager.Instance.isAutoHeadShoot && !GameManager.Instance.isAutoAim){
			// Clearing isadd lets the enemy be added again once auto-aim is switched back on.
			isadd=false;
		}



		// Only civilians cache health in Start. isrun keeps the run clip and the RunTime coroutine
		// from restarting every frame.
		if ((this.gameObject.tag == "Civilian") && (health.CurrentHealth <= 10f) && (!isrun)) {
			isrun=true;
			GetComponent<Animator> ().Play ("run");
			this.gameObject.GetComponent<UnityEngine.NavMeshAgent> ().speed = 3;
			StartCoroutine(RunTime());
		}

		if (isDead && isOnce) {
			// Cleared first so the death branch runs once per death.
			isOnce=false;
			if(GameManager.Instance.isAutoAim){
				autoAim.EnemiesList.Remove(this);
				autoAim.Checkmindistance();
			}
			if(this.gameObject.tag!="Civilian"){
				this.gameObject.GetComponent<TerrorBehaviour1>().enabled=false;

				GetComponent<Animator> ().Play ("DieBackShootStanding");
			
				// The added Rigidbody lets the body fall. Kinamatic makes it kinematic after one
				// second, and dieCorroutine makes sure that coroutine starts only once.
				this.gameObject.AddComponent<Rigidbody>().useGravity=true;
				if(!dieCorroutine){
					dieCorroutine=true;
					StartCoroutine(Kinamatic());
				}
				this.gameObject.GetComponent<AudioSource>().Play();
				if(Objective){
					GameManager.Instance.Objectives--;
					GameManager.Instance.LevelCheck();
				}
				this.gameObject.GetComponent<bl_MiniMapItem>().HideItem();
				Destroy(GetComponent<CapsuleCollider>());
				StartCoroutine(EnemDead());
			}
			else{
				// Integer Random.Range excludes the upper bound, so x is 0 or 1 and one of the two
				// clips always plays.
				int x=Random.Range(0,2);
				switch(x){
				case 0:
					GetComponent<Animator> ().Play ("Die");
					break;
				case 1:
					GetComponent<Animator> ().Play ("Die2");
					break;
				}
				
				this.gameObject.GetComponent<AudioSource>().Play();
				this.gameObject.GetComponent<UnityEngine.NavMeshAgent>().Stop();
				Destroy(this.gameObject,2f);

			}
		}else if(!isDead && isAutoAim && GameManager.Instance.isAutoAim){
			Distance=Vector3.Distance(target.transform.position,transform.position);
			Vector3 ScreenPos=Camera.main.WorldToViewportPoint(this.transform.position);
			// z > 0 means the enemy is in front of the camera, and x must stay 5% inside each side
			// edge.
			bool inview=ScreenPos.z >0 && ScreenPos.x >0.05f && ScreenPos.x <0.95f && ScreenPos.y >0 && ScreenPos.y <1;
			if(inview && Distance<=50f){
				// isadd makes each add and remove happen once per enter or leave, so the list
				// holds no duplicates.
				if(!isadd){
					isadd=true;
					autoAim.EnemiesList.Add(this);
					autoAim.Checkmindistance();
				}
			}else{
				if(isadd){
					isadd=false;
					autoAim.EnemiesList.Remove(this);
					autoAim.Checkmindistance();
				}

			}
		}
	}
	bool dieCorroutine;
	
	IEnumerator EnemDead(){
		yield return new WaitForSeconds(.8f);
		isOnce=false;
	}

	IEnumerator RunTime(){
		yield return new WaitForSeconds(5f);
		// If the civilian died during the five seconds, it stays as it is and does not go back to
		// walking.
		if (!isDead) {
			GetComponent<Animator> ().Play ("walk");
			this.gameObject.GetComponent<UnityEngine.NavMeshAgent> ().speed = 1;
		}
	}


}
