/*
 * Runs one play session of level 2. Start resets the shared Constants flags, unfreezes time, shows
 * the objective for three seconds and spawns the bears. Update then counts down a 120-second clock
 * and watches a kill counter that two enemy-destroyed events raise. If the counter reaches the
 * target while health is above zero, the next level is unlocked and a panel slides in before time
 * freezes. If health runs out or the clock nears zero first, the game-over layer appears instead.
 * The public pause, resume, reload, menu and continue methods change the time scale or load a
 * scene.
 */
using UnityEngine;
using System.Collections;

public class Level2GameControllerScript : MonoBehaviour {

	public float Score;
	public float BestScore;
	/// <summary>
	/// InitializeGameValues overwrites this with 2, so a value set on the component has no effect;
	/// both the kill display and the completion check compare against it.
	/// </summary>
	public int TargetNoOfLevelEnemies;
	/// <summary>
	/// Raised by either destroyed-event handler and reset to 0 in InitializeGameValues.
	/// </summary>
	public int NoOfEnemiesDestroyed;
	public GameObject GameOverLayer;
	public GameObject GamePausedLayer;
	private Timer BloodScreenTimer;
	public GameObject ZoomLayer;
	public GameObject onScreenBlood;
	public Camera HudCamera;
	public GameObject Player;
	public GameObject prefab_timer;
	public GameObject objective;
	public GameObject SoldierPrefab;
	public GameObject Soldier2prefab;
	public int soldiercount = 2;
	public TextMesh EnemiesKillsText;
	public GameObject BearPrefab;

	
	// Use this for initialization
	void Start () 
	{


		AdMob.StopAdMob ();

		Constants.TimeForWave = 120f;
		StartCoroutine (Objective ());
		Constants.isGameOver = false;
		Constants.IsLevelCompleted = false;
		PlayerPrefs.SetInt (Constants.PLAYER_PREF_FIRINGSTART, 1);
		Constants.LevelCount = 2;
		// Time.timeScale is global and survives a scene load, so this clears the 0 left by
		// GameOver, StopGame or the pause menu before the scene plays.
		Time.timeScale = 1.0f;

		onScreenBlood.SetActive (false);
		BloodScreenTimer = CreateTimer (3);
		BloodScreenTimer.StartTimer ();
		// Runs after the flags above are set; it also restores health and spawns the bears.
		InitializeGameValues ();
	}
	// Update is called once per frame
	void Update () 
	{ 
		// Time.deltaTime is scaled, so the clock stops while timeScale is 0. Starting from 120,
		// game over triggers once it falls to 0.5 or below, after about 119.5 seconds of unpaused
		// play.
		Constants.TimeForWave -= Time.deltaTime;
		EnemiesKillsText.text = NoOfEnemiesDestroyed.ToString() + "/" + TargetNoOfLevelEnemies.ToString();
		Debug.Log ("Player Health" + Constants.PlayerHealth);
		// Equality is tested, so completion fires on the frame the counter reaches 2. Setting
		// IsLevelCompleted inside stops the coroutine from starting again on later frames.
		if (Constants.PlayerHealth > 0 && Constants.IsLevelCompleted == false && NoOfEnemiesDestroyed == TargetNoOfLevelEnemies) 
		{
			Debug.Log("Inside level completion checker");
			Constants.IsLevelCompleted = true;
			StartCoroutine(Levelcompletion());
		} else if(Constants.IsLevelCompleted == false && (Constants.PlayerHealth <= 0 || Constants.TimeForWave<=0.5f))
		{
			// This branch stays true on every later frame, so the guard makes GameOver run once.
			if(Constants.isGameOver == false)
			{
				Constants.isGameOver = true;
				GameOver(); 
			}
		}
	}

	public void InitializeGameValues()
	{
		Constants.PlayerHealth = Constants.playerTotalHealth;
		Constants.isGameOver = false;
		Constants.isGamePaused = false;

		// Level 2 needs two kills. One bear is spawned per required kill, and none if BearPrefab
		// is unassigned.
		TargetNoOfLevelEnemies = 2;
		NoOfEnemiesDestroyed = 0;
		for (int i=0; i<TargetNoOfLevelEnemies; i++) 
		{
			if(BearPrefab)
			{
				Instantiate(BearPrefab);
			}
		}
	}

	void OnEnable()
	{
		// Both enemy kinds feed the same counter through separate handlers.
		EventBroadcaster.EnemySoldierDestroyedEventMsg += new EventBroadcaster.EventAction (EnemyDestroyed);
		EventBroadcaster.EnemySoldier2DestroyedEventMsg += new EventBroadcaster.EventAction (EnemyDestroyed1);
	}
	
