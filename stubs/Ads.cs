// Plain stand-ins for the Chartboost and AdMob ad services: each call logs what was asked of the
// ad service and shows nothing.
using UnityEngine;

namespace ChartboostSDK
{
	public enum CBLocation { Default }

	public static class CBExternal
	{
		public static void showInterstitial(CBLocation location)
		{
			Debug.Log("Chartboost: interstitial asked for at " + location);
		}
	}
}

public static class AdMob
{
	public static void StopAdMob()
	{
		Debug.Log("AdMob: banner stopped");
	}

	public static void showInterstitial()
	{
		Debug.Log("AdMob: interstitial asked for");
	}
}
