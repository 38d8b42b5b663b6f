/*
 * Plays each job of the game end to end through Play. A test either starts the program or loads a
 * scene with saved settings through Open. It then types commands such as tap, drag, wait, look and
 * send through Run. Finally it reads the scene by object name with Find and Kills. The engine
 * state is static and tests run one at a time, so each test begins by loading or starting afresh.
 * Asserts search the text that Open, Run and Log capture.
 */
using UnityEngine;
using Xunit;
using static Play;

/// <summary>One test a job, each as a player would do it in the example.</summary>
public class Jobs
{
	[Fact]
	public void LevelSelectionOpensTheSavedMissions()
	{
		// Program.Start is used here instead of Open, so LevelsUnlocked is set by hand first. The
		// first frame runs inside Log, so the start-up messages land in log.
		PlayerPrefs.SetInt("LevelsUnlocked", 3);
		string log = Log(() => { Program.Start(); Time.Frame(); });
		Run("wait 0.1");

		Assert.Contains("Chartboost: interstitial asked for", log);
		// With three levels unlocked, Level3 is expected to have a BoxCollider and an inactive
		// first child. Level4 is expected to have the reverse: an active first child and no
		// collider.
		for (int i = 1; i <= 10; i++)
		{
			GameObject level = Find("Level" + i);
			Assert.Equal(i > 3, level.transform.GetChild(0).gameObject.activeSelf);
			Assert.Equal(i <= 3, level.GetComponent<BoxCollider>() != null);
		}
		// Both glow objects are expected to sit on the highest unlocked level.
		Near(Find("Level3").transform.position, Find("glow1").transform.position);
		Near(Find("Level3").transform.position, Find("glow2").transform.position);
		// The second child's renderer alpha is expected to be 0.35 on a locked level, compared to
		// three decimals, and 1 on an open one.
		Assert.Equal(0.35f, Find("Level4").transform.GetChild(1).GetComponent<Renderer>().material.color.a, 3);
		Assert.Equal(1f, Find("Level2").transform.GetChild(1).GetComponent<Renderer>().material.color.a);
	}

	[Fact]
	public void TappingOnLevelSelectionOpensOnlyOpenMissions()
	{
		// Level5 lies beyond the three unlocked levels, so a tap on it must neither show
		// LoadingView nor change the loaded level.
		Open("LevelSelection", levelsUnlocked: 3);
		Run("tap Level5");
		Assert.False(Find("LoadingView"));
		Assert.Equal("LevelSelection", Application.loadedLevelName);

		// Escape and the back button both try to load MainMenuScene, which this build lacks. Only
		// the button is expected to show LoadingView.
		Assert.Contains("Level 'MainMenuScene' is not in this build", Run("key escape"));
		Assert.False(Find("LoadingView"));
		Assert.Contains("Level 'MainMenuScene' is not in this build", Run("tap BackToMainMenu"));
		Assert.True(Find("LoadingView"));

		Run("tap Level3");
		Assert.Equal("Level3", Application.loadedLevelName);
	}

	[Fact]
	public void DraggingScrollsTheLevelsBackgroundSmoothlyWithMusic()
	{
		Open("LevelSelection", music: 1);
		Assert.True(Find("LevelSelectionMusic").GetComponent<AudioSource>().isPlaying);

		// Level10 starts outside the view, so a tap reports that instead of loading it.
		Assert.Equal("Level10 is off screen\n", Run("tap Level10"));
		// Right after a -10 drag, the background is expected partway between 0 and -4.9. It eases
		// to -5 within two seconds. A far larger drag stops at -10.25, so the scroll has a limit.
		Run("drag -10 0");
		float x = Find("Background").transform.position.x;
		Assert.InRange(x, -4.9f, -0.001f);
		Run("wait 2");
		Assert.Equal(-5f, Find("Background").transform.position.x, 2);
		Run("drag -100 0", "wait 2");
		Assert.Equal(-10.25f, Find("Background").transform.position.x, 2);

		// After the scroll, Level10 is on screen and the tap loads it.
		Run("tap Level10");
		Assert.Equal("Level10", Application.loadedLevelName);
	}

	[Fact]
	public void ALevelStartsWithItsObjectiveAndBears()
	{
		string log = Open("Level4");

		Assert.Contains("AdMob: banner stopped", log);
		// The kill target of 6 matches the six Bear-tagged objects. The objective shows at the
		// start and is gone after three seconds.
		Assert.Equal("0/6", Kills());
		Assert.Equal(6, GameObject.FindGameObjectsWithTag("Bear").Length);
		Assert.True(Find("Objective"));
		Run("wait 3");
		Assert.False(Find("Objective"));
	}

	[Fact]
	public void FiringTheRifleShootsAndReloads()
	{
		Open("Level2");
		// The 1.1 s wait lets the first shot through; TheRifleLetsOneShotThroughPerSecond covers
		// the earlier refusal.
		Run("wait 1.1");
		GameObject gun = Find("Gun");
		Run("send Gun Fire");

		Assert.True(Find("Player").transform.forward.y > 0.05f, "the recoil kicks the view up");
		Assert.True(gun.GetComponent<Animation>().IsPlaying("Shoot"));
		Assert.True(Find("SoundManager").GetComponent<SoundManager>().SniperGunSound.isPlaying);
		// A body shot on Level2 counts one of two kills without slowing time or showing any kill
		// camera.
		Assert.Equal("1/2", Kills());
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Find("KillCamera") || Find("KillCamera1") || Find("KillCamera2"));

