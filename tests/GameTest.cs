using System;
using System.IO;
using System.Linq;
using GSSAndroidInApp;
using GssAdSdk;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts from cleared prefs and no scene, runs the host's typed commands on the engine
/// stand-in and reads the objects, the prefs and what the stand-ins printed.
/// </summary>
public abstract class GameTest
{
	readonly StringWriter output = new StringWriter ();

	protected GameTest ()
	{
		Console.SetOut (output);
		foreach (GameObject left in Engine.objects.ToList ())
			UnityEngine.Object.Destroy (left);
		PlayerPrefs.saved.Clear ();
		Time.timeScale = 1;
		TenlogixAds.tenlogixAdsSdk_initialized = false;
		NetworkHandler.configText = null;
		AndroidInAppPurchases.paid = false;
	}

	/// <summary>Runs the commands and returns what they printed.</summary>
	protected string Run (params string[] commands)
	{
		int from = output.GetStringBuilder ().Length;
		foreach (string command in commands)
			Program.Command (command);
		return output.ToString ().Substring (from);
	}

	protected static GameObject Named (string name) => Engine.objects.First (g => g.name == name);
	protected static bool Active (string name) => Named (name).activeInHierarchy;
	protected static T Get<T> (string name) => Named (name).GetComponent<T> ();
	protected static int Count (string name) => Engine.objects.Count (g => g.name == name);
}
