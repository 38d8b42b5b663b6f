/*
 * Runs level 10: it resets the shared Constants state, spawns BearPrefab twelve times and counts
 * kills reported through EventBroadcaster. Update counts down a 120-second wave and ends the level
 * once, either as a completion when kills reach the target or as game over when health or time
 * runs out. Completion shows an interstitial, hides the zoom layer and slides the level-complete
 * panel in before freezing time; other public methods pause, resume, reload or leave the scene.
 */
using UnityEngine;
using System.Collections;

public class Level10GameControllerScript : MonoBehaviour{
	
	public float Score = 0;
	public float BestScore = 0;
	public int TargetNoOfLevelEnemies;
	public int NoOfEnemiesDestroyed = 0;
	public GameObject GameOverLayer;
	public GameObject GamePausedLayer;
	public GameObject objective;
	public int soldiercount = 2;
	private Timer BloodScreenTimer;
	
	public GameObject ZoomLayer;
	public GameObject onScreenBlood;
	public Camera HudCamera;
	public GameObject Player;
	public GameObject prefab_timer;
	public TextMesh EnemiesKillsText;
	
	public GameObject BearPrefab;
	
	void Start(){
		AdMob.StopAdMob();
		StartCoroutine(Objective());
		Constants.TimeForWave = 120.0f;
		Constants.isGameOver = false;
		Constants.IsLevelCompleted = false;
		PlayerPrefs.SetInt(Constants.PLAYER_PREF_FIRINGSTART,1);
		Constants.LevelCount = 10;
		// Time.timeScale survives scene loads, so this undoes the 0 left by GameOver or StopGame
		// when the scene is reloaded.
		Time.timeScale = 1;
		onScreenBlood.SetActive(false);
		BloodScreenTimer = CreateTimer(3.0f);
		BloodScreenTimer.StartTimer();
		InitializeGameValues();
	}
	
	void Update(){
		
		// deltaTime is 0 while timeScale is 0, so pausing also freezes the wave clock.
		Constants.TimeForWave -= Time.deltaTime;
		EnemiesKillsText.text = NoOfEnemiesDestroyed.ToString()+"/"+TargetNoOfLevelEnemies.ToString();
		
		Debug.Log("Player Health"+Constants.PlayerHealth);
		// IsLevelCompleted and isGameOver make each ending fire only once; completion is tested
		// first, so a final kill on the frame the time runs out still counts as completion.
		if(Constants.PlayerHealth > 0 && (!Constants.IsLevelCompleted) && (NoOfEnemiesDestroyed == TargetNoOfLevelEnemies)){
			Debug.Log("Inside level completion checker");
			Constants.IsLevelCompleted = true;
			StartCoroutine(Levelcompletion());
		}
		else if(!Constants.IsLevelCompleted && (Constants.PlayerHealth<=0||Constants.TimeForWave<=0.5f)){
			if(!Constants.isGameOver){
				Constants.isGameOver = true;
				GameOver();
			}	
		}
	}
	
	public void InitializeGameValues(){
		Constants.PlayerHealth = Constants.playerTotalHealth;	
		Constants.isGameOver = false;
		Constants.isGamePaused = false;
		TargetNoOfLevelEnemies = 12;
		NoOfEnemiesDestroyed = 0;
		// The target of 12 also sets how many bears spawn, one per kill needed.
		for(int i = 0 ;i<TargetNoOfLevelEnemies;i++){
			if(BearPrefab){
				Instantiate(BearPrefab);
			}
		}
	}
	
	void OnEnable(){
		EventBroadcaster.EnemySoldierDestroyedEventMsg += EnemyDestroyed;
		EventBroadcaster.EnemySoldier2DestroyedEventMsg += EnemyDestroyed1;
	}
	
	void OnDisable(){
		EventBroadcaster.EnemySoldierDestroyedEventMsg -= EnemyDestroyed;
		EventBroadcaster.EnemySoldier2DestroyedEventMsg -= EnemyDestroyed1;
	}
	/// <summary>
	/// Both destroyed events add to the same counter, so either enemy type counts toward the
	/// target.
	/// </summary>
	public void EnemyDestroyed(){
		NoOfEnemiesDestroyed++;
	}
	
	public void EnemyDestroyed1(){
		NoOfEnemiesDestroyed++;
	}
	
	public void GamePaused(){
		AdMob.showInterstitial();
		Constants.isGamePaused = true;
		GamePausedLayer.SetActive(true);
		Time.timeScale=0;
	}
	
	public void GameResume(){
		Debug.Log("Yahan Aya ha ");
    	Constants.isGamePaused = false;
		GamePausedLayer.SetActive(false);
		Time.timeScale=1;
	}
	
	public void GameReload(){
		Constants.isGameOver = false;
		Application.LoadLevel("Level10");
	}
	
	public void GoToMainMenu(){
		Constants.isGameOver = false;
		Application.LoadLevel("MainMenuScene");
	}
	
	void ShowBloodShot(){
		onScreenBlood.SetActive(true);
		// Snaps the overlay to transparent, fades it in over 0.2 s after a 0.1 s delay, then
		// starts fading it out after 0.6 s.
		iTween.FadeTo(onScreenBlood,iTween.Hash("alpha",0,"time",0));
		iTween.FadeTo(onScreenBlood,iTween.Hash("alpha",1,"oncompletetarget",transform.gameObject,"delay",0.1,"time",0.2));
		iTween.FadeTo(onScreenBlood,iTween.Hash("alpha",0,"oncompletetarget",transform.gameObject,"delay",0.6));
	}
	
	private Timer CreateTimer(float delay_) {
		GameObject g = (GameObject)  Instantiate(prefab_timer, Vector3.zero, Quaternion.identity);
		Timer t = g.GetComponent<Timer>();
		t.SetTimeDuration(delay_);
		return t;
	}
	
	IEnumerator Levelcompletion(){
		ChartboostSDK.CBExternal.showInterstitial(ChartboostSDK.CBLocation.Default);

		ZoomLayer.SetActive(false);
		yield return new WaitForSeconds(1.0f);
		StartNewLevel();
	}
	
	IEnumerator Objective(){
		objective.SetActive(true);
    	yield return new  WaitForSeconds(3);
		objective.SetActive(false);
	}
	
	void StartNewLevel(){
		StartNewWaveAnimation();
	}
	
	public void StartNewWaveAnimation(){
		GameObject LevelCompleteLayer = GameObject.Find("LevelCompleteLayer");
		// Slides LevelCompleteLayer down 6.25 units after 1.2 s, then calls StopGame on this
		// object; a scene object with that exact name must exist.
		iTween.MoveBy(LevelCompleteLayer,iTween.Hash("y",-6.25f,"easeType","easeInOutExpo","loopType","none","delay",1.2f,"oncomplete","StopGame","oncompletetarget",transform.gameObject));
	}
		
	public void ContinueGamewithNewMission(){
		Application.LoadLevel("Level1");
	}
	
	public void StopGame(){
		if(!Constants.isGamePaused){
			Constants.isGamePaused = true;
		}
		Time.timeScale=0;
	}
	
	public void GameOver(){
		onScreenBlood.SetActive(true);	
		// Freezes time; Update keeps running but the wave clock stops, and isGameOver keeps this
		// from running again.
		Time.timeScale=0;
		Constants.isGameOver = true;
		GameOverLayer.SetActive(true);
		ChartboostSDK.CBExternal.showInterstitial(ChartboostSDK.CBLocation.Default);
	}
}
