// Stand-in for the analytics plugin: a hit is logged as one line instead of being sent.
using System.Collections.Generic;
using UnityEngine;

public static class Analytics
{
	public static GoogleUniversalAnalytics gua = new GoogleUniversalAnalytics();
}

public class GoogleUniversalAnalytics
{
	public enum HitType
	{
		Appview, Event
	}

	private readonly List<string> fields = new List<string>();

	public void beginHit(HitType type)
	{
		fields.Clear();
		fields.Add("type=" + type);
	}

	public void addEventCategory(string category) { fields.Add("category=" + category); }
	public void addScreenName(string screenName) { fields.Add("screen=" + screenName); }
	public void addSessionControl(bool start) { fields.Add("session=" + (start ? "start" : "end")); }

	public void sendHit()
	{
		Debug.Log("analytics hit: " + string.Join(" ", fields));
		fields.Clear();
	}

	public void sendAppScreenHit(string screenName)
	{
		beginHit(HitType.Appview);
		addScreenName(screenName);
		sendHit();
	}
}
