/*
 * Drives one enemy with a NavMeshAgent. Until alerted it idles or patrols. setAlert is reached
 * from Damage, PlayerDetector, ApplyDamage or canAlertOther in Start, and after it Update either
 * follows the player in FOLLOWER mode or shoots in place in WAYPOINTS mode. doShoot only sets
 * CanFire, and FixedUpdate turns that into raycast-checked shots at FireRate. ApplyDamage lowers
 * Health, and OnDead spawns a pushed ragdoll, counts the kill and destroys the enemy.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using lansaLor;

public class TerroristAI : MonoBehaviour {

	public NavMeshAgent agent;
	/// <summary>
	/// Unalerted behaviour chosen in Update: IDLE stands still and Patrol walks between parrolPoint
	/// entries.
	/// </summary>
	public enum StartBehave{
		IDLE,
		WALKER,
		Patrol
	}
	public GameObject model;
	public GameObject gunModel;
	public GameObject muzzle;
	public GameObject BulletEffect;
	public Animator animator;
	public Transform wayPoints;
	
	/// <summary>
	/// While true, Update halts the agent and FixedUpdate holds fire.
	/// </summary>
	public bool CanFreez = false;
	
	public StartBehave _StartBehave;
	/// <summary>
	/// Alerted behaviour: FOLLOWER moves around the player and fires in range, while WAYPOINTS
	/// stops and fires from where it stands.
	/// </summary>
	public enum AlertBehave{
		WAYPOINTS,
		FOLLOWER,
	}
	public AlertBehave _AlertBehave;
	
	public float StayTime = 5f;
	
	public float ShootingDistance = 5f;
	public float ShootTime = 3f;
	
	public bool isAlerted = false;
	public bool canAlertOther = false;
	
	public float FireRate = 0.3f;
	/// <summary>
	/// Accumulates only while the raycast reaches the player. With a 0.02 s fixed step and a
	/// FireRate of 0.3, one shot fires per 15 steps of clear sight.
	/// </summary>
	float _fireRateCounter;
	
	public float ReloadTime = 5f;
	float _reloadCounter;
	
	public float Health = 100f;
	public bool isDead = false;
	
	public Transform PlayerTarget;
	
	/// <summary>
	/// Blended value written to the animator's State_ID each Update: 0 for idle, 1 for walk or
	/// patrol and 3 for shooting, as set by the do methods.
	/// </summary>
	public float StateID = 0f;
	int patrolIndex = 0;
	
	public float speedOfchange = 2f;
	public float walkSpeed = 1.5f;
	public float runSpeed = 3.5f;
	
	public float PlayerDamageApply = 3.5f;
	
	public float hitForce = 25f;
	bool CanFire = false;
	RaycastHit OnHit;
	public AudioClip FireSound;
	public AudioClip[] AlertDialogues;
	AudioSource Audios = null;
	
	float pointFinder = 0f;
	
	public GameObject DeadBody;

	/// <summary>
	/// Child transforms of wayPoints and their world positions, filled in Start.
	/// </summary>
	public List<Transform> totalWaypoints = new List<Transform>();
	public List<Vector3> _totalWaypoints = new List<Vector3>();
	
	public bool isRandom = false;
	public int indexOfPosition = 0;
	
	float shootTimer = 0f;
	float stayTimer = 0f;
	
	/// <summary>
	/// The current random destination near the player in FOLLOWER mode.
	/// </summary>
	Vector3 tempPose;
	
	/// <summary>
	/// Name of the last hit trigger. Update halts the agent near the end of that animation state.
	/// </summary>
	string hit = string.Empty;

	public List<Transform> parrolPoint;

	public void setFreez(bool value){
		CanFreez = value;
	}
	
	// Use this for initialization
	void Start () {
		// wayPoints must be assigned. Its children are appended after any entries set in the
		// Inspector.
		for(int i = 0 ; i < wayPoints.childCount ; i++){
			totalWaypoints.Add(wayPoints.GetChild(i));
		}
		
		
		if(totalWaypoints.Count > 0){
			_totalWaypoints.Clear();
			for(int i = 0 ; i < totalWaypoints.Count ; i++){
				_totalWaypoints.Add(totalWaypoints[i].position);
			}
		}
		
		muzzle.SetActive(false);
		
		Audios = GetComponent<AudioSource>();
		

		// An enemy flagged canAlertOther starts out already alerted.
		if(canAlertOther)
			setAlert();

		
		if(FindObjectOfType<Greyman.OffScreenIndicator>()){
			FindObjectOfType<Greyman.OffScreenIndicator>().AddIndicator(transform , 0);
		}
		
		// An FPSPlayer must exist in the scene when no target has been assigned.
		if(PlayerTarget == null){
			PlayerTarget = FindObjectOfType<FPSPlayer>().gameObject.transform;
		}
	}
	
	void doIdle(){
		StateID = Mathf.Lerp(StateID , 0f , Time.deltaTime * speedOfchange);
		
		// Clamping to the range 0 to 0 forces StateID to exactly 0, overriding the Lerp.
		StateID = Mathf.Clamp(StateID , 0f , 0f);
		
		// The speed check makes this stop run once rather than every frame.
		if(agent.speed != 0f){
			agent.speed = 0f;
			agent.acceleration = 100f;
			agent.Stop();
			agent.velocity= Vector3.zero;
		}
	}
	
	/// <summary>
	/// parrolPoint needs at least two entries. The destination is set again every frame.
	/// </summary>
	void doPatrol(){
		StateID = Mathf.Lerp(StateID , 1f , Time.deltaTime * speedOfchange);
		StateID = Mathf.Clamp(StateID , 0f , 1f);
		
		agent.speed = 2f;
		// patrolIndex % 2 switches between the first two patrol points; it advances once the agent is
		// within 2 units.
		agent.SetDestination(parrolPoint[patrolIndex % 2].position);
		
		if(Vector3.Distance(agent.transform.position  , parrolPoint[patrolIndex % 2].position) <= 2f){
			patrolIndex++;
		}
	}
	
	void doWalk(){
		StateID = Mathf.Lerp(StateID , 1f , Time.deltaTime * speedOfchange);
		StateID = Mathf.Clamp(StateID , 0f , 1f);
		
		if(agent.speed != walkSpeed){
			agent.speed = walkSpeed;
			agent.acceleration = 8f;
			
			agent.Resume();
		}
		
		Quaternion rot = Quaternion.LookRotation(agent.desiredVelocity);
		
		// Turns the model, not the agent root, toward the path direction.
		model.transform.rotation = Quaternion.Slerp(model.transform.rotation , rot , Time.deltaTime * speedOfchange * 2f);
	}
	
	void doRun(){
		
	}
	
	/// <summary>
	/// A Player-tagged collider entering this trigger enables firing at once, even before any
	/// alert.
	/// </summary>
	void OnTriggerEnter(Collider col){
		if(col.tag == "Player"){
			doShoot(true);
		}
	}
	
	void FixedUpdate(){
		// Fires only while CanFire is set, the enemy is not frozen and no UI is open. Otherwise
		// the muzzle flash is hidden.
		if(CanFire && !CanFreez && GameUIManager.Instance.currentUI.Equals(UIType.Empty)){
			
			// Aims 0.5 units above the player's pivot. The first collider hit within 100 units
			// must be tagged Player, so any cover blocks the shot.
			Vector3 dir = (PlayerTarget.position + new Vector3(0f , .5f , 0f)) - muzzle.transform.position;

			if(Physics.Raycast(muzzle.transform.position , dir , out OnHit, 100f)){
				if(OnHit.collider.tag == "Player"){
					Debug.DrawRay(muzzle.transform.position , dir , Color.red);
					_fireRateCounter += Time.deltaTime;
					if(_fireRateCounter >= FireRate){
						_fireRateCounter = 0f;
						if(Audios)
							Audios.PlayOneShot(FireSound);
						muzzle.SetActive(true);
						// Each shot deals a flat PlayerDamageApply. The non-negative random offset
						// only tilts the spawned bullet effect and has no effect on the hit.
						PlayerTarget.GetComponent<FPSPlayer>().ApplyDamage(PlayerDamageApply , null , false);
						Vector3 _vecTemp = dir + new Vector3(Random.Range(0f , .25f) , Random.Range(0f , .8f), Random.Range(0f , .25f));
						Instantiate(BulletEffect , muzzle.transform.position , Quaternion.LookRotation(_vecTemp));
					}else{
						// Between shots the flash is off, so it shows for a single fixed step per
						// shot.
						muzzle.SetActive(false);
					}
				}
			}
		}else{
			muzzle.SetActive(false);
		}
	}

    /// <summary>
    /// Picks a point within radius of the player and returns the nearest NavMesh point that
    /// SamplePosition finds within that radius on area mask 1.
    /// </summary>
    Vector3 getRandomPoint(float radius)
    {
        Vector3 pos = Random.insideUnitSphere * radius;
        pos += PlayerTarget.position;
        NavMeshHit hit;
        NavMesh.SamplePosition(pos, out hit, radius, 1);
        return hit.position;
    }
	
	void doReload(){
		
	}
	
	/// <summary>
	/// Chases the player at speed 3 with firing enabled and switches to doShoot once within 10
	/// units.
	/// </summary>
	void DOLockPlayerShoot(bool canShoot){
		CanFire = canShoot;
		if(canShoot){
			StateID = Mathf.Lerp(StateID , 3f , Time.deltaTime * speedOfchange);
			StateID = Mathf.Clamp(StateID , 0f, 3f);
			
			agent.speed = 3f;
			agent.SetDestination(PlayerTarget.position);
			
			if(Vector3.Distance(PlayerTarget.position , transform.position) < 10f){
				doShoot(true);
			}
		}
	}
	
	/// <summary>
	/// Sets CanFire for FixedUpdate. When true, it also blends StateID toward 3, turns the model
	/// toward the player and halts the agent once.
	/// </summary>
	void doShoot(bool canShoot){
		CanFire = canShoot;
		if(canShoot){
			
			StateID = Mathf.Lerp(StateID , 3f , Time.deltaTime * speedOfchange);
			StateID = Mathf.Clamp(StateID , 0f , 3f);

			Vector3 _vecToFace = (PlayerTarget.position - transform.position);
			// Zeroing y keeps the model upright when the player is above or below it.
			_vecToFace.y = 0;
			Quaternion rot = Quaternion.LookRotation(_vecToFace);
			
			model.transform.rotation = Quaternion.Slerp(model.transform.rotation , rot , Time.deltaTime * speedOfchange * 2f);

			if(agent.speed != 0f){
				agent.speed = 0f;
				agent.acceleration = 100f;
				agent.Stop();
				agent.velocity= Vector3.zero;
			}
		}
	}

	/// <summary>
	/// Acts only on the first call: it plays a random alert line, sets isAlerted and finds the
	/// player if none is assigned. AlertDialogues must be non-empty whenever an AudioSource exists.
	/// </summary>
	public void setAlert(){
		if(!isAlerted){
			if(Audios)
			Audios.PlayOneShot(AlertDialogues[Random.Range(0 , AlertDialogues.Length)]);
			isAlerted = true;
			if(PlayerTarget == null){
				if(FindObjectOfType<FPSPlayer>()){
					PlayerTarget = FindObjectOfType<FPSPlayer>().gameObject.transform;
				}
			}
		}
	}
	
	public bool getAlert(){
		return isAlerted;
	}
	
	public bool canAlertOthers(){
		return canAlertOther;
	}
	
	/// <summary>
	/// Ignored after death. For example, Health 100 minus a 120 head hit gives -20, so OnDead runs.
	/// Each hit alerts the enemy and triggers one of Hitted_1 to Hitted_3, because the integer
	/// Random.Range excludes 4.
	/// </summary>
	public void ApplyDamage(float _dmg , Vector3 _dir , string _hittedOn){
		
		if(isDead) return;
		
		Health -= _dmg;
		
		if(Health <= 0){
            // Destroy inside OnDead takes effect only after the frame, so the lines below still
            // run.
            OnDead(_dir);
			isDead = true;
		}
		
		
		
		if(!getAlert())
			setAlert();
		
		
		hit = "Hitted_" + Random.Range(1 , 4).ToString();
		
		animator.SetTrigger(hit);
		
	}
	
	void OnDead(Vector3 dir){
		
		// Removes this enemy from the targeting list and sets isDea before the body is spawned.
		AuxiliaryTargeting.Instance.targets.Remove(transform);
		AuxiliaryTargeting.Instance.isDea = true;
		
		
		if(FindObjectOfType<Greyman.OffScreenIndicator>()){
			FindObjectOfType<Greyman.OffScreenIndicator>().RemoveIndicator(transform);
		}
		
		GameObject _dead = Instantiate(DeadBody , model.transform.position  , model.transform.rotation);
		
			Transform[] _ragdollParts = _dead.GetComponentsInChildren<Transform>();
			
			for(int i = 0 ; i < _ragdollParts.Length ; i++){
				
				if(_ragdollParts[i].gameObject.GetComponent<Rigidbody>()){
					// The impulse is dir × hitForce ÷ (fixedDeltaTime × 100). With a 0.02 s step
					// the divisor is 2, so a hitForce of 25 gives 12.5 × dir on every ragdoll
					// rigidbody.
					_ragdollParts[i].gameObject.GetComponent<Rigidbody>().AddForce(dir * hitForce / (Time.fixedDeltaTime *100) , ForceMode.Impulse);
				}
			}
		
		GameManager.instance.updateTerroristKills();
		
		Destroy(this.gameObject);
		
	}

	void Update () {
		
		// All AI stops once the game is Completed or Failed.
		if(GameManager.instance.gameState == GameState.Completed || GameManager.instance.gameState == GameState.Failed)
		return;
		
		if(!isDead){
			// The agent halts while frozen or during the last 10% of the current hit reaction. The
			// animator parameter and behaviour branches are skipped meanwhile.
			if((animator.GetCurrentAnimatorStateInfo(0).IsName(hit) && animator.GetCurrentAnimatorStateInfo(0).normalizedTime > .9f) || CanFreez){
				if(agent.speed != 0f){
					Debug.LogError("111");
					agent.speed = 0f;
					agent.velocity = Vector3.zero;
					agent.acceleration = 100f;
					agent.Stop();
				}
			}else{
				
				animator.SetFloat("State_ID" , StateID);
				
				if(!isAlerted){
					if(_StartBehave == StartBehave.IDLE){
						doIdle();
					}else if(_StartBehave == StartBehave.Patrol){
						doPatrol();
					}
				}else{
					// When alerted with no target, it finds the player and seeds tempPose, and
					// behaviour resumes on the next frame.
					if(PlayerTarget == null){
						if(FindObjectOfType<FPSPlayer>()){
							Debug.LogError("333");
							PlayerTarget = FindObjectOfType<FPSPlayer>().gameObject.transform;
							tempPose = getRandomPoint(5f);
						}
					}else{
							
							if(_AlertBehave == AlertBehave.FOLLOWER){
									// Within ShootingDistance it keeps firing. When it is not yet
									// within 1 unit of its destination, it picks a new random
									// point within 5 units of the player whenever the destination
									// differs from tempPose.
									if(Vector3.Distance(PlayerTarget.position , transform.position) < ShootingDistance){
									if(agent.remainingDistance < 1f){
										shootTimer += Time.deltaTime;
										if(shootTimer >= ShootTime){
											shootTimer = 0f;
											doShoot(true);
										}else{
											doShoot(true);
										}
									}else{
										
										doRun();
										doShoot(true);
										
										if(agent.destination != tempPose){
											tempPose = getRandomPoint(5f);
											agent.SetDestination(tempPose);
										}
									}
									}else{
									Debug.LogError("777");
									doRun();
									// Out of range, firing is disabled and no new destination is
									// set here.
									doShoot(false);
								}
							}else if(_AlertBehave == AlertBehave.WAYPOINTS){
								doShoot(true);
							}
					}
				}
			}
		}
	}
}
