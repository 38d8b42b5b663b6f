/*
 * Fires a sniper shot from the screen centre and applies its effect to whatever the ray hits. Fire
 * is the entry point: it sets the firing flags on the first Bear-tagged enemy, plays the shoot
 * animation and, when the one-second SniperFireTimer created in Start allows it, calls FireOneShot
 * and then ReloadGun. FireOneShot sorts the hit by collider tag: human enemies lose health, Bear
 * enemies have their health forced to zero, and some kills switch to a random kill camera with
 * slow motion that TimeReset later undoes. The shared Constants statics carry damage values and
 * the slow-motion flag to other scripts.
 */
using UnityEngine;
using System.Collections;
  
public class GunFireScriptSniper : MonoBehaviour {
	//animation
	[System.Serializable]
	public class SniperGunAnimations{
		/// <summary>
		/// Clips are played by name through the legacy animation component, so each must be
		/// assigned and present on that component.
		/// </summary>
		public AnimationClip Bolt;
		public AnimationClip Idle;
		public AnimationClip Shoot;
	}
	public SniperGunAnimations Anim;

	//fire
	private RaycastHit hit;
	public float Reload;
	public GameObject FPSMain;
	public GameObject prefab_timer; //Timer to fire gun only after few sec
	/// <summary>
	/// Created from prefab_timer in Start with a 1-second duration; Fire only shoots when its
	/// Toggle call returns true.
	/// </summary>
	Timer SniperFireTimer;
	public GameObject HolesPrefab;
	public GameObject HolesPrefab1;
	public GameObject BloodSplater;
	public bool zoomOut;
	public int RandomHeadShotNumber;
	private GameObject[] enemiesList;
	private GameObject[] enemiesList1;
	private GameObject[] enemiesList2;
	public GameObject ZoomView;
	public GameObject Player;
	Vector3 explosionPos;
	float dist;
	
	public Camera FPSCamera;
	public float power = 100f;
	private float Radius = 5f;
	/// <summary>
	/// Bear kills farther than this from Player (20 units by default) get a kill camera; closer
	/// ones get only slow motion.
	/// </summary>
	public float RadiusRange = 20f;
	
	
	void  Start (){
		Reload = Constants.SniperGunReload;
		Debug.Log("value of reload"+Reload);
		//gun fire timer
		SniperFireTimer = CreateTimer(1.0f);
		SniperFireTimer.StartTimer();
	}


	
	void  Update (){
		// Integer division picks the centre pixel, e.g. a 1921 by 1080 screen gives (960, 540);
		// Update only draws a debug line along this ray and fires nothing.
		float x=Screen.width/2;//Getting the center point of x and y axis
		float y=Screen.height/2;
		Ray rayOrigin = FPSCamera.ScreenPointToRay(new Vector3(x,y,0));
		Debug.DrawRay(rayOrigin.origin, rayOrigin.direction*1000.0f, Color.red);
	}
	

	/// <summary>
	/// Waits one second of scaled time after a shot, then blends into the Bolt clip over 0.1 s.
	/// </summary>
	IEnumerator ReloadGun(){
		Debug.Log("Coming Here");
		yield return new WaitForSeconds(1.0f);
		animation.CrossFade(Anim.Bolt.name, 0.1f);

	}
	
