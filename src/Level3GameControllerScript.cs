/*
 * Controls a level 3 session. Start clears the shared Constants state, sets time running, shows
 * the objective for three seconds and spawns four bears. Each frame, Update lowers a 120-second
 * wave clock and compares a kill counter, fed by two enemy-destroyed events, with the target.
 * Reaching the target alive unlocks level 4 and slides in the completion panel before freezing
 * time. Running out of health, or letting the clock near zero, shows the game-over layer. The
 * public methods pause, resume, reload, return to the menu or continue to Level4.
 */
using UnityEngine;
using System.Collections;

public class Level3GameControllerScript : MonoBehaviour {
	
	public float Score;
	public float BestScore;
	/// <summary>
	/// Replaced by 4 in InitializeGameValues; the HUD text and the completion test both read it.
	/// </summary>
	public int TargetNoOfLevelEnemies;
	/// <summary>
	/// Counts kills of both enemy kinds; reset to 0 when values are initialised.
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
		Constants.LevelCount = 3;
		// Time scale persists across scene loads, so this undoes the 0 set by a previous game
		// over, pause or level completion.
		Time.timeScale = 1.0f;


		onScreenBlood.SetActive (false);
		BloodScreenTimer = CreateTimer (3);
		BloodScreenTimer.StartTimer ();
		// Called after the flags above; it also resets health and spawns the bears.
		InitializeGameValues ();
	}
	
	// Update is called once per frame
	void Update () 
	{ 
		// Uses scaled time, so the clock halts while the game is paused or over. From 120 it
		// reaches the 0.5 threshold after about 119.5 seconds of play.
		Constants.TimeForWave -= Time.deltaTime;
		EnemiesKillsText.text = NoOfEnemiesDestroyed.ToString() + "/" + TargetNoOfLevelEnemies.ToString();
		Debug.Log ("Player Health" + Constants.PlayerHealth);
		// The counter must equal 4 exactly. The completed flag, set at once, keeps the coroutine
		// from being started on every following frame.
		if (Constants.PlayerHealth > 0 && Constants.IsLevelCompleted == false && NoOfEnemiesDestroyed == TargetNoOfLevelEnemies) 
		{
			Debug.Log("Inside level completion checker");
			Constants.IsLevelCompleted = true;
			StartCoroutine(Levelcompletion());
		} else if(Constants.IsLevelCompleted == false && (Constants.PlayerHealth <= 0 || Constants.TimeForWave<=0.5f))
		{
			// Without this guard GameOver and its ad call would repeat on every frame while the
			// condition holds.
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
		
		// Four kills are needed, and one bear is spawned for each; if BearPrefab is unassigned,
		// nothing is spawned.
		TargetNoOfLevelEnemies = 4;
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
		// Kills of either enemy kind raise the same counter.
		EventBroadcaster.EnemySoldierDestroyedEventMsg += new EventBroadcaster.EventAction (EnemyDestroyed);
		EventBroadcaster.EnemySoldier2DestroyedEventMsg += new EventBroadcaster.EventAction (EnemyDestroyed1);
	}
	
	void OnDisable()
	{
		// A new delegate over the same target and method equals the one added, so this
		// unsubscribes the OnEnable handlers from the static events.
		EventBroadcaster.EnemySoldierDestroyedEventMsg -= new EventBroadcaster.EventAction (EnemyDestroyed);
		EventBroadcaster.EnemySoldier2DestroyedEventMsg -= new EventBroadcaster.EventAction (EnemyDestroyed1);
	}
	
	public void EnemyDestroyed()
	{
		NoOfEnemiesDestroyed++;
		Debug.Log ("Enemies Destroyed  =" + NoOfEnemiesDestroyed);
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
		// Stops all scaled time, the wave clock included, until GameResume sets the scale back to
		// 1.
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
		// Restarts this scene; its Start sets timeScale back to 1.
		Application.LoadLevel ("Level3");
	}
	
	public void GoToMainMenu()
	{
		Constants.isGameOver = false;
		Application.LoadLevel ("MainMenuScene");
	}
	
	
	void ShowBloodShot(){
		onScreenBlood.SetActive (true);
		// Sets the overlay alpha to 0 at once, fades it to 1 after 0.1 s over 0.2 s, and fades it
		// back to 0 after 0.6 s.
		iTween.FadeTo (onScreenBlood, iTween.Hash ("alpha", 0, "time", 0.0f));
		iTween.FadeTo (onScreenBlood, iTween.Hash ("alpha", 1,  "oncompletetarget", gameObject, "delay", 0.1, "time", 0.2f));
		iTween.FadeTo (onScreenBlood, iTween.Hash ("alpha", 0, "oncompletetarget", gameObject, "delay", 0.6f));
		
		
	}	
	
	/// <summary>
	/// Instantiates the timer prefab at the origin, sets its duration and returns the Timer
	/// component; Start starts it afterwards.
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
		// Raises the stored unlock count only when it equals this level's number. With 3 stored it
		// becomes 4; with 4 or more stored nothing changes. A missing key reads as 0.
		if(Constants.LevelCount == PlayerPrefs.GetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED))
		{
			PlayerPrefs.SetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED, PlayerPrefs.GetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED) + 1);
		}
		ZoomLayer.SetActive(false);
		// This is a scaled-time wait of one second before the panel animation starts.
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
		// Moves the panel down 6.25 units after a 1.2 s delay and, when finished, calls StopGame
		// here, freezing time. The panel must be active for GameObject.Find to return it.
		iTween.MoveBy(LevelCompleteLayer, iTween.Hash("y", -6.25f, "easeType", "easeInOutExpo", "loopType", "none", "delay", 1.2f, "oncomplete", "StopGame", "oncompletetarget", gameObject));
	}
	public void ContinueGamewithNewMission()
	{
		// Loads the Level4 scene.
		Application.LoadLevel ("Level4");
	}
	public void StopGame()
	{
		Constants.isGamePaused = true;
		Time.timeScale = 0.0f;
	}
	
	public void GameOver()
	{
		// Time is set to 0 before the layer appears, so the wave clock and gameplay stop. The flag
		// is also set here for callers other than Update.
		onScreenBlood.SetActive (true);
		Time.timeScale = 0.0f;
		Constants.isGameOver = true;
		GameOverLayer.SetActive (true);
		ChartboostSDK.CBExternal.showInterstitial (ChartboostSDK.CBLocation.Default);
	}
}
