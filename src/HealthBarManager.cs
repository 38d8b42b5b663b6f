/*
 * Shrinks a health bar along x each time an enemy soldier's bullet hits the player, listening to
 * EventBroadcaster from OnEnable until OnDestroy, and restores full width whenever player health
 * equals its total.
 */
using UnityEngine;

public class HealthBarManager : MonoBehaviour {

	Renderer renderer;
	ENEMY_TYPE enemyType;
	
	void Start () {
		
		renderer = gameObject.GetComponent<Renderer>();
	}
	
	void OnEnable()
	{
		EventBroadcaster.SoldierBulletCollidingPlayerEvent += ManageHealthBarSoldierBullet;
		Debug.Log("On enable SoldierBulletCollidingPlayerEvent");
	}
		
	void OnDestroy()
	{
		EventBroadcaster.SoldierBulletCollidingPlayerEvent -= ManageHealthBarSoldierBullet;
	}
	// Update is called once per frame
	void Update () {
		if(Constants.PlayerHealth == Constants.playerTotalHealth)
		{
			gameObject.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
		}
	}
	
	void ManageHealthBarSoldierBullet()
	{
		enemyType = ENEMY_TYPE.ENEMY_SOLDIER;
		ManageHealthBar();
	}
	
          public void ManageHealthBar()
	{
		Debug.Log("Coming Here");
		float exactValue = 0.0f;
		// exactValue is the share of total health one bullet removes and is taken off the x scale,
		// which starts at 1.0; after game over the bar is hidden instead.
		exactValue = Constants.SoldierBulletHitPlayerHealthFactor / Constants.playerTotalHealth;
		if(gameObject){
			if(!Constants.isGameOver){
           		gameObject.transform.localScale += new Vector3(-exactValue,0,0);
				}
			else{
				gameObject.SetActive(false);
			}
		}
	}

}