	//for firing one bullet
	public void FireOneShot(){
		// Plays the shot sound now and the reload sound one second later, both by SendMessage, so
		// a GameObject named SoundManager must exist or Find returns null and the call throws.
		GameObject.Find("SoundManager").SendMessage("Play_SniperGun_Sound");
		
		StartCoroutine(PlayReloadSound());
		
		float x=Screen.width/2;//Getting the center point of x and y axis
		float y=Screen.height/2;
		Ray rayOrigin = FPSCamera.ScreenPointToRay(new Vector3(x,y,0));
		Debug.DrawRay(rayOrigin.origin, rayOrigin.direction*1000.0f, Color.red);
		// The ray has no length limit; if it hits nothing, no branch below runs.
		if (Physics.Raycast(rayOrigin.origin, rayOrigin.direction, out hit)) {
			Debug.Log ("Collider name"+hit.collider.name);
			// Head hits on human enemies subtract the sniper damage; the isDestroyed test lets the
			// death sequence run only once per enemy, even if it is hit again during the
			// one-second destroy delay.
			if(hit.collider.tag == "EnemySoldierHead"){
				Debug.Log("In colliding Enemy Soldier Head");	
				hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().SoldierHealth -= Constants.PlayerBulletFactorSniperGun;
				if(hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().SoldierHealth<=0.0f && !hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().isDestroyed){
					hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().isDestroyed = true;
					hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().HitBullet = true;
					hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().MoveCompleted = false;
					hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().SendMessage("InitailaizeDeath");
					ZoomView.SetActive(false);
					// Range with int arguments excludes 3, so each of the three kill cameras has
					// an equal chance.
					int RandomCameraNumber = UnityEngine.Random.Range(0,3);
						if(RandomCameraNumber == 0){
							hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().CivilFighterCamera.gameObject.SetActive(true);
							}
						else if(RandomCameraNumber == 1){
							hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().CivilFighterCamera1.gameObject.SetActive(true);
							
							}
						else if(RandomCameraNumber == 2){
							hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().CivilFighterCamera2.gameObject.SetActive(true);
							}
					// Slow motion also slows WaitForSeconds, so TimeReset's one second lasts about
					// 3.3 real seconds at a scale of 0.3, and the 1-second Destroy delay runs on
					// the same scaled clock.
					Time.timeScale = 0.3f;
					Constants.isGameSlow = true;
					StartCoroutine(TimeReset());
					Destroy(hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().gameObject,1.0f);
				}	
			}
				// Tested on its own rather than as an else of the head branch. It first sets the
				// firing flags on one Bear: the second one found when there are several, otherwise
				// the only one.
				if(hit.collider.gameObject.tag == "EnemySoldierTowersHead"){
					Debug.Log("hitting deer");
					enemiesList = GameObject.FindGameObjectsWithTag("Bear");
					Debug.Log("Head waly"+ enemiesList.Length);
					if(enemiesList.Length > 1){
						for(int i =0;i<enemiesList.Length;i++){
							
							if(i == 1){
								if(!enemiesList[1].gameObject.GetComponent<BearMovementScript>().isStartFiring){
									enemiesList[1].gameObject.GetComponent<BearMovementScript>().isStartFiring = true;
								}
								if(!enemiesList[1].gameObject.GetComponent<BearMovementScript>().fireOn){
									enemiesList[1].gameObject.GetComponent<BearMovementScript>().fireOn = true;
								}
							}
						}
					}
					else
					{
						if(!enemiesList[0].gameObject.GetComponent<BearMovementScript>().isStartFiring){
							enemiesList[0].gameObject.GetComponent<BearMovementScript>().isStartFiring = true;
						}
						if(!enemiesList[0].gameObject.GetComponent<BearMovementScript>().fireOn){
							enemiesList[0].gameObject.GetComponent<BearMovementScript>().fireOn = true;
						}
					}
					explosionPos = hit.collider.gameObject.GetComponentInParent<BearMovementScript>().gameObject.transform.position;
					
					GameObject g = (GameObject)Instantiate(BloodSplater, hit.point,transform.rotation);
					Destroy(g,0.3f);
					// Health is forced to 0, so one hit always kills unless isDestroyed is already
					// set.
					hit.collider.gameObject.GetComponentInParent<BearMovementScript>().SoldierHealth = 0;
					if(hit.collider.gameObject.GetComponentInParent<BearMovementScript>().SoldierHealth<=0.0f && !hit.collider.gameObject.GetComponentInParent<BearMovementScript>().isDestroyed){
					hit.collider.gameObject.GetComponentInParent<BearMovementScript>().isDestroyed = true;
					hit.collider.gameObject.GetComponentInParent<BearMovementScript>().HitBullet = true;
					hit.collider.gameObject.GetComponentInParent<BearMovementScript>().MoveCompleted = false;
					hit.collider.gameObject.GetComponentInParent<BearMovementScript>().SendMessage("InitailaizeDeath");
						
						// Distance is measured from the hit collider, not the enemy root, to
						// Player; e.g. 25 units against RadiusRange 20 gets a kill camera and 15
						// does not, but slow motion applies either way.
						dist = Vector3.Distance(hit.collider.gameObject.transform.position, Player.transform.position);
						ZoomView.SetActive(false);
						if(dist>RadiusRange){
							int RandomCameraNumber = UnityEngine.Random.Range(0,3);
							if(RandomCameraNumber == 0){
								hit.collider.gameObject.GetComponentInParent<BearMovementScript>().CivilFighterCamera.gameObject.SetActive(true);
								}
							else if(RandomCameraNumber == 1){
								hit.collider.gameObject.GetComponentInParent<BearMovementScript>().CivilFighterCamera1.gameObject.SetActive(true);
								
								}
							else if(RandomCameraNumber == 2){
								hit.collider.gameObject.GetComponentInParent<BearMovementScript>().CivilFighterCamera2.gameObject.SetActive(true);
								}
						}
						Time.timeScale = 0.3f;
						Constants.isGameSlow = true;
						StartCoroutine(TimeReset());
						Destroy(hit.collider.gameObject.GetComponentInParent<BearMovementScript>().gameObject,1.0f);
					}	
				}
					// Body hits on tower enemies kill the same way but without kill camera or slow
					// motion, and the object is removed after 5 s.
					if(hit.collider.tag == "EnemySoldierTowers"){
						Debug.Log("Deer Hit");
						Debug.Log("Head waly"+ enemiesList.Length);
						enemiesList = GameObject.FindGameObjectsWithTag("Bear");
						if(enemiesList.Length > 1){
						for(int i =0;i<enemiesList.Length;i++){
							
							if(i == 1){
								if(!enemiesList[1].gameObject.GetComponent<BearMovementScript>().isStartFiring){
									enemiesList[1].gameObject.GetComponent<BearMovementScript>().isStartFiring = true;
								}
								if(!enemiesList[1].gameObject.GetComponent<BearMovementScript>().fireOn){
									enemiesList[1].gameObject.GetComponent<BearMovementScript>().fireOn = true;
								}
							}
						}
					}
					else
					{
						if(!enemiesList[0].gameObject.GetComponent<BearMovementScript>().isStartFiring){
							enemiesList[0].gameObject.GetComponent<BearMovementScript>().isStartFiring = true;
						}
						if(!enemiesList[0].gameObject.GetComponent<BearMovementScript>().fireOn){
							enemiesList[0].gameObject.GetComponent<BearMovementScript>().fireOn = true;
						}
					}

						GameObject g = (GameObject)Instantiate(BloodSplater, hit.point,transform.rotation);
						Destroy(g,0.3f);
						Debug.Log("In colliding Enemy Soldier Body M9");	
						hit.collider.gameObject.GetComponentInParent<BearMovementScript>().SoldierHealth = 0;
						if(hit.collider.gameObject.GetComponentInParent<BearMovementScript>().SoldierHealth<=0.0f && !hit.collider.gameObject.GetComponentInParent<BearMovementScript>().isDestroyed){
						hit.collider.gameObject.GetComponentInParent<BearMovementScript>().isDestroyed = true;
						hit.collider.gameObject.GetComponentInParent<BearMovementScript>().HitBullet = true;
						hit.collider.gameObject.GetComponentInParent<BearMovementScript>().MoveCompleted = false;
						hit.collider.gameObject.GetComponentInParent<BearMovementScript>().SendMessage("InitailaizeDeath");
						Destroy(hit.collider.gameObject.GetComponentInParent<BearMovementScript>().gameObject,5.0f);
					}	
				}
				// Body hits on human enemies take the same damage as head hits and, when fatal,
				// start the death sequence and remove the object after 5 s with no kill camera.
				if(hit.collider.tag == "EnemySoldierBody"){
					Debug.Log("In colliding Enemy Soldier Body M9");	
					hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().SoldierHealth -= Constants.PlayerBulletFactorSniperGun;
					if(hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().SoldierHealth<=0.0f && !hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().isDestroyed){
						hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().isDestroyed = true;
						hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().HitBullet = true;
						hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().MoveCompleted = false;
						hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().SendMessage("InitailaizeDeath");
						Destroy(hit.collider.gameObject.GetComponentInParent<CivilFighterEnemyScript>().gameObject,5.0f);
					}	
				}
			
			
			else {
				// Both hole decals spawn at the hit point with the gun's rotation and are removed
				// after 3 s.
				GameObject t = (GameObject)Instantiate(HolesPrefab,hit.point,transform.rotation);
				GameObject j = (GameObject)Instantiate(HolesPrefab1,hit.point,transform.rotation);
				Destroy(t,3f);
				Destroy(j,3f);
			}
		} 
	}


