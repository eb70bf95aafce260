/*
 * Drives the main menu scene through scripted commands given to Run, which returns the logged
 * output as one string that each test searches for ads SDK calls, opened URLs, mail lines and
 * purchase results. State persists between loads, including PlayerPrefs and static SDK and
 * purchase flags. Several tests set those values before loading the scene, and their later steps
 * depend on what earlier loads in the same test left behind. Timing checks step the scene forward
 * with wait commands.
 */
using System.Collections.Generic;
using GSSAndroidInApp;
using GssAdSdk;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void OpeningShowsLoadingFramesKeepsMusicAndAsksForTheBanner ()
	{
		// The config line and the banner request are both logged during the load itself, before
		// any wait.
		string said = Run ("load MainMenu");
		Assert.Contains ("[Ads] setConfig com.example.snowybusdrive Snowy Bus Drive 1", said);
		Assert.Contains ("[Ads] getBanner MainMenu", said);
		// The loading screen is still up 1.48 seconds in and gone after 4.52 seconds in total,
		// which brackets when it hides.
		Run ("wait 1.48");
		Assert.True (Active ("Loading Screen"));
		Run ("wait 3.04");
		Assert.False (Active ("Loading Screen"));
		Run ("click playButton");
		// Exactly one MM must remain after leaving the menu, so the load that kept it does not add
		// a copy.
		Assert.Equal (1, Count ("MM"));
	}

	[Fact]
	public void SdkIsConfiguredOnceAProcessThroughFailureAndSuccess ()
	{
		Assert.Contains ("[Ads] init without config", Run ("load MainMenu"));
		// A second load in the same process must not configure again, even though the first one
		// had no config text.
		Assert.DoesNotContain ("setConfig", Run ("load MainMenu"));
		// Clearing the static initialised flag and supplying config text makes the next load
		// initialise with that text.
		TenlogixAds.tenlogixAdsSdk_initialized = false;
		NetworkHandler.configText = "{\"ads\":1}";
		Assert.Contains ("[Ads] init {\"ads\":1}", Run ("load MainMenu"));
	}

	[Fact]
	public void InterstitialOnlyAfterLevelSelectionAndOnce ()
	{
		Assert.DoesNotContain ("getInterestitial", Run ("load MainMenu"));
		// The interstitial is requested only on returning from level selection, and that return
		// resets ChartBoastPart to 0.
		Assert.Contains ("[Ads] getInterestitial MainMenu", Run ("click playButton", "click backButton"));
		Assert.Equal (0, PlayerPrefs.GetInt ("ChartBoastPart"));
		Assert.DoesNotContain ("getInterestitial", Run ("load MainMenu"));
	}

	[Fact]
	public void RateDialogFeedbackComposesTheMailAndBringsBackTheButtons ()
	{
		// A stored count of 3 makes the next load open the dialog and hide the menu buttons.
		PlayerPrefs.SetInt ("ShowRateDialog", 3);
		Run ("load MainMenu");
		Assert.True (Active ("Rate Dialog"));
		Assert.False (Active ("Play Button"));
		Assert.Contains ("[Email] to feedback@mail.example: Snowy Bus Drive (com.example.snowybusdrive 1)", Run ("click FeedBackButtonClicked"));
		Assert.False (Active ("Rate Dialog"));
		Assert.True (Active ("Play Button") && Active ("Rate Button") && Active ("More Button"));
	}

	[Fact]
	public void RateDialogOnVisitsThreeAndSixOnlyAndNeverOnceRated ()
	{
		List<int> shownOn = new List<int> ();
		// Seven visits, each dismissed with Not Now, show the dialog on the third and sixth only.
		for (int visit = 1; visit <= 7; visit++)
		{
			Run ("load MainMenu");
			if (Active ("Rate Dialog"))
				shownOn.Add (visit);
			Run ("click NotNowButtonClicked");
			Assert.False (Active ("Rate Dialog"));
		}
		Assert.Equal (new[] { 3, 6 }, shownOn);
		// Once AlreadyRated is 1, no count opens the dialog again.
		PlayerPrefs.SetInt ("AlreadyRated", 1);
		PlayerPrefs.SetInt ("ShowRateDialog", 9);
		Run ("load MainMenu");
		Assert.False (Active ("Rate Dialog"));
	}

	[Fact]
	public void RateAndMoreOpenTheStorePages ()
	{
		Run ("load MainMenu");
		Assert.Contains ("[OpenURL] market://details?id=" + AdNetworkID_Android.PACKAGE_NAME, Run ("click rateUSButton"));
		Assert.Contains ("[OpenURL] https://play.google.com/store/apps/developer?id=", Run ("click moreAppsButton"));
	}

	[Fact]
	public void RemoveAdsUnpaidLeavesAdsPaidRemovesThem ()
	{
		Run ("load MainMenu");
		// Unpaid, the purchase is only logged and ads stay on; with the paid flag set, the next
		// press removes them, and later loads skip the banner.
		Assert.Contains ("PurchaseItem tourist.train.hill.driving.removeallads: unpaid", Run ("click RemoveAdsButtonPressed"));
		Assert.False (TenlogixAds.areAllAdsRemoved ());
		AndroidInAppPurchases.paid = true;
		Assert.Contains ("[Ads] removeAllAds", Run ("click RemoveAdsButtonPressed"));
		Assert.Contains ("getBanner MainMenu skipped: ads removed", Run ("load MainMenu"));
	}

	[Fact]
	public void PlayLoadsLevelSelection ()
	{
		Run ("load MainMenu", "click playButton");
		Assert.Equal ("LevelSelection", Application.loadedLevelName);
	}

	[Fact]
	public void EscapeAsksForTheExitAd ()
	{
		Assert.Contains ("[Ads] getExitAd MainMenu", Run ("load MainMenu", "key Escape", "wait 0.02"));
	}

	[Fact]
	public void QuitAndPauseReachTheSdk ()
	{
		// Pause and resume forward True then False to the SDK, and quit forwards its own call.
		string said = Run ("load MainMenu", "pause", "resume", "quit");
		Assert.Contains ("[Ads] onApplicationPause True", said);
		Assert.Contains ("[Ads] onApplicationPause False", said);
		Assert.Contains ("[Ads] onApplicationQuit", said);
	}
}
