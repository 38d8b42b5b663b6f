/*
 * Manages one level 4 session. Start resets the shared Constants flags, resumes time, shows the
 * objective for three seconds and spawns six bears. Update decrements a 120-second wave clock and
 * checks the kill counter, which two enemy-destroyed events increment, against the target. Hitting
 * the target while alive unlocks the next level and animates the completion panel, after which
 * time freezes. Losing all health, or the clock dropping to 0.5 seconds, shows the game-over
 * layer. The public pause, resume, reload and menu methods switch the time scale or scene, and
 * continuing loads Level1.
 */
using UnityEngine;
using System.Collections;

public class Level4GameControllerScript : MonoBehaviour {

	public float Score;
	public float BestScore;
	/// <summary>
	/// Set to 6 by InitializeGameValues, so any value set on the component is replaced.
	/// </summary>
	public int TargetNoOfLevelEnemies;
	/// <summary>
	/// Incremented by both destroyed-event handlers; starts at 0 each session.
	/// </summary>
	public int NoOfEnemiesDestroyed;
	public GameObject GameOverLayer;
	public GameObject GamePausedLayer;
	public GameObject objective;
	private Timer BloodScreenTimer;
	public GameObject ZoomLayer;
	public GameObject onScreenBlood;
	public Camera HudCamera;
	public GameObject Player;
	public GameObject prefab_timer;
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
		Constants.LevelCount = 4;
		// The time scale carries over between scenes, so this clears the freeze left by game over,
		// pause or completion.
		Time.timeScale = 1.0f;
		
		onScreenBlood.SetActive (false);
		BloodScreenTimer = CreateTimer (3);
		BloodScreenTimer.StartTimer ();
		// Runs after the flags are cleared and also spawns the bears.
		InitializeGameValues ();
	}
	// Update is called once per frame
	void Update () 
	{ 
		// Scaled time, so the clock does not run while timeScale is 0. From 120 seconds, game over
		// comes at 0.5 or less, after about 119.5 seconds of play.
		Constants.TimeForWave -= Time.deltaTime;
		EnemiesKillsText.text = NoOfEnemiesDestroyed.ToString() + "/" + TargetNoOfLevelEnemies.ToString();
		Debug.Log ("Player Health" + Constants.PlayerHealth);
		// Completion needs the counter to equal 6 on some frame while health is positive. The
		// completed flag prevents a second coroutine.
		if (Constants.PlayerHealth > 0 && Constants.IsLevelCompleted == false && NoOfEnemiesDestroyed == TargetNoOfLevelEnemies) 
		{
			Debug.Log("Inside level completion checker");
			Constants.IsLevelCompleted = true;
			StartCoroutine(Levelcompletion());
		} else if(Constants.IsLevelCompleted == false && (Constants.PlayerHealth <= 0 || Constants.TimeForWave<=0.5f))
		{
			// The guard ensures GameOver runs once rather than on every frame.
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
		
		// Six kills are required, with one bear spawned per kill; no bears spawn if BearPrefab is
		// unassigned.
		TargetNoOfLevelEnemies = 6;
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
		// Both enemy kinds share one counter through two handlers.
		EventBroadcaster.EnemySoldierDestroyedEventMsg += new EventBroadcaster.EventAction (EnemyDestroyed);
		EventBroadcaster.EnemySoldier2DestroyedEventMsg += new EventBroadcaster.EventAction (EnemyDestroyed1);
	}
	
	void OnDisable()
	{
		// Delegate removal matches on target and method, so these new delegates detach the
		// handlers added in OnEnable.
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
		// Halts scaled time and the wave clock until GameResume.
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
		// Reloads level 4; its Start resets timeScale to 1.
		Application.LoadLevel ("Level4");
	}
	
	public void GoToMainMenu()
	{
		Constants.isGameOver = false;
		Application.LoadLevel ("MainMenuScene");
	}
	
	
	void ShowBloodShot(){
		onScreenBlood.SetActive (true);
		// Hides the overlay instantly, fades it in after 0.1 s over 0.2 s, then fades it out after
		// a 0.6 s delay.
		iTween.FadeTo (onScreenBlood, iTween.Hash ("alpha", 0, "time", 0.0f));
		iTween.FadeTo (onScreenBlood, iTween.Hash ("alpha", 1,  "oncompletetarget", gameObject, "delay", 0.1, "time", 0.2f));
		iTween.FadeTo (onScreenBlood, iTween.Hash ("alpha", 0, "oncompletetarget", gameObject, "delay", 0.6f));
		
		
	}	
	
	/// <summary>
	/// Creates a timer from the prefab at the origin with the given duration; the caller starts it.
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
		// Unlocks the next level only when the stored count equals 4. Completing with 4 stored
		// saves 5; higher values stay unchanged, and a missing key reads as 0.
		if(Constants.LevelCount == PlayerPrefs.GetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED))
		{
			PlayerPrefs.SetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED, PlayerPrefs.GetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED) + 1);
		}
		ZoomLayer.SetActive(false);
		// A one-second wait in scaled time before the panel moves.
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
		// Drops the panel 6.25 units after 1.2 s, then calls StopGame on this object to freeze the
		// game. GameObject.Find returns null if no active object has that name.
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
		// Zero time scale stops play and the wave clock; the flag is also set for callers that
		// bypass the guard in Update.
		onScreenBlood.SetActive (true);
		Time.timeScale = 0.0f;
		Constants.isGameOver = true;
		GameOverLayer.SetActive (true);
		ChartboostSDK.CBExternal.showInterstitial (ChartboostSDK.CBLocation.Default);
	}
}
