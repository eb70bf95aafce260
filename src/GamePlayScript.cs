/*
 * Runs the in-level HUD. On Awake it hides the controls, starts the music, flashes a random run of
 * loading sprites and shows the level objective; pressing OK on the objective reveals the controls
 * through showAll. The HUD buttons call toggle methods that keep small counters, or read
 * activeSelf, to cycle sprites, cameras and control schemes. Other scene objects are reached by
 * GameObject.Find with fixed names and by SendMessage, so those names must exist in every level
 * scene. Pause, fail and complete set timeScale near zero and hide the HUD; complete also raises
 * the saved unlockLevel, and both end screens call showAds.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using SWS;

public class GamePlayScript : MonoBehaviour {

	public GameObject handBrakeButton;
	public Sprite handBrakeUp;
	public Sprite handBrakeDown;
	/// <summary>
	/// Zero means released and one means the hand brake is down; the second press puts it back to
	/// zero.
	/// </summary>
	private int brakeCounter;
	
	public GameObject changeCameraButton;
	public GameObject[] allCameras;
	/// <summary>
	/// Index of the active entry in allCameras, cycling 0 to 3; previousCamera holds the index just
	/// before a switch.
	/// </summary>
	private int changeCameraCounter;
	private int previousCamera;
	
	public GameObject changeControlsButton;
	public GameObject controlsWithButtons;
	public GameObject controlsWithSteering;
	public Sprite withButtons;
	public Sprite withSteering;
	/// <summary>
	/// Zero or two means steering controls and one means button controls; it starts at zero, so the
	/// first press switches to buttons.
	/// </summary>
	private int controlCounter;

	public GameObject trainSlider;
	public GameObject trainHornButton;
	public GameObject trainSpeedNotifier;

	public GameObject pauseDialoug;
	public GameObject gameFailDialoug;
	public GameObject gameCompleteDialoug;
	public GameObject busControls;
	public GameObject busOtherControls;
	public GameObject pauseButton;

	public GameObject buslight;
	public GameObject buslightButton;


	public Sprite lightOn;
	public Sprite lightOff;
	public GameObject loadingScreenObject;
	public Sprite[] loadingScreens;

	public GameObject objectiveDialougScreen;
	public Text objectiveText;

	/// <summary>
	/// Number of loading sprites to flash, chosen in Awake.
	/// </summary>
	int loadingArrayLimit;
	/// <summary>
	/// Lets showAds act only once per scene load, because the field starts false in each new
	/// instance of the script.
	/// </summary>
	bool adsEnterOnce;


	/// <summary>
	/// True while the horn is cooling down, between trainHorn and the end of waitTillHornReloads.
	/// </summary>
	bool hornWait;

	splineMove[] splineMoves;
	public GameObject skipButton;
	
	public GameObject additionalDialoug;


	public GameObject level8_camera_2;
	public GameObject level8_camera_3;
	public GameObject level8_camera_4;

	/// <summary>
	/// Keeps showGameCompleteDialoug from saving progress or replaying sounds if it is called more
	/// than once.
	/// </summary>
	private bool EnteredOnce=false;
	void Awake()
	{

		hideAll ();


		GssAdSdk.TenlogixAds.logScreen("User in Level : "+Application.loadedLevelName);
		GameObject.Find ("GP").GetComponent<AudioSource> ().Play ();
		
		// A pause or end screen in an earlier scene can leave timeScale near zero, so it is reset
		// here.
		Time.timeScale=1;
		GssAdSdk.TenlogixAds.destroyBanners();
		// The integer overload excludes the upper bound, so this yields 3 to 9, and loadingScreens
		// needs at least 9 sprites.
		loadingArrayLimit = UnityEngine.Random.Range (3, 10);
		
		StartCoroutine (loadScreenDisplay ());
		displayObjective ();
		objectiveDialougScreen.SetActive (true);
		
		
		
	}
	// Use this for initialization
	void Start ()
	{
		brakeCounter=0;
		changeCameraCounter=0;
		controlCounter=0;
		GssAdSdk.TenlogixAds.destroyBanners();
		EnteredOnce=false;


	
	}
	
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	

	
	/// <summary>
	/// Shows sprites 0 to loadingArrayLimit minus one for 0.1 seconds each in scaled time, so 9
	/// frames last about 0.9 s, then hides the overlay.
	/// </summary>
	IEnumerator loadScreenDisplay ()
	{
		loadingScreenObject.SetActive (true);


		for (int i = 0; i < loadingArrayLimit; i++)
		{

			loadingScreenObject.GetComponent<Image> ().sprite = loadingScreens [i];
			yield return new WaitForSeconds (0.1f);
		}
	
		loadingScreenObject.SetActive (false);
	}
	
	/// <summary>
	/// Each check is separate and compares the scene name; any other scene keeps whatever text
	/// objectiveText already holds.
	/// </summary>
	void displayObjective()
	{
		
		if(Application.loadedLevelName=="Level1")
		{
			objectiveText.text="Pick up the Tourists waiting at City Bus Stand";
			
		}
		
		if(Application.loadedLevelName=="Level2")
		{
			objectiveText.text="Take these Hillwalkers to the other side of the Bridge";
		}
		
		if(Application.loadedLevelName=="Level3")
		{
			objectiveText.text="It's snowing, pick the Trekkers as qucikly as you can";
			
		}
		if(Application.loadedLevelName=="Level4")
		{
			objectiveText.text="Drop the Trekkers at Pizza Shop";
			
		}
		
		if(Application.loadedLevelName=="Level5")
		{
			objectiveText.text="Pick the Tourists and drop them back to the City Mall";
			
		}
		if(Application.loadedLevelName=="Level6")
		{
			objectiveText.text="Passengers are getting late. Drop them to the airport";
			
		}
		if(Application.loadedLevelName=="Level7")
		{
			objectiveText.text="Pick the Passengers from Airport, drop them near the Bridge";
			
		}
		if(Application.loadedLevelName=="Level8")
		{
			objectiveText.text="Pick up the tourists and drive them to the Hiking Camp";
			
		}
	}
	
	public void okObjectiveButtonPressed()
	{
		GameObject.Find ("Button").GetComponent<AudioSource> ().Play ();
		objectiveDialougScreen.SetActive (false);
		// Only Level1 to Level8 get their controls back here; any other scene keeps the HUD hidden
		// after Awake.
		if(Application.loadedLevelName=="Level1"||Application.loadedLevelName=="Level2"||Application.loadedLevelName=="Level3"||
		   Application.loadedLevelName=="Level4"||Application.loadedLevelName=="Level5"||Application.loadedLevelName=="Level6"||Application.loadedLevelName=="Level7"||
		   Application.loadedLevelName=="Level8")
		{
			showAll();
		}
	}
	/// <summary>
	/// Closes the extra dialog that level_8_switch opens.
	/// </summary>
	public void level8Ok()
	{
		print ("level 8 additional dialoug");
		GameObject.Find ("Button").GetComponent<AudioSource> ().Play ();
		additionalDialoug.SetActive (false);
	}
	public void skipAnimation()
	{
		
		skipButton.SetActive(false);
		// Hides the skip button and tells the component on the object with this name to stop its
		// movement.
		GameObject.Find ("People to Train Detector").GetComponent<People_Getting_On_Train> ().stopMovementFunction ();
		
	}
	
	public void handBrakePressed()
	{
		
		// Example: from 0, the first press makes it 1 and sends HandBrakeDown; the next press
		// makes it 2, sends HandBrakeUp and resets it to 0.
		brakeCounter++;
		if (brakeCounter == 1)
		{
			handBrakeButton.GetComponent<Image> ().sprite = handBrakeDown;
			GameObject.Find("CarMain").SendMessage("HandBrakeDown");
		}
		if (brakeCounter == 2)
		{
			handBrakeButton.GetComponent<Image> ().sprite = handBrakeUp;
			GameObject.Find("CarMain").SendMessage("HandBrakeUp");
			brakeCounter = 0;
			
		}
	}
	
	public  void changeCameraAngle()
	{
		previousCamera=changeCameraCounter;
		changeCameraCounter++;
		// allCameras must hold at least four entries. Example: from index 3 the counter becomes 4,
		// so camera 3 is turned off, camera 0 is turned on and the counter wraps to 0.
		if (changeCameraCounter != 4)
		{
			allCameras [previousCamera].SetActive (false);
			allCameras [changeCameraCounter].SetActive (true);
		}
		if (changeCameraCounter == 4)
		{
			allCameras [previousCamera].SetActive (false);
			allCameras [0].SetActive (true);
			changeCameraCounter = 0;
		}
	}
	
	public void changeControlType()
	{
		GameObject.Find ("Button").GetComponent<AudioSource> ().Play ();
		controlCounter++;
		if (controlCounter == 1)
		{
			controlsWithButtons.SetActive (true);
			// The button sprite shows the scheme the next press will switch to, not the active
			// one.
			changeControlsButton.GetComponent<Image> ().sprite = withSteering;
			controlsWithSteering.SetActive (false);
		}
		if (controlCounter == 2)
		{
			controlsWithButtons.SetActive (false);
			controlsWithSteering.SetActive (true);
			changeControlsButton.GetComponent<Image> ().sprite = withButtons;
			controlCounter = 0;
			
		}
	}
	
	
	
	public  void pauseButtonPressed()
	{
		GameObject.Find ("Button").GetComponent<AudioSource> ().Play ();
		GameObject.Find ("GP").GetComponent<AudioSource> ().Stop ();
		// Game time is slowed almost to a stop rather than to zero. Coroutines that wait with
		// WaitForSeconds stall until resumeGame sets the scale back to 1.
		Time.timeScale = 0.000001f;
		hideAll ();
		pauseDialoug.SetActive (true);
	}
	
	public void restartGame()
	{
		GameObject.Find ("Button").GetComponent<AudioSource> ().Play ();
		Time.timeScale=1;
		// Reloads the current scene by name, so every field on this script starts over, including
		// the once-only guards.
		Application.LoadLevel (Application.loadedLevelName);
	}
	
	public void resumeGame()
	{
		GameObject.Find ("Button").GetComponent<AudioSource> ().Play ();
		GameObject.Find ("GP").GetComponent<AudioSource> ().Play ();
		Time.timeScale = 1;
		showAll ();
		pauseDialoug.SetActive (false);
	}

	public void homeButtonPressed()
	{
		GameObject.Find ("Button").GetComponent<AudioSource> ().Play ();
		Application.LoadLevel ("MainMenu");
	}
	
	
	public void hideAll()
	{
		print ("hide all called");
		// Level1 to Level5 also hide the bus controls and the skip button; the camera and pause
		// buttons are hidden in every scene.
		if(Application.loadedLevelName=="Level1"||Application.loadedLevelName=="Level2"||Application.loadedLevelName=="Level3"||
		   Application.loadedLevelName=="Level4"||Application.loadedLevelName=="Level5"
		   )
		{

			busControls.SetActive (false);
			busOtherControls.SetActive (false);
			handBrakeButton.SetActive (false);
			skipButton.SetActive (false);
		}
		if(Application.loadedLevelName=="Level4")
		{

		
		}
		changeCameraButton.SetActive (false);
		pauseButton.SetActive (false);
		
	}

	public void showAllLevel8()
	{

	}

	public void hideAllLevel8()
	{

		
	}

	public  void showAll()
	{
		// Both branches show the same controls. They differ only in which camera must be active
		// before cameraForBus is sent to Main Camera: index 1 for Level1 to Level4 and index 0 for
		// Level5 to Level8.
		if(Application.loadedLevelName=="Level1"||Application.loadedLevelName=="Level2"||Application.loadedLevelName=="Level3"||
		   Application.loadedLevelName=="Level4")
		{
			busControls.SetActive (true);
			busOtherControls.SetActive (true);
			handBrakeButton.SetActive (true);
			
			if(allCameras [1].activeSelf)
			{
				GameObject.Find("Main Camera").SendMessage("cameraForBus");
			}
		}
		
		if(Application.loadedLevelName=="Level5"||Application.loadedLevelName=="Level6"||Application.loadedLevelName=="Level7"||
		   Application.loadedLevelName=="Level8")
		{
			busControls.SetActive (true);
			busOtherControls.SetActive (true);
			handBrakeButton.SetActive (true);
			
			if(allCameras [0].activeSelf)
			{
				GameObject.Find("Main Camera").SendMessage("cameraForBus");
			}
		}
		
	
		changeCameraButton.SetActive (true);
		pauseButton.SetActive (true);
	
	}

	public void SetKinematicFalse(bool kinematicFalse)
	{
		print ("kinematicFalse  " + kinematicFalse);
		
	}
	
	public void trainHorn()
	{
		// The first press sets hornWait, disables the horn button and plays the sound; the second
		// check then starts the 4-second reload.
		if (!hornWait) {
						hornWait = true;
						GameObject.Find ("Horn Button").GetComponent<Button> ().interactable = false;
						GameObject.Find ("Train Horn").GetComponent<AudioSource> ().Play ();
				}
		if (hornWait)
		{
		
			StartCoroutine(waitTillHornReloads());
		
		}
	}
	/// <summary>
	/// After 4 seconds of scaled time it re-enables the horn button, stops the horn sound and
	/// clears hornWait, so a pause in between delays the reload.
	/// </summary>
	IEnumerator waitTillHornReloads()
	{
		yield return new WaitForSeconds(4);
		GameObject.Find ("Horn Button").GetComponent<Button> ().interactable = true;
		GameObject.Find ("Train Horn").GetComponent<AudioSource> ().Stop ();
		hornWait = false;

	}

	public void showGameCompleteDialoug()
	{
		if (!EnteredOnce) {
						EnteredOnce = true;
						Time.timeScale = 0.000001f;
						// Clearing stage N unlocks up to N + 1; a replayed earlier stage unlocks nothing.
						int nextLevel = int.Parse (Application.loadedLevelName.Substring ("Level".Length)) + 1;
						// Example: in Level3 the next level is 4; a stored value of 3 becomes 4,
						// while a stored 6 is left as it is. The scene name must be "Level"
						// followed by an integer, or int.Parse throws.
						if (nextLevel > PlayerPrefs.GetInt ("unlockLevel", 1))
							PlayerPrefs.SetInt ("unlockLevel", nextLevel);
						hideAll ();
						GameObject.Find ("GP").GetComponent<AudioSource> ().Stop ();
						// Requires objects named GP, brakeSound and Level Complete to be in the
						// scene.
						GameObject.Find("brakeSound").GetComponent<AudioSource> ().Stop ();
						GameObject.Find ("Level Complete").GetComponent<AudioSource> ().Play ();
						showAds ();
						gameCompleteDialoug.SetActive (true);
				}
	}
	public void showGameFailDialoug()
	{
		
		// Unlike the complete dialog, this has no once-only guard, so each call replays the fail
		// sound and shows the dialog again.
		Time.timeScale = 0.000001f;
		hideAll ();
		GameObject.Find("GP").GetComponent<AudioSource> ().Stop ();
		GameObject.Find ("Level Fail").GetComponent<AudioSource> ().Play ();
		showAds ();
		gameFailDialoug.SetActive (true);
	}
	
	public void lightToggle()
	{
		// The button sprite shows the action the next tap will take: with the light off it shows
		// lightOn.
		if (buslight.activeSelf)
		{
			buslight.SetActive (false);
			buslightButton.GetComponent<Image> ().sprite = lightOn;
		}
		else
		{
			buslight.SetActive (true);
			buslightButton.GetComponent<Image> ().sprite = lightOff;
		}
		
	}
	/// <summary>
	/// Each level loads the next one and Level8 returns to MainMenu; any other scene name loads
	/// nothing.
	/// </summary>
	public  void nextButton()
	{
		if (Application.loadedLevelName == "Level1")
		{
			Application.LoadLevel ("Level2");
		}
		if (Application.loadedLevelName == "Level2")
		{
			Application.LoadLevel ("Level3");
		}
		if (Application.loadedLevelName == "Level3")
		{
			Application.LoadLevel ("Level4");
		}
		if (Application.loadedLevelName == "Level4")
		{
			Application.LoadLevel ("Level5");
		}
		if (Application.loadedLevelName == "Level5")
		{
			Application.LoadLevel ("Level6");
		}
		if (Application.loadedLevelName == "Level6")
		{
			Application.LoadLevel ("Level7");
		}
		if (Application.loadedLevelName == "Level7")
		{
			Application.LoadLevel ("Level8");
		}
		if (Application.loadedLevelName == "Level8")
		{
			Application.LoadLevel ("MainMenu");
		}
		
	}
	

	public void level_8_switch()
	{
		print ("level 8 switch called");
		additionalDialoug.SetActive (true);
		// Cameras 1 to 3 are switched off and camera 0 is left as it is.
		allCameras [1].SetActive (false);
		allCameras[2].SetActive (false);
		allCameras [3].SetActive (false);
	}
	/// <summary>
	/// Uses a counter saved under "Ads" that goes up by one on each level end. Example: at 0 it
	/// requests the "GamePlay" placement and saves 1; at 1 it requests "GamePlay1" and saves 2.
	/// Even counts use the first placement and odd counts the second.
	/// </summary>
	void showAds()
	{
		if (!adsEnterOnce) {
			adsEnterOnce=true;
			
			int adsCount = PlayerPrefs.GetInt ("Ads");
			
			if (adsCount % 4 == 0) {
				GssAdSdk.TenlogixAds.getInterestitial ("GamePlay");
				Debug.Log ("Admob Interstitial");
				GssAdSdk.TenlogixAds.logScreen ("Admob Interstitial");
				
				
				adsCount = adsCount + 1;
				PlayerPrefs.SetInt ("Ads", adsCount);
			} else if (adsCount % 4 == 1) {
				GssAdSdk.TenlogixAds.getInterestitial ("GamePlay1");
				GssAdSdk.TenlogixAds.logScreen("chartboost Interstitial");
				Debug.Log ("chartboost Interstitial");
				
				adsCount = adsCount + 1;
				PlayerPrefs.SetInt ("Ads", adsCount);
			} else if (adsCount % 4 == 2) {
				GssAdSdk.TenlogixAds.getInterestitial ("GamePlay");
				GssAdSdk.TenlogixAds.logScreen("Admob Interstitial");
				Debug.Log ("Admob Interstitial");
				
				adsCount = adsCount + 1;
				PlayerPrefs.SetInt ("Ads", adsCount);
			} else if (adsCount % 4 == 3) {
				GssAdSdk.TenlogixAds.getInterestitial ("GamePlay1");
				GssAdSdk.TenlogixAds.logScreen("chartboost Interstitial");
				Debug.Log ("chartboost Interstitial");
				
				adsCount = adsCount + 1;
				PlayerPrefs.SetInt ("Ads", adsCount);
			}
		}
	}
}
