// Stand-in for the device's native plug-in (ads, review, page tracking, network state, installed SNS
// apps, Facebook, Google+ sign-in, dialogs): prints each call and keeps it in Calls.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Native
{
	public static bool NetworkConnected = true;
	public static List<string> InstalledPackages = new List<string> { "jp.naver.line.android", "com.whatsapp" };
	public static List<string> Calls = new List<string>();
	public static bool AdsEnabled = true;
	public static bool GooglePlusConnected = false;

	static void Call(string text)
	{
		Calls.Add(text);
		Debug.Log("Native: " + text);
	}

	public static bool IsConnectedNetwork()
	{
		Call("IsConnectedNetwork() = " + NetworkConnected);
		return NetworkConnected;
	}

	public static void ShowMessage(string title, string message, string button)
	{
		Call("ShowMessage(\"" + title + "\", \"" + message + "\", [" + button + "])");
	}

	public static bool checkInstallPackage(string package)
	{
		bool has = InstalledPackages.Contains(package);
		Call("checkInstallPackage(" + package + ") = " + has);
		return has;
	}

	public static void enableAds(bool enable)
	{
		AdsEnabled = enable;
		Call("enableAds(" + enable + ")");
	}

	public static void goReview() { Call("goReview()"); }
	public static void ProcessKillCommit() { Call("ProcessKillCommit()"); }
	public static void TrackPageView(string page) { Call("TrackPageView(" + page + ")"); }
	public static void SNSTrackPageView(string page) { Call("SNSTrackPageView(" + page + ")"); }

	public static void postFacebook(string link, string name, string description, string picture)
	{
		Call("postFacebook(" + link + ", " + name + ", " + description + ", " + picture + ")");
	}

	public static bool isEnableGooglePlus()
	{
		Call("isEnableGooglePlus() = True");
		return true;
	}

	public static bool isConnectedGooglePlus()
	{
		Call("isConnectedGooglePlus() = " + GooglePlusConnected);
		return GooglePlusConnected;
	}

	// Sign-in succeeds; the answer goes, like the device's message, to the open SNS screen's object.
	public static void signInGooglePlus()
	{
		Call("signInGooglePlus()");
		GooglePlusConnected = true;
		foreach (System.Reflection.Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
		{
			Type screen = asm.GetType("UISNS");
			if (screen == null) continue;
			Component c = UnityEngine.Object.FindObjectOfType(screen) as Component;
			if (c != null) c.gameObject.SendMessage("OnSuccessSigninGooglePlus", SendMessageOptions.DontRequireReceiver);
			return;
		}
	}
}