	void OnDisable()
	{
		// Removing a newly built delegate works because delegate equality compares target and
		// method, so this detaches the handlers added in OnEnable and the static events stop
		// calling a disabled controller.
		EventBroadcaster.EnemySoldierDestroyedEventMsg -= new EventBroadcaster.EventAction (EnemyDestroyed);
		EventBroadcaster.EnemySoldier2DestroyedEventMsg -= new EventBroadcaster.EventAction (EnemyDestroyed1);
	}

	public void EnemyDestroyed()
	{
		NoOfEnemiesDestroyed++;
	}
	public void EnemyDestroyed1()
	{
		NoOfEnemiesDestroyed++;
	}
	public void GamePaused()
	{
		AdMob.showInterstitial ();
		Constants.isGamePaused = true;
		GamePausedLayer.SetActive (true);
		// Freezes play, including the wave clock in Update, until GameResume restores the scale.
		Time.timeScale = 0.0f;

	}
	public void GameResume()
	{
		Debug.Log ("Yahan Aya ha ");
		Constants.isGamePaused = false;
		GamePausedLayer.SetActive (false);
		Time.timeScale = 1.0f;
	}

	public void GameReload()
	{
		Constants.isGameOver = false;
		// Reloads this scene; its Start then restores the timeScale that GameOver left at 0.
		Application.LoadLevel ("Level2");
	}

	public void GoToMainMenu()
	{
		Constants.isGameOver = false;
		Application.LoadLevel ("MainMenuScene");
	}


	void ShowBloodShot(){
		onScreenBlood.SetActive (true);
		// Snaps the overlay to transparent, fades it in after 0.1 s over 0.2 s, then fades it out
		// again after a 0.6 s delay.
		iTween.FadeTo (onScreenBlood, iTween.Hash ("alpha", 0, "time", 0.0f));
		iTween.FadeTo (onScreenBlood, iTween.Hash ("alpha", 1,  "oncompletetarget", gameObject, "delay", 0.1, "time", 0.2f));
		iTween.FadeTo (onScreenBlood, iTween.Hash ("alpha", 0, "oncompletetarget", gameObject, "delay", 0.6f));


	}	

	/// <summary>
	/// Spawns the timer prefab at the origin and returns its Timer with the duration set; Start
	/// calls StartTimer on the result separately.
	/// </summary>
	Timer CreateTimer(float delay_)
	{
		GameObject timerGO = (GameObject) Instantiate(prefab_timer, Vector3.zero, Quaternion.identity);
		Timer timer = timerGO.GetComponent<Timer>();
		timer.SetTimeDuration(delay_);
		return timer;
	}

	IEnumerator Levelcompletion()
	{
		ChartboostSDK.CBExternal.showInterstitial (ChartboostSDK.CBLocation.Default);
		// Unlocks the next level only when this level is the highest unlocked one. With 2 stored,
		// completing level 2 stores 3; replaying with 3 stored leaves it unchanged. GetInt gives 0
		// for a missing key.
		if(Constants.LevelCount == PlayerPrefs.GetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED))
		{
			PlayerPrefs.SetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED, PlayerPrefs.GetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED) + 1);
		}
		ZoomLayer.SetActive(false);
		// The wait uses scaled time, so the panel starts moving one second after completion.
		yield return new WaitForSeconds (1);
		StartNewLevel ();
	}

	IEnumerator Objective(){
		
		objective.SetActive (true);
		yield return new WaitForSeconds (3f);
		objective.SetActive (false);
	}

	void StartNewLevel()
	{
		StartNewWaveAnimation ();
	}

	public void StartNewWaveAnimation()
	{
		GameObject LevelCompleteLayer = GameObject.Find ("LevelCompleteLayer");
		// Slides the panel 6.25 units down after a 1.2 s delay, then calls StopGame on this object
		// to freeze time with the panel in view. GameObject.Find returns null if no active object
		// has that name.
		iTween.MoveBy(LevelCompleteLayer, iTween.Hash("y", -6.25f, "easeType", "easeInOutExpo", "loopType", "none", "delay", 1.2f, "oncomplete", "StopGame", "oncompletetarget", gameObject));
	}
	public void ContinueGamewithNewMission()
	{
		// Continues to the Level3 scene.
		Application.LoadLevel ("Level3");
	}
	public void StopGame()
	{
		Constants.isGamePaused = true;
		Time.timeScale = 0.0f;
	}

	public void GameOver()
	{
		onScreenBlood.SetActive (true);
		// Freezing time here also stops the wave clock. Setting the flag covers calls that do not
		// come through the guard in Update.
		Time.timeScale = 0.0f;
		Constants.isGameOver = true;
		GameOverLayer.SetActive (true);
		ChartboostSDK.CBExternal.showInterstitial (ChartboostSDK.CBLocation.Default);

	}
}
