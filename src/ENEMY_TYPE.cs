/// <summary>
/// Kinds of enemy; ENEMY_SOLDIER is its only value.
/// </summary>
public enum ENEMY_TYPE {
	ENEMY_SOLDIER
}
