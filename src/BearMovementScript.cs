using UnityEngine;

/// <summary>
/// A bear. Once alerted (isStartFiring and fireOn) and while alive it strikes the player every 10 s
/// of game time; its death counts as a kill.
/// </summary>
public class BearMovementScript : MonoBehaviour {

	public bool isStartFiring;
	public bool fireOn;
	public float SoldierHealth = 100f;
	public bool isDestroyed;
	public bool HitBullet;
	public bool MoveCompleted;
	public Camera CivilFighterCamera;
	public Camera CivilFighterCamera1;
	public Camera CivilFighterCamera2;

	float strikeTime;

	void Update ()
	{
		if (!isStartFiring || !fireOn || isDestroyed)
			return;
		strikeTime += Time.deltaTime;
		if (strikeTime >= 10f)
		{
			strikeTime = 0f;
			Constants.PlayerHealth -= Constants.SoldierBulletHitPlayerHealthFactor;
			EventBroadcaster.SoldierBulletCollidingPlayer();
			GameObject.Find("GameController").SendMessage("ShowBloodShot");
		}
	}

	void InitailaizeDeath ()
	{
		EventBroadcaster.EnemySoldierDestroyed();
	}
}
