/*
 * Moves an animal with a NavMeshAgent between idle and walking through walkPoints, and then runs
 * it along runPoints once the shared static run flag is set or it is wounded. When a new target
 * lies more than 20 degrees off its heading, the animal first turns in place by hand in Update
 * before the agent takes over. GotHit applies damage by hit area, and death either plays an
 * animation or spawns a ragdoll. The animal stops on GunControl.finalShoot and resumes on
 * ActionCamera.resumeMotion. Animator state entries from AnimalAnimator and animation events from
 * AnimalAnimationEvents call back into it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AnimalAI : MonoBehaviour {

	public bool Attacker;
	public bool crocodile;
	public int idleAnims = 2;
	public int walkAnims = 1;
	public int sitIndex = 1;
	public float walkSpeed = 1f;
	public float runSpeed = 3f;
	public float destructionTime = 10f;
	public float health = 100f;
	public float headShotDamage = 100f;
	public float bodyDamage = 50f;
	public float lungDamage = 100f;
	public float neckDamage = 100f;
	public Transform[] walkPoints;
	public Transform[] runPoints;
	public AudioClip attackSound;
	public AudioClip attackSound2;
	public AudioClip hitSound;
	public AudioClip deathSound;
	
	
	public AudioClip idleSound;
	public AudioClip sitSound;
	public AudioClip walkSound;
	public AudioClip checkSound;
	
	public GameObject blood;
	public GameObject ragdoll;
	public bool checkEnable = true;
	
	[HideInInspector]
	public bool idle;
	[HideInInspector]
	public bool walking;
	[HideInInspector]
	public bool running;
	[HideInInspector]
	public bool prepareRun;
	[HideInInspector]
	public bool dead;
	
	

	private Collider[] myColliders;
	private Animator anim;
	private NavMeshAgent agent;
	private AnimalAttack attack;
	private AudioSource myAudio;
	
	/// <summary>
	/// Static, so one write affects every animal; Start clears it for non-stampede animals, and
	/// prepareRun makes each animal react to it only once.
	/// </summary>
	public static bool run;
	[HideInInspector]
	public bool stampede;
	
	private bool adjust;
	private bool rotateRight;
	private bool attackMode;
	private bool swimming;
	private bool motionStopped;
	private int destinationNumWalk;
	private int destinationNumRun;
	private float initialSpeed;
	
	bool alignment;
	
	Vector3 positionAlignment;
	Vector3 rotationAlignment;

	public delegate void StringEvent (string str);
	public static event StringEvent animalGotHit;
	public static event StringEvent animalDeath;
	public static event StringEvent animalDestroyed;
	public static event StringEvent enableBiteImage;
	
	public delegate void HealthEvent (int health, Transform trans);
	public static event HealthEvent enableHealthBar;
	
	void Start () {
	
		if (!stampede) {
			run = false;
		}
		idle = false;
		walking = false;
		running = false;
		adjust = false;
		rotateRight = false;
		prepareRun = false;
		dead = false;
		attackMode = false;
		motionStopped = false;
		alignment = false;
		// PlayWalkAnim increments before use, so with three walk points the targets go 1, 2, 0, 1
		// and so on.
		destinationNumWalk = 0;
		// Starts at -1 so the first ChangeRunDestination increments it to index 0.
		destinationNumRun = -1;
		

		if (!stampede) {
			PlayIdleAnim();
		}
		
		myAudio.loop = false;
		swimming = false;
	}
	
	
	void OnEnable() {
		ActionCamera.resumeMotion += ResumeMotion;
		GunControl.finalShoot += StopMotion;
	}
	
	void OnDisable() {
		ActionCamera.resumeMotion -= ResumeMotion;
		GunControl.finalShoot -= StopMotion;
	}
	
	void Awake() {
		anim = transform.GetChild(0).GetComponent<Animator>();
		agent = GetComponent<NavMeshAgent>();
		myColliders = GetComponentsInChildren<Collider>();
		attack = GetComponent<AnimalAttack>();
		myAudio = GetComponent<AudioSource>();
	}
	
	private void StopMotion() {
		// The speed is saved so ResumeMotion can restore it after it is zeroed here.
		initialSpeed = agent.speed;
		agent.Stop();
		agent.speed = 0f;
		if (anim) {
			anim.speed = 0f;
		}
		motionStopped = true;
	}
	
	private void ResumeMotion() {
		agent.speed = initialSpeed;
		if (!dead) {
			agent.Resume();
		}
		if (anim) {
			anim.speed = 1f;
		}
		motionStopped = false;
	}
	
	// Update is called once per frame
	void Update () {
		
		// PrepareRun destroys the walk points, and destroyed Unity objects compare equal to null,
		// so walking ends here.
		if (walking && walkPoints[0] == null) {
			walking = false;
		}
		
		// Once PositionAlignment has been called, the pose is pinned every frame; nothing here
		// clears alignment afterwards.
		if (alignment) {
			transform.position = positionAlignment;
			transform.eulerAngles = rotationAlignment;
		}
	
		if (run && !prepareRun && !motionStopped) {
			prepareRun = true;
			if (!dead && !motionStopped) {
				// Waits before running: 1–3 s with the Check animation first, 2–5 s without it, or
				// immediately for stampede animals.
				if (checkEnable) {
					StartCoroutine(PrepareRun(true, 1f, 3f));
				}
				else if (!stampede) {
					StartCoroutine(PrepareRun(false, 2f, 5f));
				}
				else {
					StartCoroutine(PrepareRun(false, 0f, 0));
				}
			}
		}
		
		
		
		// Within 1 unit of the current walk point, the animal halts and returns to idle.
		if (walkPoints[destinationNumWalk] != null && walking && Vector3.Distance(transform.position, walkPoints[destinationNumWalk].position) <= 1f && !dead && !motionStopped) {
			
			adjust = false;
			agent.velocity = Vector3.zero;
			agent.Stop();
			PlayIdleAnim();
		}
		
		
		
		if (running && (Vector3.Distance(transform.position, runPoints[destinationNumRun].position) <= 2f) && !dead && !motionStopped) {
			adjust = false;
			
			// At the last run point, a non-attacker reports itself destroyed and is removed; an
			// attacker switches to chasing GunControl.position through AnimalAttack.
			if (destinationNumRun >= runPoints.Length - 1) {
				if (!Attacker) {
					
					if (animalDestroyed != null) {
						animalDestroyed(string.Empty);
					}
					
					Destroy(gameObject);
					return;
				}else {
					attackMode = true;
					attack.enabled = true;
				}
				
			}
			
			ChangeRunDestination();
			
			
			
		}
		
		// Turning in place while the agent is stopped: turn speed is agent.speed*15 degrees per
		// second, so a runSpeed of 3 turns 45 degrees per second.
		if (adjust && !dead && !motionStopped) {
			transform.Translate(Vector3.forward*agent.speed*Time.deltaTime);
			if (rotateRight) {
				transform.Rotate(transform.up*agent.speed*Time.deltaTime*15f);
			}
			else {
				transform.Rotate(-transform.up*agent.speed*Time.deltaTime*15f);
			}
			
			float angle = walking ? Vector3.Angle(transform.forward, walkPoints[destinationNumWalk].position - transform.position) : attackMode ? Vector3.Angle(transform.forward, GunControl.position - transform.position) : Vector3.Angle(transform.forward, runPoints[destinationNumRun].position - transform.position);
			// Once the heading is within 20 degrees, control returns to the agent with the same
			// target that was used for the angle.
			if (angle < 20f) {
				adjust = false;
				
				if (walking) {
					agent.SetDestination(walkPoints[destinationNumWalk].position);
				}
				else if (attackMode) {
					agent.SetDestination(GunControl.position);
				}
				else {
					agent.SetDestination(runPoints[destinationNumRun].position);
				}
				
				agent.Resume();
			}
		}
		
	}
	
	public void PositionAlignment(Vector3 position, Vector3 rotation) {
		positionAlignment = position;
		rotationAlignment = rotation;
		alignment = true;
	}
	
	public void PlayIdleAnim() {
		if (!swimming) {
			walking = false;
			idle = true;
			int num;
			num = Random.Range(0, 5);
			
			int i;
			string parameter;
			
			for (i=0; i<walkAnims; i++) {
				parameter = "Walk" + i.ToString();
				anim.SetBool(parameter, false);
			}
			
			// Rolls 0–4, so there is a 1-in-5 chance of the sit idle "Idle{sitIndex}"; otherwise
			// one of Idle0 to Idle(sitIndex-1) is chosen, and with sitIndex 0 that is always
			// Idle0.
			if (num == 3 && sitIndex != 0) {
				parameter = "Idle" + sitIndex.ToString();
				anim.SetBool(parameter, true);
			}
			else {
				parameter = "Idle" + Random.Range(0, sitIndex).ToString();
				anim.SetBool(parameter, true);
			}
		}
		else {
			// While swimming there is no idle; the animal keeps walking.
			PlayWalkAnim();
		}
	}
	
	public void PlayIdleSound() {
		if (idleSound) {
			myAudio.Stop();
			myAudio.clip = idleSound;
			myAudio.Play();
		}
	}
	
	public void PlayWalkSound() {
		if (walkSound) {
			myAudio.Stop();
			myAudio.clip = walkSound;
			myAudio.Play();
		}
	}
	
	public void PlaySitSound() {
		if (sitSound) {
			myAudio.Stop();
			myAudio.clip = sitSound;
			myAudio.Play();
		}
	}
	
	public void PlayCheckSound() {
		if (checkSound) {
			myAudio.Stop();
			myAudio.clip = checkSound;
			myAudio.Play();
		}
	}
	
	/// <summary>
	/// Called from an animation event; each call while idle has a 1-in-5 chance of starting a walk.
	/// </summary>
	public void WalkAnim() {
		if (idle) {

			int num;
			num = Random.Range(0, 5);
			
			if (num == 1) {
				
				PlayWalkAnim();
			}

		}
	}
	
	void PlayWalkAnim() {
		walking = true;
		idle = false;
		destinationNumWalk++;
		if (destinationNumWalk >= walkPoints.Length) {
			destinationNumWalk = 0;
		}
		
		string parameter = "Walk" + Random.Range(0, walkAnims).ToString();
		anim.SetBool(parameter, true);
		
		int i;
		
		for (i=0; i<idleAnims; i++) {
			parameter = "Idle" + i.ToString();
			anim.SetBool(parameter, false);
		}
		
		// Out of water, ChangeWalkDestination is reached through AnimalAnimator when a walk state
		// is entered; swimming calls it directly.
		if (swimming) {
			ChangeWalkDestination();
		}
	}
	
	public void ChangeWalkDestination() {
		if (walking && walkPoints[destinationNumWalk] != null) {
			
			float angle = Vector3.Angle(transform.forward, walkPoints[destinationNumWalk].position - transform.position);
			if (angle > 20f) {
				
				agent.speed = walkSpeed;
				adjust = true;
				
				float angle2 = Vector3.Angle(transform.right, walkPoints[destinationNumWalk].position - transform.position);
				// An angle over 90 degrees from the right vector means the target lies to the
				// left.
				if (angle2 > 90f) {
					rotateRight = false;
				}
				else {
					rotateRight = true;
				}
			}
			else {
				agent.speed = walkSpeed;
				agent.SetDestination(walkPoints[destinationNumWalk].position);	
				agent.Resume();
			}
		}
	}
	
	IEnumerator PrepareRun (bool checkFirst, float minWait, float maxWait) {
		
		yield return new WaitForSeconds(Random.Range(minWait, maxWait));
		
		if (!running && !dead && !motionStopped) {
			
			// Destroying the walk points ends walking permanently, because Update clears walking
			// once the first of them is null.
			foreach (Transform trans in walkPoints) {
				if (trans != null) {
					Destroy(trans.gameObject);
				}
			}
			
			prepareRun = true;
			walking = false;
			adjust = false;
			agent.velocity = Vector3.zero;
			agent.Stop();
			
			int i;
			string parameter;
			
			for (i=0; i<idleAnims; i++) {
				parameter = "Idle" + i.ToString();
				anim.SetBool(parameter, false);
			}
			
			for (i=0; i<walkAnims; i++) {
				parameter = "Walk" + i.ToString();
				anim.SetBool(parameter, false);
			}
			
			if (checkEnable) {
				// With checkFirst set, Check is switched on and Run off; otherwise Run is switched
				// on and entering the Run state calls ChangeRunDestination.
				anim.SetBool("Check", checkFirst);
			}

			anim.SetBool("Run", !checkFirst);
			
			if (swimming) {
				ChangeRunDestination();
			}
			
		}
	}
	
	public void ChangeRunDestination() {
		if (!motionStopped) {
			running = true;
			Vector3 newPosition;
			if (attackMode) {
				newPosition = GunControl.position;
			}else {
				destinationNumRun++;
				// Clamping holds the index at the last point; with four points the index goes 0,
				// 1, 2, 3 and then stays at 3.
				destinationNumRun = Mathf.Clamp(destinationNumRun, 0, runPoints.Length-1);
				newPosition = runPoints[destinationNumRun].position;
			}
		
			float angle = Vector3.Angle(transform.forward, newPosition - transform.position);
			if (angle > 20f) {
				
				adjust = true;
				
				agent.velocity = Vector3.zero;
				agent.Stop();
				
				agent.speed = runSpeed;
				
				float angle2 = Vector3.Angle(transform.right, newPosition - transform.position);
				if (angle2 > 90f) {
					rotateRight = false;
				}
				else {
					rotateRight = true;
				}
			}
			else {
				agent.speed = runSpeed;
				agent.SetDestination(newPosition);	
				agent.Resume();
			}
		}
		
	}
	
	public void PlayAttackSound() {
		
		// Drops time to 0.2 speed, with a physics step of 0.004 to match.
		Time.timeScale = 0.2f;
		Time.fixedDeltaTime = 0.02f*Time.timeScale;
		
		if (attackSound2) {
			if (myAudio.isPlaying) {
				myAudio.Stop();
			}
			myAudio.clip = attackSound2;
			myAudio.Play();
		}
		
		if (enableBiteImage != null) {
			enableBiteImage(string.Empty);
		}
	}
	
	public void Attack() {
		if (attackSound) {
			if (myAudio.isPlaying) {
				myAudio.Stop();
			}
			myAudio.clip = attackSound;
			myAudio.Play();
		}
		anim.SetBool("Attack", true);
		// Disabling AnimalAttack stops its Update from calling Attack again.
		attack.enabled = false;
		GameplayControl.gameOver = true;
		GameplayControl.death = true;
	}
	
	public void GotHit(string hitArea, RaycastHit hitInfo) {
		
		// An unknown area changes no health, but blood, events and the run response still happen.
		switch (hitArea) {
			
		case "Head" : 
			health -= headShotDamage;
			break;
			
		case "Neck" : 
			health -= neckDamage;
			break;
			
		case "Lung" :
			health -= lungDamage;
			break;
			
		case "Body" :
			health -= bodyDamage;
			break;
		}	
		GameObject bld = (GameObject)Instantiate(blood, hitInfo.point, transform.rotation);
		bld.transform.up = hitInfo.normal;
		Destroy(bld, 2f);
		
		if (animalGotHit != null) {
			animalGotHit(hitArea);
		}
		
		// Example: at 100 health, a Body hit leaves 50 and the animal flees, while a Head hit
		// leaves 0 and it dies.
		if (health <= 0f) {
			Die();
		}
		else {
			
			if (!dead && !running) { 
				StartCoroutine(PrepareRun(false, 0f, 0));
			}
			
			
			StartCoroutine(HitSound());
		}
		
		enableHealthBar(Mathf.FloorToInt(health), transform);
		
	}
	
	/// <summary>
	/// Uses the same damage table as GotHit on a copy of health, so nothing changes; it returns
	/// true only if this hit would kill a living animal.
	/// </summary>
	public bool DeathCheck(string tag) {
		float health_check = health;
		
		bool death = false;
		
		switch (tag) {
			
		case "Head" : 
			health_check -= headShotDamage;
			break;
			
		case "Neck" :  
			health_check -= neckDamage;
			break;
			
		case "Lung" :
			health_check -= lungDamage;
			break;
			
		case "Body" :
			health_check -= bodyDamage;
			break;
		}	
		
		if (health_check <= 0f && !dead) {
			death = true;
		}
		
		return death;
	}
	
	IEnumerator HitSound() {
		
		yield return new WaitForSeconds(0.5f);
		if (hitSound) {
			if (myAudio.isPlaying) {
				myAudio.Stop();
			}
			myAudio.clip = hitSound;
			myAudio.Play();
		}
	}
	
	IEnumerator DeathSound() {
		
		yield return new WaitForSeconds(0.5f);
		if (deathSound) {
			if (myAudio.isPlaying) {
				myAudio.Stop();
			}
			myAudio.clip = deathSound;
			myAudio.Play();
		}
	}
	
	void Die() {
		
		if (!dead) {
		
			StartCoroutine(DeathSound());
			
			adjust = false;
			agent.velocity = Vector3.zero;
			agent.Stop();
			idle = false;
			dead = true;
			
			int i;
			string parameter;
			
			for (i=0; i<idleAnims; i++) {
				parameter = "Idle" + i.ToString();
				anim.SetBool(parameter, false);
			}
			
			for (i=0; i<walkAnims; i++) {
				parameter = "Walk" + i.ToString();
				anim.SetBool(parameter, false);
			}
			
			// Set tag for all colliders to "Untagged" so players can't check for animal collider tag
			for (i=0; i<myColliders.Length; i++) {
				myColliders[i].tag = "Untagged";
			}
			
			if (checkEnable) {
				anim.SetBool("Check", false);
			}

			anim.SetBool("Run", false);
			

			// A ragdoll is used only when the animal dies while running and a ragdoll prefab is
			// set.
			if (!running || ragdoll == null) {
				anim.SetBool("Die", true);
			}
			else {
				Ragdoll();
			}
			StopCoroutine("PrepareRun");
			
			
			if (animalDeath != null) {
				animalDeath(string.Empty);
			}
			
			Destroy(gameObject, destructionTime);
		}
	}
	
	void Ragdoll() {
		// Child 0 is the model whose Animator Awake cached; it is removed so the ragdoll replaces
		// it.
		Destroy(transform.GetChild(0).gameObject);
		GameObject rag = (GameObject)Instantiate(ragdoll, transform.position, transform.rotation);
		rag.GetComponentInChildren<Rigidbody>().AddForce((rag.transform.forward * 11000f));
		Destroy(rag, destructionTime);
	}
	
	public void Swim() {
		// Only crocodiles swim; for other animals both calls do nothing.
		if (crocodile) {
			anim.SetBool("Swim",true);
			swimming = true;
		}
	}
	
	public void EndSwim() {
		if (crocodile) {
			anim.SetBool("Swim",false);
			swimming = false;
		}
	}
}
