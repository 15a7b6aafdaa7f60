// Stand-in for the AdMob ad plugin. No ad network is reached here: a host or a test plays the
// network's part by invoking the callbacks.
using System;
using UnityEngine;

public static class AdmobAdAgent
{
	public static Action OnReceiveAd;
	public static Action<string> OnFailedToReceiveAd;
	public static Action OnPresentScreen;
	public static Action OnDismissScreen;
	public static Action OnLeaveApplication;
	public static Action OnReceiveAdInterstitial;
	public static Action<string> OnFailedToReceiveAdInterstitial;
	public static Action OnPresentScreenInterstitial;
	public static Action OnDismissScreenInterstitial;
	public static Action OnLeaveApplicationInterstitial;
	public static Action OnAdShown;
	public static Action OnAdHidden;

	/// <summary>
	/// Keeps the first caller's object across levels and destroys the objects of later callers.
	/// </summary>
	public static void RetainGameObject(ref bool found, GameObject go, GameObject[] children)
	{
		if (found)
		{
			UnityEngine.Object.Destroy(go);
			return;
		}
		found = true;
		UnityEngine.Object.DontDestroyOnLoad(go);
	}
}

public class AdmobAd
{
	private static AdmobAd instance;

	public static AdmobAd Instance()
	{
		return instance ?? (instance = new AdmobAd());
	}
}
