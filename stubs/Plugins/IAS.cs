// Stand-in for the in-app advert (IAS) plugin. No ad server is reached here: GetAdvert fails at
// once, and a host or a test sets the loaded advert and invokes the callbacks as the server would.
using System;
using System.Collections;
using MELRATEC.Enums;
using MELRATEC.Events;
using UnityEngine;

public class IAS : MonoBehaviour
{
	public static EventHandler<EventAdArgs> OnAdReceived;
	public static EventHandler OnAdFailedToLoad;
	public static EventHandler OnAdShown;
	public static EventHandler OnAdHidden;

	public Texture2D LoadedAdTexture;
	public AdInfo LoadedAdInfo;

	public IEnumerator GetAdvert(AdSize size)
	{
		if (OnAdFailedToLoad != null) OnAdFailedToLoad(this, EventArgs.Empty);
		yield break;
	}

	public void HideAd()
	{
		if (OnAdHidden != null) OnAdHidden(this, EventArgs.Empty);
	}
}

public class AdInfo
{
	public string Description;

	public override string ToString()
	{
		return Description;
	}
}

namespace MELRATEC.Enums
{
	public enum AdSize
	{
		Big
	}
}

namespace MELRATEC.Events
{
	public class EventAdArgs : EventArgs
	{
		public AdInfo AdInfo;
	}
}