	/// <summary>
	/// The loop only acts at index 0, so exactly one Bear, the first one FindGameObjectsWithTag
	/// returns, gets its firing flags here.
	/// </summary>
	public void  Fire (){
		Player.GetComponent<MouseLooking>().Stun(7f);
		enemiesList = GameObject.FindGameObjectsWithTag("Bear");
		enemiesList1 = GameObject.FindGameObjectsWithTag("EnemySoldier1");
		enemiesList2 = GameObject.FindGameObjectsWithTag("EnemySoldier2");
		// Records in PlayerPrefs that firing has begun; the value persists between sessions.
		if(PlayerPrefs.GetInt(Constants.PLAYER_PREF_FIRINGSTART) == 0){
			PlayerPrefs.SetInt(Constants.PLAYER_PREF_FIRINGSTART,1);
		}
		for(int i =0;i<enemiesList.Length;i++){
			if(i == 0){
				if(!enemiesList[0].gameObject.GetComponent<BearMovementScript>().isStartFiring){
				enemiesList[0].gameObject.GetComponent<BearMovementScript>().isStartFiring = true;
				}
				if(!enemiesList[0].gameObject.GetComponent<BearMovementScript>().fireOn){
					enemiesList[0].gameObject.GetComponent<BearMovementScript>().fireOn = true;
				}
			}
		}
		// The shoot animation plays on every call, even when the timer check below blocks the
		// actual shot.
		animation.CrossFade(Anim.Shoot.name, 0.1f);
		if(SniperFireTimer.Toggle()){
			FireOneShot();
			StartCoroutine(ReloadGun());
			Debug.Log("Firing bullet new ");
		}
	}
	
	
	/// <summary>
	/// Spawns a Timer prefab at the origin; prefab_timer must carry a Timer component, otherwise t
	/// is null and SetTimeDuration throws.
	/// </summary>
	private Timer CreateTimer(float delay_) {
		GameObject g = (GameObject)  Instantiate(prefab_timer, Vector3.zero, Quaternion.identity);
		Timer t = g.GetComponent<Timer>();
		t.SetTimeDuration(delay_);
		return t;
		}
	
	/// <summary>
	/// Clears zoomOut one second of scaled time after it is started.
	/// </summary>
	IEnumerator PlayZoomAnimation(){
		yield return new WaitForSeconds(1.0f);
		zoomOut = false;
	}
	
	IEnumerator PlayReloadSound(){
		yield return new WaitForSeconds(1.0f);
		GameObject.Find("SoundManager").SendMessage("Play_Reload_Sound");
	}
	
	/// <summary>
	/// Undoes a kill's slow motion and shows the zoom view again; when several kills overlap, the
	/// first of these coroutines to finish restores normal speed for all of them.
	/// </summary>
	IEnumerator TimeReset(){
		yield return new WaitForSeconds(1.0f);
		Time.timeScale = 1f;
		Constants.isGameSlow = false;
		ZoomView.SetActive(true);
	}
}
