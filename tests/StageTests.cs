/*
 * Drives gameplay stage scenes through Run commands, covering the objective dialog, HUD buttons,
 * pausing, passenger stops, fuel drain and stage results. Each test loads a level, clicks named
 * handlers, steps time with wait, and sends enter, stay and exit trigger events, where stay
 * carries a count. Assertions read scene objects through Get and Active, together with the logged
 * ads output. Some of them depend on PlayerPrefs or on state carried across several loads within
 * one test.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StageTests : GameTest
{
	/// <summary>
	/// Returns the name of the sprite shown on a named Image, so toggle tests can check which art a
	/// button shows.
	/// </summary>
	static string Sprite (string name) => Get<Image> (name).sprite.name;

	[Fact]
	public void OpeningAStageHidesTheHudAndShowsItsObjective ()
	{
		// A near-zero timeScale set before the load proves that opening a stage puts it back to 1.
		Time.timeScale = 0.000001f;
		Assert.Contains ("[Ads] destroyBanners", Run ("load Level5"));
		Assert.Equal (1, Time.timeScale);
		Assert.True (Get<AudioSource> ("GP").isPlaying);
		Assert.False (Active ("Bus Controls") || Active ("Pause Button") || Active ("Camera Button"));
		Assert.True (Active ("Objective Dialog"));
		Assert.Equal ("Pick the Tourists and drop them back to the City Mall", Get<Text> ("Objective Text").text);
		// The loading screen is up at 0.28 seconds and gone by 0.92 seconds.
		Run ("wait 0.28");
		Assert.True (Active ("Loading Screen"));
		Run ("wait 0.64");
		Assert.False (Active ("Loading Screen"));
	}

	[Fact]
	public void ObjectiveOkShowsTheHudAndTheBusCameraAndLevel8HasItsDialog ()
	{
		// On Level1 the OK leaves the camera off the bus, Level5 makes it follow, and on Level8
		// the switch opens its dialog and turns off Camera 1, which the first camera click had
		// made current.
		Run ("load Level1", "click okObjectiveButtonPressed");
		Assert.True (Active ("Bus Controls") && Active ("Pause Button"));
		Assert.False (Active ("Objective Dialog") || Get<CameraController> ("Main Camera").followsBus);
		Run ("load Level5", "click okObjectiveButtonPressed");
		Assert.True (Get<CameraController> ("Main Camera").followsBus);
		Run ("load Level8", "click changeCameraAngle", "click level_8_switch");
		Assert.True (Active ("Level 8 Dialog"));
		Assert.False (Active ("Camera 1"));
		Run ("click level8Ok");
		Assert.False (Active ("Level 8 Dialog"));
	}

	[Fact]
	public void HandbrakeSwapsItsSpriteAndTellsTheBus ()
	{
		Run ("load Level1", "click handBrakePressed");
		Assert.Equal ("handBrakeDown", Sprite ("Handbrake Button"));
		Assert.True (Get<CarController> ("CarMain").handBrake);
		Run ("click handBrakePressed");
		Assert.Equal ("handBrakeUp", Sprite ("Handbrake Button"));
		Assert.False (Get<CarController> ("CarMain").handBrake);
	}

	[Fact]
	public void CameraButtonCyclesFourCamerasAndWraps ()
	{
		Run ("load Level1");
		// Cameras start on 0, so five clicks give 1, 2, 3, wrap to 0, then 1, with only the
		// current camera active each time.
		foreach (int expected in new[] { 1, 2, 3, 0, 1 })
		{
			Run ("click changeCameraAngle");
			Assert.Equal (new[] { 0, 1, 2, 3 }.Select (i => i == expected), new[] { 0, 1, 2, 3 }.Select (i => Active ("Camera " + i)));
		}
	}

	[Fact]
	public void ControlButtonSwapsTheControlSets ()
	{
		// The button's sprite names the set that the next click will switch to, not the set being
		// shown.
		Run ("load Level1", "click changeControlType");
		Assert.True (Active ("Button Controls"));
		Assert.False (Active ("Steering Controls"));
		Assert.Equal ("withSteering", Sprite ("Control Button"));
		Run ("click changeControlType");
		Assert.False (Active ("Button Controls"));
		Assert.True (Active ("Steering Controls"));
		Assert.Equal ("withButtons", Sprite ("Control Button"));
	}

	[Fact]
	public void PauseResumeRestartAndHome ()
	{
		// Pausing drops timeScale near zero and stops the gameplay audio; resume, restart and home
		// must each leave timeScale at 1.
		Run ("load Level2", "click okObjectiveButtonPressed", "click pauseButtonPressed");
		Assert.True (Time.timeScale < 0.001f && Active ("Pause Dialog"));
		Assert.False (Active ("Pause Button") || Get<AudioSource> ("GP").isPlaying);
		Run ("click resumeGame");
		Assert.Equal (1, Time.timeScale);
		Assert.True (Active ("Pause Button") && Get<AudioSource> ("GP").isPlaying);
		Assert.False (Active ("Pause Dialog"));
		Run ("click pauseButtonPressed", "click restartGame");
		Assert.Equal ("Level2", Application.loadedLevelName);
		Assert.False (Active ("Pause Dialog"));
		Assert.Equal (1, Time.timeScale);
		Run ("click pauseButtonPressed", "click homeButtonPressed");
		Assert.Equal ("MainMenu", Application.loadedLevelName);
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void HornPlaysReloadsAfterFourSecondsAndIsNotReplayedMeanwhile ()
	{
		// The horn plays for 4 seconds with its button disabled: both still hold at 3.9 seconds,
		// and at 4.0 the sound has ended and the button is usable again.
		Run ("load Level1", "click trainHorn", "wait 3.9");
		AudioSource horn = Get<AudioSource> ("Train Horn");
		Assert.True (horn.isPlaying);
		Assert.False (Get<Button> ("Horn Button").interactable);
		Run ("wait 0.1");
		Assert.False (horn.isPlaying);
		Assert.True (Get<Button> ("Horn Button").interactable);
		// After a fresh blast, stopping the clip by hand and clicking again does not replay it,
		// because the disabled button blocks the replay and not the audio state.
		Run ("click trainHorn");
		horn.Stop ();
		Run ("click trainHorn");
		Assert.False (horn.isPlaying);
	}

	[Fact]
	public void LightButtonTogglesTheLight ()
	{
		Run ("load Level1", "click lightToggle");
		Assert.True (Active ("Bus Light"));
		Assert.Equal ("lightOff", Sprite ("Light Button"));
		Run ("click lightToggle");
		Assert.False (Active ("Bus Light"));
		Assert.Equal ("lightOn", Sprite ("Light Button"));
	}

	[Fact]
	public void StageCompleteCountsOnceWithOneAd ()
	{
		// With unlockLevel already at 3, finishing Level1 leaves it alone, while Level3 raises it
		// to 4. A second complete click neither raises it again nor requests a second
		// interstitial.
		PlayerPrefs.SetInt ("unlockLevel", 3);
		Run ("load Level1", "click showGameCompleteDialoug");
		Assert.Equal (3, PlayerPrefs.GetInt ("unlockLevel"));
		string said = Run ("load Level3", "click okObjectiveButtonPressed", "click showGameCompleteDialoug", "click showGameCompleteDialoug");
		Assert.Equal (4, PlayerPrefs.GetInt ("unlockLevel"));
		Assert.Single (Regex.Matches (said, "getInterestitial"));
		Assert.True (Active ("Complete Dialog") && Get<AudioSource> ("Level Complete").isPlaying);
		Assert.False (Active ("Pause Button") || Get<AudioSource> ("GP").isPlaying);
	}

	[Fact]
	public void InterstitialsAlternateOneASceneLoad ()
	{
		// Each reload fires fail then complete, yet only one interstitial is logged per load, and
		// its placement alternates between GamePlay and GamePlay1 across loads.
		foreach (string expected in new[] { "GamePlay", "GamePlay1", "GamePlay", "GamePlay1", "GamePlay" })
		{
			string said = Run ("load Level1", "click showGameFailDialoug", "click showGameCompleteDialoug");
			Assert.Equal ("[Ads] getInterestitial " + expected, said.Split ('\n').Single (line => line.Contains ("getInterestitial")));
		}
	}

	[Fact]
	public void StageFailedShowsItsDialogWithAnAd ()
	{
		// Failing also freezes time and hides the pause button while the fail sound plays.
		string said = Run ("load Level3", "click okObjectiveButtonPressed", "click showGameFailDialoug");
		Assert.Contains ("[Ads] getInterestitial GamePlay", said);
		Assert.True (Active ("Fail Dialog") && Get<AudioSource> ("Level Fail").isPlaying && Time.timeScale < 0.001f);
		Assert.False (Active ("Pause Button"));
	}

	[Fact]
	public void NextGoesOneStageOnAndLevel8GoesToTheMenu ()
	{
		// Next moves Level1 to Level2, while Level8 returns to MainMenu.
		Run ("load Level1", "click nextButton");
		Assert.Equal ("Level2", Application.loadedLevelName);
		Run ("load Level8", "click nextButton");
		Assert.Equal ("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void SkipStopsThePeopleWalking ()
	{
		// 201 stay steps on Level6 start Pass1 walking; skip then halts both walkers and hides its
		// own button.
		Run ("load Level6", "stay Pick Up Point 201", "wait 0.1");
		Assert.True (Get<MoveTowardsTarget> ("Pass1").enabled);
		Run ("click skipAnimation");
		Assert.False (Get<MoveTowardsTarget> ("Pass1").enabled || Get<MoveTowardsTarget> ("Pass2").enabled || Active ("Skip Button"));
	}

	[Fact]
	public void PickUpStopKeepsItsFillAndCompletesLevel1 ()
	{
		// After 100 stay steps the gauge is half full, and leaving hides it but keeps that fill. A
		// further 101 steps pass the full mark and clamp at 1, which locks the bus, switches to
		// the boarding camera and hides the pause button.
		Run ("load Level1", "click okObjectiveButtonPressed", "enter Pick Up Point", "stay Pick Up Point 100");
		Assert.True (Active ("Parking Gauge"));
		Run ("exit Pick Up Point");
		Assert.False (Active ("Parking Gauge"));
		Assert.Equal (0.5f, Get<Image> ("Gauge Filler").fillAmount, 3);
		Run ("enter Pick Up Point", "stay Pick Up Point 101");
		Assert.Equal (1f, Get<Image> ("Gauge Filler").fillAmount);
		Assert.True (Get<AudioSource> ("Pressure brake").isPlaying && Active ("Boarding Camera") && Get<Rigidbody> ("My Bus").isKinematic);
		Assert.False (Active ("Pause Button"));
		// With the brake sound stopped, one more stay step does not replay it, so a finished stop
		// is not triggered again.
		Get<AudioSource> ("Pressure brake").Stop ();
		Run ("stay Pick Up Point 1");
		Assert.False (Get<AudioSource> ("Pressure brake").isPlaying);
		// Within 0.1 seconds Pass2 walks and Pass1's animator flag is set, and the complete dialog
		// appears between 3.4 and 3.5 seconds after that.
		Run ("wait 0.1");
		Assert.True (Get<MoveTowardsTarget> ("Pass2").enabled);
		Assert.Contains ("theBusIsHere=True", Get<Animator> ("Pass1").ToString ());
		Run ("wait 3.3");
		Assert.False (Active ("Complete Dialog"));
		Run ("wait 0.1");
		Assert.True (Active ("Complete Dialog"));
	}

	[Fact]
	public void Level4StopRemovesThePassengersAndOpensTheDropPoint ()
	{
		Run ("load Level4", "click okObjectiveButtonPressed");
		Assert.False (Active ("Drop point"));
		// On Level4 a finished stop removes both passengers within 3.5 seconds and swaps the
		// pick-up point and boarding camera for the drop point. The pause button returns, and the
		// stage is not completed.
		Run ("stay Pick Up Point 201", "wait 3.5");
		Assert.Equal (0, Count ("Pass1") + Count ("Pass2"));
		Assert.True (Active ("Drop point") && Active ("Pause Button"));
		Assert.False (Active ("Pick Up Point") || Active ("Boarding Camera") || Active ("Complete Dialog"));
	}

	[Fact]
	public void PassengersWalkToTheirStageTargetAndTurnAway ()
	{
		Run ("load Level2");
		// Level2 passengers start aimed away from the bus, while Level1 ones aim at it until
		// changeLookingAt retargets them.
		Assert.Equal ("Move Away from the bus", Get<MoveTowardsTarget> ("Pass1").target.name);
		Run ("load Level1");
		MoveTowardsTarget walk = Get<MoveTowardsTarget> ("Pass1");
		Assert.Equal ("MoveTowardsTheBus", walk.target.name);
		float Distance () => (walk.transform.position - walk.target.transform.position).magnitude;
		float before = Distance ();
		walk.enabled = true;
		Run ("wait 1");
		// One second of walking shortens the distance by exactly speed, to two decimals, whichever
		// target is set.
		Assert.Equal (before - walk.speed, Distance (), 2);
		Run ("click changeLookingAt");
		Assert.Equal ("Move Away from the bus", walk.target.name);
		before = Distance ();
		Run ("wait 1");
		Assert.Equal (before - walk.speed, Distance (), 2);
	}

	[Fact]
	public void FuelLeaksWarnsOnceAndEndsTheGameAtZero ()
	{
		Run ("load Level1");
		Image fuel = Get<fuelLeakage> ("Fuel").fullFuel;
		// Starting from 0.3005, nothing drains for 1.02 seconds; then 0.0008 is taken, and the
		// fall to 0.2997 shows the warning with its animation, which is hidden again within 5
		// seconds.
		fuel.fillAmount = 0.3005f;
		Run ("wait 1.02");
		Assert.Equal (0.3005f, fuel.fillAmount);
		Run ("wait 0.02");
		Assert.Equal (0.2997f, fuel.fillAmount, 4);
		Assert.True (Active ("Fuel Warning") && Get<Animation> ("Fuel Warning").isPlaying);
		Run ("wait 5");
		Assert.False (Active ("Fuel Warning"));
		// Near-empty fuel opens the game over dialog within 0.1 seconds without bringing the
		// warning back, and refilling sets the fill to 1.
		fuel.fillAmount = 0.0005f;
		Run ("wait 0.1");
		Assert.False (Active ("Fuel Warning"));
		Assert.True (Active ("Game Over Dialog"));
		Run ("click refillFuel");
		Assert.Equal (1, fuel.fillAmount);
	}

	[Fact]
	public void Level3IntroPlaysTheDemoThenShowsTheRealContent ()
	{
		// Level3 hides the real content while the intro demo animation plays, then swaps them
		// within 3.02 seconds.
		Run ("load Level3");
		Assert.False (Active ("Real Content"));
		Assert.True (Active ("Intro Demo") && Get<Animation> ("Intro Demo").isPlaying);
		Run ("wait 3.02");
		Assert.False (Active ("Intro Demo"));
		Assert.True (Active ("Real Content"));
	}
}