		Run("wait 1");
		Assert.True(gun.GetComponent<Animation>().IsPlaying("Bolt"));
		Assert.True(Find("SoundManager").GetComponent<SoundManager>().ReloadSound.isPlaying);
		Assert.True(Find("Player").transform.forward.y < 0.01f, "the kick has eased back");

		// Aiming 20 down is expected to clone both bullet hole prefabs, named with the (Clone)
		// suffix that Instantiate adds.
		Run("look 0 -20", "send Gun Fire");
		Assert.True(Find("BulletHole(Clone)"));
		Assert.True(Find("BulletHole1(Clone)"));
	}

	[Fact]
	public void TheLastKillWinsTheLevel()
	{
		Open("Level2", levelsUnlocked: 2);
		// Two shots 5.5 s apart give 2/2. Four seconds later, LevelsUnlocked rises from 2 to 3,
		// the complete layer sits at y -1000 and time stops.
		Run("wait 1.1", "send Gun Fire", "wait 5.5", "send Gun Fire");
		Assert.Equal("2/2", Kills());
		Assert.False(Find("ZoomLayer"));

		Run("wait 4");
		Assert.Equal(3, PlayerPrefs.GetInt("LevelsUnlocked"));
		Near(new Vector3(0, -1000, -0.3f), Find("LevelCompleteLayer").transform.position);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Constants.isGamePaused);

		// In every level, a last kill with under three seconds of the wave left stays a win.
		for (int n = 2; n <= 10; n++)
		{
			Open("Level" + n);
			// Kills() text such as "0/6" gives the target after the slash. The wave is set to 2 s
			// and the target is reached at once, so the 4 s wait runs past the wave's end.
			int target = int.Parse(Kills().Split('/')[1]);
			Constants.TimeForWave = 2;
			for (int i = 0; i < target; i++)
				EventBroadcaster.EnemySoldierDestroyed();
			Run("wait 4");
			Assert.False(Find("GameOverLayer"), "level " + n);
			Near(new Vector3(0, -1000, -0.3f), Find("LevelCompleteLayer").transform.position);
		}
	}

	[Fact]
	public void BearStrikesShrinkTheHealthBarToGameOver()
	{
		Open("Level2");
		Run("send Gun Fire", "wait 10");
		Assert.Equal(90f, Constants.PlayerHealth);
		// The bar's x scale follows health over 100: 90 gives 0.9 and 0 gives 0.
		Assert.Equal(0.9f, Find("HealthBar").transform.localScale.x, 3);
		Assert.True(Find("onScreenBlood"));

		string log = Run("wait 90");
		Assert.Equal(0f, Constants.PlayerHealth);
		Assert.Equal(0f, Find("HealthBar").transform.localScale.x, 3);
		Assert.True(Find("GameOverLayer"));
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains("Chartboost: interstitial asked for", log);
	}

	[Fact]
	public void TheGameControllersButtonsPauseResumeReloadAndLeave()
	{
		Open("Level5");
		Assert.Contains("AdMob: interstitial asked for", Run("send GameController GamePaused"));
		Assert.True(Find("GamePausedLayer"));
		// The objective would be gone after 3 s of play, so its presence after 4 s shows paused
		// time does not count.
		Run("wait 4");
		Assert.True(Find("Objective"), "time stands still while paused");

		Run("send GameController GameResume");
		Assert.False(Find("GamePausedLayer"));
		Assert.Equal(1f, Time.timeScale);

		Assert.Contains("Level 'MainMenuScene' is not in this build", Run("send GameController GoToMainMenu"));

		for (int n = 2; n <= 10; n++)
		{
			// A lost level starts again on reload.
			Open("Level" + n);
			// With a 1 s wave, one second of waiting loses the level. Reloading must then load the
			// same level without GameOverLayer.
			Constants.TimeForWave = 1;
			Run("wait 1");
			Assert.True(Find("GameOverLayer"));
			Run("send GameController GameReload");
			Assert.Equal("Level" + n, Application.loadedLevelName);
			Assert.False(Find("GameOverLayer"), "level " + n);
		}
	}

	[Fact]
	public void TheLevelCompleteLayerGoesHomeOrOnToLevelSelection()
	{
		Open("Level6");
		Assert.Equal("Continue is off screen\n", Run("tap Continue"));
		// The test expects Home and Continue to be reachable after StartNewWaveAnimation and 2.3
		// s.
		Run("send GameController StartNewWaveAnimation", "wait 2.3");

		Assert.Contains("Level 'MainMenuScene' is not in this build", Run("tap Home"));
		Run("tap Continue");
		Assert.Equal("LevelSelection", Application.loadedLevelName);
	}

	[Fact]
	public void SceneryTurnsToTheCameraAndBearsToThePlayer()
	{
		Open("Level7");
		Run("wait 0.1");
		Transform camera = Find("FPSCamera").transform, sign = Find("Signboard").transform;

		// The signboard's forward is expected to point toward the camera and each bear to face -z.
		// CameraShake's DefaultPosition is expected to match where the camera stands.
		Near((camera.position - sign.position).normalized, sign.forward);
		foreach (GameObject bear in GameObject.FindGameObjectsWithTag("Bear"))
			Near(new Vector3(0, 0, -1), bear.transform.forward);
		Near(camera.position, camera.GetComponent<CameraShake>().DefaultPosition);
	}
}
