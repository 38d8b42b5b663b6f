// The host's part: builds the game's scenes on the engine stand-in, as the scene files would,
// with each script's public fields set as the Inspector would.
using System;
using UnityEngine;

public static class Scenes
{
	/// <summary>Registers "LevelSelection" and "Level2" to "Level10".</summary>
	public static void Register()
	{
		// Builders run later, from Application.FinishLoad at the end of a frame, after the
		// previous scene's root objects are destroyed. Scripts added here therefore get Start no
		// earlier than the next frame, after every field below has been set.
		Application.Register("LevelSelection", LevelSelection);
		for (int n = 2; n <= 10; n++)
		{
			// This makes a fresh copy on each pass. Without it, the lambdas would all share n,
			// which ends at 11, and every level would look for Level11GameControllerScript.
			int level = n;
			Application.Register("Level" + level, () => Level(level));
		}
	}

	/// <summary>
	/// The object is parented first and then given its localPosition, so the position counts from
	/// the parent; root objects pass null.
	/// </summary>
	static GameObject Make(string name, GameObject parent, Vector3 localPosition, string tag = "Untagged")
	{
		GameObject g = new GameObject(name);
		if (parent != null)
			g.transform.SetParent(parent.transform);
		g.transform.localPosition = localPosition;
		g.tag = tag;
		return g;
	}

	/// <summary>
	/// Returns the same object so that Sized can wrap Make and chain into AddComponent. BoxCollider
	/// multiplies its size by lossyScale, so a button sized 2, 1, 1 gets a 2 by 1 box.
	/// </summary>
	static GameObject Sized(GameObject g, float x, float y, float z)
	{
		g.transform.localScale = new Vector3(x, y, z);
		return g;
	}

	static void LevelSelection()
	{
		// At z -10, facing +z with the default 60° field of view, this camera sees x up to about
		// ±8.66 at the missions' plane: tan 30° × 960/640 × 10.
		Make("Main Camera", null, new Vector3(0, 0, -10), "MainCamera").AddComponent<Camera>();
		GameObject background = Make("Background", null, new Vector3(0, 0, 0));
		LevelsBackgroundSmoothMovement mover = background.AddComponent<LevelsBackgroundSmoothMovement>();
		mover.levelselectionMusicObj = Make("LevelSelectionMusic", background, Vector3.zero);
		mover.levelselectionMusic = mover.levelselectionMusicObj.AddComponent<AudioSource>();
		mover.levelselectionMusicObj.SetActive(false);
		// Seven missions lie in view; the rest come into view when the background is dragged left.
		GameObject levels = Make("Levels", background, Vector3.zero);
		for (int i = 1; i <= 10; i++)
		{
			// Level i sits at x = -7.5 + 2.5(i - 1). Level1 at -7.5 and Level7 at 7.5 fall inside
			// ±8.66, while Level8 at 10 does not. Each tile's tag repeats its name.
			GameObject level = Sized(Make("Level" + i, levels, new Vector3(-7.5f + 2.5f * (i - 1), 0, 0), "Level" + i), 2, 2, 1);
			Make("Lock", level, new Vector3(0, 0, -0.1f));
			Make("Image", level, Vector3.zero).AddComponent<Renderer>();
		}
		ChangeMissionScript missions = Make("LevelSelectionController", null, Vector3.zero).AddComponent<ChangeMissionScript>();
		missions.levels = levels;
		missions.glow1 = Make("glow1", background, new Vector3(0, 0, 0.1f));
		missions.glow1.AddComponent<Renderer>();
		missions.glow2 = Make("glow2", background, new Vector3(0, 0, 0.2f));
		missions.glow2.AddComponent<Renderer>();
		missions.LoadingView = Make("LoadingView", null, new Vector3(0, 0, -1));
		missions.LoadingView.SetActive(false);
		missions.MissionLocked = new GameObject[0];
		// Traced through WorldToScreenPoint, this button's centre lands near pixel (92, 98) of the
		// 960 by 640 screen, at the bottom left.
		Sized(Make("BackToMainMenu", null, new Vector3(-7, -4, 0), "BackToMainMenu"), 2, 1, 1).AddComponent<BoxCollider>();
	}

