// Stand-in for the ad and analytics services (not rebuilt): a reward video plays to its end at once and
// tells the active reward button; analytics events and interstitials are printed and kept.
using System;
using System.Collections.Generic;
using UnityEngine;

public class CC_Interface
{
	static CC_Interface current;
	public static CC_Interface Current { get { return current ?? (current = new CC_Interface()); } }
	/// <summary>Every analytics event and video asked for, in order.</summary>
	public readonly List<string> Events = new List<string>();

	static CC_Interface() { Host.OnReset += () => current = null; }

	public void ShowVideoAd(int id)
	{
		Log("video " + id);
		if (CC_VideoReward.Current) CC_VideoReward.Current.OnCompleteVideo();
	}
	public void LogEvtString(string name) { Log(name); }
	public void LogEvtLevel(int level) { Log("level " + level); }
	void Log(string e) { Events.Add(e); Console.WriteLine("analytics: " + e); }
}

public class CC_Ad
{
	static CC_Ad current;
	public static CC_Ad Current { get { return current ?? (current = new CC_Ad()); } }
	public int InterstitialsShown;

	static CC_Ad() { Host.OnReset += () => current = null; }

	public void ShowInterstitialAds() { InterstitialsShown++; Console.WriteLine("interstitial shown"); }
}
