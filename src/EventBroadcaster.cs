/// <summary>
/// Game-wide events: each is raised by its static method and heard by any script that added a
/// handler.
/// </summary>
public class EventBroadcaster {

	public delegate void EventAction();

	public static event EventAction EnemySoldierDestroyedEventMsg;
	public static event EventAction EnemySoldier2DestroyedEventMsg;
	public static event EventAction SoldierBulletCollidingPlayerEvent;

	public static void EnemySoldierDestroyed()
	{
		if (EnemySoldierDestroyedEventMsg != null)
			EnemySoldierDestroyedEventMsg();
	}

	public static void EnemySoldier2Destroyed()
	{
		if (EnemySoldier2DestroyedEventMsg != null)
			EnemySoldier2DestroyedEventMsg();
	}

	public static void SoldierBulletCollidingPlayer()
	{
		if (SoldierBulletCollidingPlayerEvent != null)
			SoldierBulletCollidingPlayerEvent();
	}
}