	static void Level(int n)
	{
		GameObject controllerObject = Make("GameController", null, Vector3.zero);
		// Each level needs a class named Level<n>GameControllerScript in the game's assembly.
		// Reflection is used because the type is only known from n at run time.
		Type controllerType = typeof(GunFireScriptSniper).Assembly.GetType("Level" + n + "GameControllerScript");
		object controller = typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(controllerType).Invoke(controllerObject, null);

		// The player stands at eye height 1.5. The FPS camera is a child at local zero, so it
		// takes the player's position and the rotation MouseLooking gives it.
		GameObject player = Make("Player", null, new Vector3(0, 1.5f, 0), "Player");
		player.AddComponent<MouseLooking>();
		GameObject fpsCamera = Make("FPSCamera", player, Vector3.zero, "MainCamera");
		fpsCamera.AddComponent<Camera>();
		fpsCamera.AddComponent<CameraShake>();

		GameObject sounds = Make("SoundManager", null, Vector3.zero);
		SoundManager soundManager = sounds.AddComponent<SoundManager>();
		soundManager.SniperGunSound = sounds.AddComponent<AudioSource>();
		soundManager.ReloadSound = sounds.AddComponent<AudioSource>();

		// The HUD camera looks at its own layer, far below the world's ground.
		GameObject hud = Make("HUD", null, new Vector3(0, -1000, 0));
		// The HUD camera faces +z from 5 in front of the HUD items and sees about ±4.33 by ±2.89
		// at that depth. KillCount at (-3.5, 2.5) therefore lands near pixel (92, 597), at the top
		// left.
		Camera hudCamera = Make("HUDCamera", hud, new Vector3(0, 0, -5)).AddComponent<Camera>();
		TextMesh kills = Make("KillCount", hud, new Vector3(-3.5f, 2.5f, 0)).AddComponent<TextMesh>();
		GameObject healthBar = Make("HealthBar", hud, new Vector3(2.5f, 2.5f, 0));
		healthBar.AddComponent<Renderer>();
		healthBar.AddComponent<HealthBarManager>();
		GameObject objective = Make("Objective", hud, new Vector3(0, 1, 0));
		GameObject zoomLayer = Make("ZoomLayer", hud, Vector3.zero);
		GameObject blood = Make("onScreenBlood", hud, new Vector3(0, 0, -0.1f));
		blood.AddComponent<Renderer>();
		// The layers step toward the HUD camera: blood at -0.1, game over and paused at -0.2, and
		// level complete at -0.3.
		GameObject gameOver = Make("GameOverLayer", hud, new Vector3(0, 0, -0.2f));
		gameOver.SetActive(false);
		GameObject paused = Make("GamePausedLayer", hud, new Vector3(0, 0, -0.2f));
		paused.SetActive(false);
		// The level-complete layer waits 6.25 above the HUD's view, until it slides down.
		GameObject complete = Make("LevelCompleteLayer", hud, new Vector3(0, 6.25f, -0.3f));
		complete.AddComponent<LevelCompleteLayerScript>().HUDCamera = hudCamera;
		// While the layer is raised, this button sits 5.25 above the HUD camera at 4.7 in front of
		// it. That is outside the ±2.71 the camera sees there, so Tap reports it off screen.
		Sized(Make("Continue", complete, new Vector3(-1.5f, -1, 0), "ContinueGame"), 2, 1, 1).AddComponent<BoxCollider>();
		Sized(Make("Home", complete, new Vector3(1.5f, -1, 0), "HomeButton"), 2, 1, 1).AddComponent<BoxCollider>();

		// A 400 by 400 slab whose top face is at y 0.
		Sized(Make("Ground", null, new Vector3(0, -0.5f, 0)), 400, 1, 400).AddComponent<BoxCollider>();
		Make("Signboard", null, new Vector3(6, 2, 20)).AddComponent<Camera_rotation>().target = fpsCamera.GetComponent<Camera>();

		GameObject timer = Make("Timer", null, Vector3.zero);
		timer.AddComponent<Timer>();
		timer.MakePrefab();
		GameObject holes = Make("BulletHole", null, Vector3.zero).MakePrefab();
		GameObject holes1 = Make("BulletHole1", null, Vector3.zero).MakePrefab();
		GameObject bloodSplatter = Make("BloodSplatter", null, Vector3.zero).MakePrefab();

		// Bears stand in the FPS camera's line of sight, 30 ahead: the body at eye level, the head
		// two degrees above it.
		GameObject bear = Make("Bear", null, new Vector3(0, 0, 30), "Bear");
		BearMovementScript bearScript = bear.AddComponent<BearMovementScript>();
		bear.AddComponent<RotateLoockAt>().target = player.transform;
		// As placed, the head centre is 1 above eye height at 31 ahead, about 1.85° up. The body
		// box spans y 0.25 to 1.75, which takes in eye height 1.5.
		Sized(Make("Head", bear, new Vector3(0, 2.5f, 1), "EnemySoldierTowersHead"), 1, 1, 1).AddComponent<BoxCollider>();
		Sized(Make("Body", bear, new Vector3(0, 1, 0), "EnemySoldierTowers"), 1.5f, 1.5f, 3).AddComponent<BoxCollider>();
		// Three inactive cameras around the bear, in its own frame: behind and above, to the
		// right, and to the left.
		bearScript.CivilFighterCamera = KillCamera("KillCamera", bear, new Vector3(0, 3, -6));
		bearScript.CivilFighterCamera1 = KillCamera("KillCamera1", bear, new Vector3(5, 2, 0));
		bearScript.CivilFighterCamera2 = KillCamera("KillCamera2", bear, new Vector3(-5, 2, 0));
		bear.MakePrefab();

		GameObject gun = Make("Gun", fpsCamera, new Vector3(0.3f, -0.3f, 0.6f));
		gun.AddComponent<Animation>();
		GunFireScriptSniper gunScript = gun.AddComponent<GunFireScriptSniper>();
		gunScript.Anim = new GunFireScriptSniper.SniperGunAnimations
		{
			Bolt = new AnimationClip { name = "Bolt" },
			Idle = new AnimationClip { name = "Idle" },
			Shoot = new AnimationClip { name = "Shoot" },
		};
		gunScript.FPSMain = player;
		gunScript.prefab_timer = timer;
		gunScript.HolesPrefab = holes;
		gunScript.HolesPrefab1 = holes1;
		gunScript.BloodSplater = bloodSplatter;
		gunScript.ZoomView = zoomLayer;
		gunScript.Player = player;
		gunScript.FPSCamera = fpsCamera.GetComponent<Camera>();

		// Each named field must be a public field of the level's controller that can hold the
		// value given; otherwise GetField finds nothing.
		Set(controller, "GameOverLayer", gameOver);
		Set(controller, "GamePausedLayer", paused);
		Set(controller, "ZoomLayer", zoomLayer);
		Set(controller, "onScreenBlood", blood);
		Set(controller, "HudCamera", hudCamera);
		Set(controller, "Player", player);
		Set(controller, "prefab_timer", timer);
		Set(controller, "objective", objective);
		Set(controller, "EnemiesKillsText", kills);
		Set(controller, "BearPrefab", bear);
	}

	static Camera KillCamera(string name, GameObject bear, Vector3 localPosition)
	{
		GameObject g = Make(name, bear, localPosition);
		Camera camera = g.AddComponent<Camera>();
		// The camera is inactive, so Tap's camera search passes it over.
		g.SetActive(false);
		return camera;
	}

	static void Set(object script, string field, object value)
	{
		// GetField with no binding flags finds public fields only.
		script.GetType().GetField(field).SetValue(script, value);
	}
}
