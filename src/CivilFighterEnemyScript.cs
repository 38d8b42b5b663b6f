using UnityEngine;

/// <summary>
/// A soldier: it takes damage shot by shot, and its death counts as a kill.
/// </summary>
public class CivilFighterEnemyScript : MonoBehaviour {

	public float SoldierHealth = 100f;
	public bool isDestroyed;
	public bool HitBullet;
	public bool MoveCompleted;
	public Camera CivilFighterCamera;
	public Camera CivilFighterCamera1;
	public Camera CivilFighterCamera2;

	void InitailaizeDeath ()
	{
		EventBroadcaster.EnemySoldier2Destroyed();
	}
}
