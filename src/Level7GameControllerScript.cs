/*
 * Runs one timed round of level 7. On start it resets the shared flags in Constants, shows the
 * objective for three seconds and spawns the enemies. After that, each frame counts down a
 * 120-second clock and decides between win and loss. Two EventBroadcaster events both raise one
 * kill counter. A win unlocks the next level in PlayerPrefs, slides the completion layer in and
 * freezes time, and a loss freezes time and shows the game-over layer.
 */
using UnityEngine;
using System.Collections;

public class Level7GameControllerScript : MonoBehaviour 
{
		public float Score;
		public float BestScore;
		public int TargetNoOfLevelEnemies;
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

		public TextMesh EnemiesKillsText;

		public GameObject BearPrefab;
		public int soldiercount=2;

		void Start()
		{
		AdMob.StopAdMob ();
		StartCoroutine (Objective());
			Constants.TimeForWave = 120;
			Constants.isGameOver = false;
			Constants.IsLevelCompleted = false;
		PlayerPrefs.SetInt (Constants.PLAYER_PREF_FIRINGSTART, 1);
			Constants.LevelCount = 7;
			// Time.timeScale persists across scene loads, and GameOver, StopGame and GamePaused
			// all leave it at 0, so it must be reset here or a reloaded level would stay frozen.
			Time.timeScale = 1;
			onScreenBlood.SetActive(false);
			BloodScreenTimer = CreateTimer(3);  
			BloodScreenTimer.StartTimer();
			InitializeGameValues(); 	
		}
	
		void Update()
		{
		// While time is frozen, Time.deltaTime is 0, so this clock stops during pause, game over
		// and completion.
		Constants.TimeForWave -= Time.deltaTime;
		EnemiesKillsText.text=NoOfEnemiesDestroyed.ToString()+"/"+TargetNoOfLevelEnemies.ToString();
		Debug.Log ("Player Health" + Constants.PlayerHealth);
		// A win needs the kill count to exactly equal the target, which is 9 after
		// InitializeGameValues. Setting IsLevelCompleted at once keeps the coroutine from starting
		// again on the next frame.
		if (Constants.PlayerHealth > 0 && !Constants.IsLevelCompleted && NoOfEnemiesDestroyed==TargetNoOfLevelEnemies) {
			Debug.Log("Inside level completion checker");
			Constants.IsLevelCompleted = true;
			StartCoroutine(Levelcompletion());
		} 
		else if(!Constants.IsLevelCompleted && (Constants.PlayerHealth <= 0 || Constants.TimeForWave <= 0.5f))
		{
				// This branch is reached when health is gone or the clock has run from 120 down to
				// 0.5 seconds. The isGameOver guard makes GameOver run only once.
				if(!Constants.isGameOver)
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
		TargetNoOfLevelEnemies = 9;
			NoOfEnemiesDestroyed  = 0;
				// Spawns one BearPrefab copy per required kill, so 9 copies here; none are made if
				// the prefab is unassigned.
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
				// Both events feed one counter, so either enemy kind counts toward the target.
				// OnDisable can remove these handlers because C# delegates built from the same
				// instance and method compare equal.
				EventBroadcaster.EnemySoldierDestroyedEventMsg += new EventBroadcaster.EventAction(this.EnemyDestroyed);
				EventBroadcaster.EnemySoldier2DestroyedEventMsg += new EventBroadcaster.EventAction(this.EnemyDestroyed1);
		}
		
		void OnDisable()
		{
				EventBroadcaster.EnemySoldierDestroyedEventMsg -= new EventBroadcaster.EventAction(this.EnemyDestroyed);
				EventBroadcaster.EnemySoldier2DestroyedEventMsg -= new EventBroadcaster.EventAction(this.EnemyDestroyed1);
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
				AdMob.showInterstitial();
				Constants.isGamePaused = true;
				GamePausedLayer.SetActive(true);
				// Freezing time also halts the Update countdown and any WaitForSeconds coroutine
				// until GameResume sets the scale back to 1.
				Time.timeScale = 0;
		}
		
		public void GameResume()
		{
			Debug.Log("Yahan Aya ha ");
				Constants.isGamePaused = false;
				GamePausedLayer.SetActive(false);
				Time.timeScale = 1;
		}
		 
		public void GameReload()
		{
				Constants.isGameOver = false;
				Application.LoadLevel("Level7");
		}
		
		public void GoToMainMenu()
		{
				Constants.isGameOver = false;
				Application.LoadLevel("MainMenuScene");
		
		}
		
		void ShowBloodShot()
		{
				
				onScreenBlood.SetActive(true);
				// Snaps the overlay to transparent, fades it in to full over 0.2 s after 0.1 s,
				// then fades it out again after 0.6 s.
				iTween.FadeTo(onScreenBlood, iTween.Hash("alpha",0, "time", 0));
				iTween.FadeTo(onScreenBlood, iTween.Hash("alpha",1, "oncompletetarget", gameObject, "delay", 0.1,"time", 0.2));
				iTween.FadeTo(onScreenBlood, iTween.Hash("alpha",0, "oncompletetarget", gameObject, "delay", 0.6));
		}
	
		Timer CreateTimer(float delay_)
		{
				// The prefab must carry a Timer component, which gets the given duration before it
				// is returned.
				GameObject timerGO = (GameObject) Instantiate(prefab_timer, Vector3.zero, Quaternion.identity);
				Timer timer = timerGO.GetComponent<Timer>();
				timer.SetTimeDuration(delay_);
				return timer;
		}
	
		IEnumerator Levelcompletion()
		{
			ChartboostSDK.CBExternal.showInterstitial(ChartboostSDK.CBLocation.Default);
		// Unlocks only when this level is the newest unlocked one. If the stored value is 7 while
		// playing level 7 it becomes 8, but replaying with 9 stored leaves it unchanged.
		if (Constants.LevelCount == PlayerPrefs.GetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED))
		{
			PlayerPrefs.SetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED, PlayerPrefs.GetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED)+1);
		}
			ZoomLayer.SetActive(false);
				// WaitForSeconds counts scaled time, so this one-second wait needs timeScale to
				// still be 1.
				yield return new WaitForSeconds(1.0f);
		
				StartNewLevel();
		}
		
		void StartNewLevel()
		{
				StartNewWaveAnimation();
		}
	IEnumerator Objective()
	{
		objective.SetActive (true);
		yield return new WaitForSeconds (3f);
		objective.SetActive (false);
	}
		public void StartNewWaveAnimation()
		{
				GameObject LevelCompleteLayer = GameObject.Find("LevelCompleteLayer");
				// Moves the object named LevelCompleteLayer down 6.25 units after a 1.2 s delay,
				// then iTween calls StopGame on this object so the game freezes behind the shown
				// layer.
				iTween.MoveBy(LevelCompleteLayer, iTween.Hash("y",-6.25f, "easeType", "easeInOutExpo", "loopType", "none", "delay",1.2f,"oncomplete" , "StopGame" , "oncompletetarget" , gameObject));
		
		
		}

		public void ContinueGamewithNewMission()
		{
				Application.LoadLevel("Level1");
		}
	
		public void StopGame()
		{
				// Setting the pause flag as well as zeroing time marks the round as halted for any
				// code that reads Constants.
				Constants.isGamePaused = true;
				Time.timeScale = 0F;
		}

		public void GameOver()
		{
				onScreenBlood.SetActive(true);
				Time.timeScale = 0F;
				Constants.isGameOver = true;
				GameOverLayer.SetActive(true);
            ChartboostSDK.CBExternal.showInterstitial(ChartboostSDK.CBLocation.Default);
		}
}
