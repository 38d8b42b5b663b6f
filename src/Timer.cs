using UnityEngine;

/// <summary>
/// Lets one action through per duration of game time: Toggle is true once the duration has passed
/// since StartTimer or the last true.
/// </summary>
public class Timer : MonoBehaviour {

	float duration;
	float startTime;

	public void SetTimeDuration(float duration_)
	{
		duration = duration_;
	}

	public void StartTimer()
	{
		startTime = Time.time;
	}

	public bool Toggle()
	{
		if (Time.time - startTime < duration)
			return false;
		startTime = Time.time;
		return true;
	}
}
