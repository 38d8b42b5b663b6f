/*
 * Runs a level-select screen. On start it shows an interstitial ad, loops scale and fade pulses on
 * two glow objects, and reads the unlocked-level count from PlayerPrefs to set up each child of
 * levels. Each frame, Escape returns to the main menu. A click is raycast, and a hit on a tagged
 * collider calls ShowLoading, sets Constants.TimeForWave to 120 and loads the scene named by that
 * tag.
 */
using UnityEngine;

using System.Collections.Generic;

public class ChangeMissionScript : MonoBehaviour {

	public GameObject levels;

	public GameObject LoadingView;

	public GameObject[] MissionLocked;

	private Ray ray;
	private RaycastHit hit;

	public bool moved;
	/// <summary>
	/// PlayerPrefs.GetInt returns 0 for a missing key, so with no saved value no entry gets a
	/// collider and the glows are not moved.
	/// </summary>
	private int levelsUnlocked;
	public GameObject glow1;
	public GameObject glow2;
	public Dictionary<int,bool> levelsDictionary = new Dictionary<int,bool>();
	// Use this for initialization
	void Start () {
		ChartboostSDK.CBExternal.showInterstitial (ChartboostSDK.CBLocation.Default);
		iTween.ScaleTo(this.glow1, iTween.Hash("scale", new Vector3(2f, 2f, 0f), "time", 0.8f, "looptype", iTween.LoopType.loop));
		iTween.FadeTo(this.glow1, iTween.Hash("amount", 0, "time", 0.8f, "looptype", iTween.LoopType.loop));
		iTween.ScaleTo(this.glow2, iTween.Hash("scale", new Vector3(2.8f, 2.8f, 0f), "time", 1f, "looptype", iTween.LoopType.loop));
		iTween.FadeTo(this.glow2, iTween.Hash("amount", 0, "time", 1f, "looptype", iTween.LoopType.loop));
		this.levelsUnlocked = PlayerPrefs.GetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED);
		Debug.Log("Levels Unlocked " + this.levelsUnlocked);
		Debug.Log("Childs are" + this.levels.transform.GetChildCount());
		// For example, with levelsUnlocked 3 and 10 children, indices 0–2 hide child 0 and gain a
		// collider, and index 2 gets the glows. Indices 3–8 fade child 1 to alpha 0.35. Index 9
		// matches neither branch.
		for (int i = 0; i < this.levels.transform.GetChildCount(); i++)
		{
			if (i < this.levelsUnlocked)
			{
				this.levels.transform.GetChild(i).transform.GetChild(0).gameObject.SetActive(false);
				// The collider is added at runtime, so only unlocked entries can be hit by the
				// raycast in Update.
				this.levels.transform.GetChild(i).transform.gameObject.AddComponent<BoxCollider>();
				if (i == this.levelsUnlocked - 1)
				{
					this.glow2.transform.position = this.levels.transform.GetChild(i).transform.position;
					// This line must follow the previous one, because glow1 copies the position
					// glow2 has just been given.
					this.glow1.transform.position = this.glow2.transform.position;
					iTween.FadeTo(this.levels.transform.GetChild(i).transform.GetChild(1).gameObject, iTween.Hash("alpha", 0.35f, "time", 0.01f));
				}
			}
			else if (i < this.levels.transform.GetChildCount() - 1)
			{
				Debug.Log("Child kon sa hy" + i);
				iTween.FadeTo(this.levels.transform.GetChild(i).transform.GetChild(1).gameObject, iTween.Hash("alpha", 0.35f, "time", 0.01f));
			}
		}
	}
	// Update is called once per frame
	void Update () {

		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel("MainMenuScene");
		}
		if(Input.GetMouseButtonDown(0))
		{
			
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			// Only the nearest collider is hit. Objects tagged BackToMainMenu need their own
			// collider, since Start adds colliders only to level entries.
			if (Physics.Raycast(ray, out hit))
			{
				Debug.Log(hit.collider.tag);
				if(hit.collider.tag == "BackToMainMenu")
				{
					ShowLoading();
					Constants.TimeForWave = 120;
					Application.LoadLevel("MainMenuScene");
				}
				if(hit.collider.tag == "Level1")
				{
					ShowLoading();
					Constants.TimeForWave = 120;
					Application.LoadLevel("Level1");
				}
				if(hit.collider.tag == "Level2")
				{
					ShowLoading();
					Constants.TimeForWave = 120;
					Application.LoadLevel("Level2");
				}
				if(hit.collider.tag == "Level3")
				{
					ShowLoading();
					Constants.TimeForWave = 120;
					Application.LoadLevel("Level3");
				}
				if(hit.collider.tag == "Level4")
				{
					ShowLoading();
					Constants.TimeForWave = 120;
					Application.LoadLevel("Level4");
				}
				if(hit.collider.tag == "Level5")
				{
					ShowLoading();
					Constants.TimeForWave = 120;
					Application.LoadLevel("Level5");
				}
				if(hit.collider.tag == "Level6")
				{
					ShowLoading();
					Constants.TimeForWave = 120;
					Application.LoadLevel("Level6");
				}
				if(hit.collider.tag == "Level7")
				{
					ShowLoading();
					Constants.TimeForWave = 120;
					Application.LoadLevel("Level7");
				}
				if(hit.collider.tag == "Level8")
				{
					ShowLoading();
					Constants.TimeForWave = 120;
					Application.LoadLevel("Level8");
				}
				if(hit.collider.tag == "Level9")
				{
					ShowLoading();
					Constants.TimeForWave = 120;
					Application.LoadLevel("Level9");
				}
				if(hit.collider.tag == "Level10")
				{
					ShowLoading();
					Constants.TimeForWave = 120;
					Application.LoadLevel("Level10");
				}
			}
		}
	}


	/// <summary>
	/// Every branch that loads a scene calls this first, which turns on LoadingView and sets moved.
	/// </summary>
	void ShowLoading(){
		LoadingView.SetActive (true);
		moved = true;
		Debug.Log("Move Completed");
	}
}
