/// <summary>
/// The game's settings and the state that its scripts share across scenes.
/// </summary>
public class Constants {

	// PlayerPrefs keys
	public const string PLAYER_PREF_LEVELS_UNLOCKED = "LevelsUnlocked";
	public const string PLAYER_PREF_FIRINGSTART = "FiringStart";
	public const string GAME_MUSIC = "GameMusic";

	// Seconds a level may last; the level controllers count it down.
	public static float TimeForWave = 120f;
	public static float playerTotalHealth = 100f;
	public static float PlayerHealth = 100f;
	// Health a player loses to one enemy strike: 10 of 100 takes 0.1 off the health bar.
	public static float SoldierBulletHitPlayerHealthFactor = 10f;
	// Damage of one sniper shot: a soldier of 100 takes two body shots.
	public static float PlayerBulletFactorSniperGun = 50f;
	public static float SniperGunReload = 1f;

	public static int LevelCount;
	public static bool isGameOver;
	public static bool isGamePaused;
	public static bool IsLevelCompleted;
	public static bool isGameSlow;
}
