/*
 * Builds each scene's objects for the engine loop's build hook. The menu and level selection each
 * get their own set, and every other name goes to BuildStage, which makes the same stage objects
 * for each level plus a few extras chosen by level. Each object registers with the engine as it is
 * constructed. Engine.Load sets building while this runs, so Awake is held back until every field
 * here has been filled in.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part of each scene: the objects that the scripts look up by name or hold in public
/// fields, the scripts attached, their fields filled, and which objects start hidden. Sprites are
/// blank placeholders named after their field.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Ten names: MainMenu, LevelSelection and Level1 to Level8. The load command accepts only
	/// these.
	/// </summary>
	public static readonly string[] names = new[] { "MainMenu", "LevelSelection" }.Concat (Enumerable.Range (1, 8).Select (i => "Level" + i)).ToArray ();

	static GameObject Make (string name, bool active = true, GameObject parent = null)
	{
		GameObject made = new GameObject (name);
		// A null parent leaves the object at the root. With a parent, the child's activity and its
		// destruction both follow the parent.
		made.transform.parent = parent?.transform;
		made.SetActive (active);
		return made;
	}

	static T Make<T> (string name, bool active = true, GameObject parent = null) where T : Component, new () =>
		Make (name, active, parent).AddComponent<T> ();

	/// <summary>
	/// For example, Sprites ("loadingScreens", 3) gives sprites named loadingScreens[0] to
	/// loadingScreens[2].
	/// </summary>
	static Sprite[] Sprites (string field, int count) => Enumerable.Range (0, count).Select (i => new Sprite ($"{field}[{i}]")).ToArray ();

	public static void Build (string scene)
	{
		if (scene == "MainMenu")
		{
			Make<AudioSource> ("MM");
			Main_Menu_Script menu = Make<Main_Menu_Script> ("Main Menu");
			menu.loadingScreenObject = Make<Image> ("Loading Screen", false).gameObject;
			menu.loadingScreens = Sprites ("loadingScreens", 9);
			menu.RateDialog = Make ("Rate Dialog", false);
			menu.PlayButton = Make ("Play Button");
			menu.RateButton = Make ("Rate Button");
			menu.MoreButton = Make ("More Button");
		}
		else if (scene == "LevelSelection")
		{
			LevelSelectionScript selection = Make<LevelSelectionScript> ("Level Selection");
			// Level buttons start dimmed to alpha 0.5 and not interactable. The tests count a
			// level as open only once its button is interactable and its image alpha is 1.
			selection.level = Enumerable.Range (1, 8).Select (i => Make<Image> ("Level " + i)).Select (image =>
			{
				image.color = new Color (1, 1, 1, 0.5f);
				image.gameObject.AddComponent<Button> ().interactable = false;
				return image.gameObject;
			}).ToArray ();
			selection.loadingScreen = Make<Image> ("Loading Screen", false).gameObject;
			selection.loadingScreens = Sprites ("loadingScreens", 4);
		}
		else
			BuildStage (scene);
	}

	static void BuildStage (string scene)
	{
		foreach (string sound in new[] { "GP", "Button", "brakeSound", "Level Complete", "Level Fail", "Pressure brake", "Train Horn" })
			Make<AudioSource> (sound);
		Make<CarController> ("CarMain");
		Make<CameraController> ("Main Camera");
		GameObject bus = Make ("My Bus");
		bus.tag = "Bus";
		bus.AddComponent<Rigidbody> ();
		// Bus Body is a child of the tagged My Bus. It carries the Collider that the host's
		// trigger commands look up by name with GameObject.Find and pass in every trigger message.
		Make<Collider> ("Bus Body", true, bus);
		GameObject towardsBus = Make ("MoveTowardsTheBus");
		Make ("Move Away from the bus").transform.position = new Vector3 (0, 0, -20);
		// Each passenger starts 10 units ahead, Pass1 at x 2 and Pass2 at x 4. Its
		// MoveTowardsTarget starts disabled, so it does not walk at first.
		GameObject[] passengers = new[] { "Pass1", "Pass2" }.Select ((name, i) =>
		{
			GameObject passenger = Make (name);
			passenger.transform.position = new Vector3 (2 * i + 2, 0, 10);
			passenger.AddComponent<Animator> ();
			MoveTowardsTarget walk = passenger.AddComponent<MoveTowardsTarget> ();
			walk.speed = 1.5f;
			walk.enabled = false;
			return passenger;
		}).ToArray ();
		Make<People_Getting_On_Train> ("People to Train Detector").people = passengers;

		GamePlayScript game = Make<GamePlayScript> ("GamePlayScript");
		game.handBrakeButton = Make<Image> ("Handbrake Button").gameObject;
		game.handBrakeUp = new Sprite ("handBrakeUp");
		game.handBrakeDown = new Sprite ("handBrakeDown");
		game.changeCameraButton = Make ("Camera Button");
		// Only Camera 0 starts active. Cameras 1 to 3 are also used below as the level 8 cameras.
		game.allCameras = Enumerable.Range (0, 4).Select (i => Make ("Camera " + i, i == 0)).ToArray ();
		game.changeControlsButton = Make<Image> ("Control Button").gameObject;
		game.controlsWithButtons = Make ("Button Controls", false);
		game.controlsWithSteering = Make ("Steering Controls");
		game.withButtons = new Sprite ("withButtons");
		game.withSteering = new Sprite ("withSteering");
		game.trainSlider = Make ("Speed Slider");
		game.trainHornButton = Make<Button> ("Horn Button").gameObject;
		game.trainSpeedNotifier = Make ("Speed Notifier");
		game.pauseDialoug = Make ("Pause Dialog", false);
		game.gameFailDialoug = Make ("Fail Dialog", false);
		game.gameCompleteDialoug = Make ("Complete Dialog", false);
		game.busControls = Make ("Bus Controls");
		game.busOtherControls = Make ("Other Controls");
		game.pauseButton = Make ("Pause Button");
		game.buslight = Make ("Bus Light", false);
		game.buslightButton = Make<Image> ("Light Button").gameObject;
		game.lightOn = new Sprite ("lightOn");
		game.lightOff = new Sprite ("lightOff");
		game.loadingScreenObject = Make<Image> ("Loading Screen", false).gameObject;
		game.loadingScreens = Sprites ("loadingScreens", 9);
		game.objectiveDialougScreen = Make ("Objective Dialog", false);
		// The objective text is a child of the hidden dialog, so it reports inactive until the
		// dialog is shown.
		game.objectiveText = Make<Text> ("Objective Text", true, game.objectiveDialougScreen);
		game.skipButton = Make ("Skip Button");
		game.additionalDialoug = Make ("Level 8 Dialog", false);
		game.level8_camera_2 = game.allCameras[1];
		game.level8_camera_3 = game.allCameras[2];
		game.level8_camera_4 = game.allCameras[3];

		PickUpPoint_Passengers stop = Make<PickUpPoint_Passengers> ("Pick Up Point");
		stop.parkingRadialParent = Make ("Parking Gauge", false);
		stop.parkingRadialFiller = Make<Image> ("Gauge Filler", true, stop.parkingRadialParent).gameObject;
		// The filler starts empty; a new Image would otherwise start filled to 1.
		stop.parkingRadialFiller.GetComponent<Image> ().fillAmount = 0;
		stop.moveTowardsBus = towardsBus;
		stop.passengerGettingUp_Camera = Make ("Boarding Camera", false);
		stop.allSprites = Make ("All Sprites");
		stop.dropPointer = Make ("Drop Pointer");
		// Level4 to Level8 have a drop point.
		if (string.CompareOrdinal (scene, "Level4") >= 0)
			Make ("Drop point");

		fuelLeakage fuel = Make<fuelLeakage> ("Fuel");
		fuel.gameOverDialog = Make ("Game Over Dialog", false);
		fuel.fullFuel = Make<Image> ("Fuel Gauge");
		fuel.leakageWarning = Make<Image> ("Fuel Warning", false);
		// The warning gets an Animation with the default length of one second.
		fuel.leakageWarning.gameObject.AddComponent<Animation> ();

		if (scene == "Level3")
		{
			level3Anim intro = Make<level3Anim> ("Level3 Intro");
			intro.demo = Make ("Intro Demo", false);
			// The intro clip lasts 3 scaled seconds, so after Play its Animation reports playing
			// for 150 frames of wait.
			intro.demo.AddComponent<Animation> ().length = 3;
			intro.real = Make ("Real Content");
		}
	}
}
