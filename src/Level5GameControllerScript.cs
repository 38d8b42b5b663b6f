/*
 * Drives a level 5 session. Start resets the shared game flags, lets time run, shows the objective
 * for three seconds and spawns seven bears. Update counts a 120-second wave clock down and
 * compares a kill counter, raised by two enemy-destroyed events, with the target. Meeting the
 * target while alive unlocks the next level and slides in the completion panel before time stops.
 * If health reaches zero or the clock drops to 0.5 seconds first, the game-over layer is shown.
 * The public methods pause, resume, reload, go to the menu, or continue to Level1.
 */
using UnityEngine;
using System.Collections;

public class Level5GameControllerScript : MonoBehaviour {
	
	public float Score;
	public float BestScore;
	/// <summary>
	/// Overwritten with 7 in InitializeGameValues; read by the HUD text and the completion check.
	/// </summary>
	public int TargetNoOfLevelEnemies;
	/// <summary>
	/// Counts kills from both events and is reset to 0 on initialisation.
	/// </summary>
	public int NoOfEnemiesDestroyed;
	public GameObject objective;
	public GameObject GameOverLayer;
	public GameObject GamePausedLayer;
	private Timer BloodScreenTimer;
	public GameObject ZoomLayer;
	public GameObject onScreenBlood;
	public Camera HudCamera;
	public GameObject Player;
	public GameObject prefab_timer;
	public int soldiercount = 2;
	public TextMesh EnemiesKillsText;
	public GameObject BearPrefab;
	
	// Use this for initialization
	void Start () 
	{
		
		AdMob.StopAdMob ();
		StartCoroutine (Objective ());
		Constants.TimeForWave = 120f;
		Constants.isGameOver = false;
		Constants.IsLevelCompleted = false;
		PlayerPrefs.SetInt (Constants.PLAYER_PREF_FIRINGSTART, 1);
		Constants.LevelCount = 5;
		// Time scale is not reset by loading a scene, so this removes any freeze from the previous
		// scene.
		Time.timeScale = 1.0f;
		
		
		onScreenBlood.SetActive (false);
		BloodScreenTimer = CreateTimer (3);
		BloodScreenTimer.StartTimer ();
		// Runs after the flags above; it also restores health and spawns the bears.
		InitializeGameValues ();
	}
	// Update is called once per frame
	void Update () 
	{ 
		// Scaled time, so the clock stops while frozen. From 120 it hits the 0.5 threshold after
		// about 119.5 seconds of play.
		Constants.TimeForWave -= Time.deltaTime;
		EnemiesKillsText.text = NoOfEnemiesDestroyed.ToString() + "/" + TargetNoOfLevelEnemies.ToString();
		Debug.Log ("Player Health" + Constants.PlayerHealth);
		// The test is an exact match against 7. The completed flag set here keeps the coroutine
		// from starting more than once.
		if (Constants.PlayerHealth > 0 && Constants.IsLevelCompleted == false && NoOfEnemiesDestroyed == TargetNoOfLevelEnemies) 
		{
			Debug.Log("Inside level completion checker");
			Constants.IsLevelCompleted = true;
			StartCoroutine(Levelcompletion());
		} else if(Constants.IsLevelCompleted == false && (Constants.PlayerHealth <= 0 || Constants.TimeForWave<=0.5f))
		{
			// This guard runs GameOver once, even though the branch matches on every later frame.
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
		
		// Seven kills are needed, and one bear spawns per kill; none spawn without a BearPrefab.
		TargetNoOfLevelEnemies = 7;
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
		// Either enemy kind's death increments the same counter.
		EventBroadcaster.EnemySoldierDestroyedEventMsg += new EventBroadcaster.EventAction (EnemyDestroyed);
		EventBroadcaster.EnemySoldier2DestroyedEventMsg += new EventBroadcaster.EventAction (EnemyDestroyed1);
	}
	
	void OnDisable()
	{
		// Removal compares target and method, so this undoes the OnEnable subscriptions.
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
		// Freezes scaled time, and with it the wave clock, until GameResume.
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
		// Reloads level 5; its Start sets timeScale back to 1.
		Application.LoadLevel ("Level5");
	}
	
	public void GoToMainMenu()
	{
		Constants.isGameOver = false;
		Application.LoadLevel ("MainMenuScene");
	}
	
	
	void ShowBloodShot(){
		onScreenBlood.SetActive (true);
		// Sets alpha to 0 at once, fades in after 0.1 s over 0.2 s, then fades out after 0.6 s.
		iTween.FadeTo (onScreenBlood, iTween.Hash ("alpha", 0, "time", 0.0f));
		iTween.FadeTo (onScreenBlood, iTween.Hash ("alpha", 1,  "oncompletetarget", gameObject, "delay", 0.1, "time", 0.2f));
		iTween.FadeTo (onScreenBlood, iTween.Hash ("alpha", 0, "oncompletetarget", gameObject, "delay", 0.6f));
		
		
	}	
	
	/// <summary>
	/// Builds a timer object at the origin with the given duration and returns it for Start to
	/// start.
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
		// Unlocks the next level only if the stored count is 5, raising it to 6; other values stay
		// unchanged, and a missing key counts as 0.
		if(Constants.LevelCount == PlayerPrefs.GetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED))
		{
			PlayerPrefs.SetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED, PlayerPrefs.GetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED) + 1);
		}
		ZoomLayer.SetActive(false);
		// Waits one second of scaled time before starting the panel animation.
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
		// Slides the panel 6.25 units down after 1.2 s, then calls StopGame here to freeze time.
		// GameObject.Find returns null if the panel is inactive or missing.
		iTween.MoveBy(LevelCompleteLayer, iTween.Hash("y", -6.25f, "easeType", "easeInOutExpo", "loopType", "none", "delay", 1.2f, "oncomplete", "StopGame", "oncompletetarget", gameObject));
	}
	public void ContinueGamewithNewMission()
	{
		// Continues to the Level1 scene.
		Application.LoadLevel ("Level1");
	}
	public void StopGame()
	{
		Constants.isGamePaused = true;
		Time.timeScale = 0.0f;
	}
	
	public void GameOver()
	{
		// Time is stopped first, which also halts the wave clock; the flag is set again for direct
		// callers.
		onScreenBlood.SetActive (true);
		Time.timeScale = 0.0f;
		Constants.isGameOver = true;
		GameOverLayer.SetActive (true);
		ChartboostSDK.CBExternal.showInterstitial (ChartboostSDK.CBLocation.Default);
		
	}
}
