/*
 * Scrolls the level-selection background sideways as a finger drags, easing toward the dragged
 * target with SmoothDamp. It also starts the music when the GAME_MUSIC preference is 1.
 */
using UnityEngine;

public class LevelsBackgroundSmoothMovement : MonoBehaviour 
{


	private float x,y;
	
	private float xSmooth, ySmooth;
	private float xVelocity, yVelocity;
	public float speed_editor = 0.5f;
	public float speed = 0.5f;
	public float smoothTime = 0.3f;

	public GameObject levelselectionMusicObj;
	public AudioSource levelselectionMusic;


	void Start () 
	{
		// Levels can leave timeScale at 0, and SmoothDamp depends on scaled time, so it is reset
		// here.
		Time.timeScale=1;
				if(PlayerPrefs.GetInt(Constants.GAME_MUSIC)==1)
				{
				levelselectionMusicObj.SetActive(true);
				levelselectionMusic.Play();
				}
	}
	void Update()
	{
			if (Input.touchCount > 0)
			{
					x = x +Input.GetTouch(0).deltaPosition.x ;
					y = y+ Input.GetTouch(0).deltaPosition.y;
			
					// For example, dragging 30 units left from 0 clamps x to -20.5, so the
					// position eases toward -20.5 × 0.5 = -10.25.
					x = Mathf.Clamp(x, -20.5f, 0);
					y = Mathf.Clamp(y, -7, 10);
			}
			
			xSmooth = Mathf.SmoothDamp(xSmooth, x, ref xVelocity, smoothTime);
			ySmooth = Mathf.SmoothDamp(ySmooth, y, ref yVelocity, smoothTime);
			
			transform.position = new Vector3 (xSmooth*speed,transform.position.y,transform.position.z);
	}
	
}
