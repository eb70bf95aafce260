/*
 * Runs the main menu and the app-wide ad and purchase hooks. Start marks MM to survive scene
 * loads. It also configures the ad SDK once per run, with results coming back through
 * NetworkCallSuccess or NetworkCallFailure. It then requests a banner, shows an interstitial if
 * the level-select flag is set, and opens a rate dialog on every third visit. Buttons open store
 * pages, compose a feedback email or start the remove-ads purchase, and PurchaseSuccessful removes
 * the ads.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using GssAdSdk;
using GSSAndroidInApp;

/*
	Script is used for handle Main Menu button actions
	*/

public class Main_Menu_Script : GSSNetworkHandlerDelegate,IinAppPurchaseEvents
{
	public GameObject loadingScreenObject;
	public Sprite[] loadingScreens;

	public GameObject RateDialog;
	public GameObject PlayButton;
	public GameObject RateButton;
	public GameObject MoreButton;

	int loadingArrayLimit;

	void Awake()
	{

		Time.timeScale=1f;
		// Integer bounds exclude 10, giving 3 to 9 sprites, so loadingScreens needs at least 9.
		loadingArrayLimit = UnityEngine.Random.Range (3, 10);
		StartCoroutine (loadScreenDisplay ());
	}
	
	
	IEnumerator loadScreenDisplay ()
	{
		loadingScreenObject.SetActive (true);


		for (int i = 0; i < loadingArrayLimit; i++)
		{

			loadingScreenObject.GetComponent<Image> ().sprite = loadingScreens [i];
			// Half a second per sprite, so the overlay lasts 1.5 to 4.5 seconds.
			yield return new WaitForSeconds (0.5f);
		}
	
		loadingScreenObject.SetActive (false);
	}


	void Start ()
	{
		
		TenlogixAds.logScreen ("Main Menu");
		
		if (TenlogixAds.areAllAdsRemoved ()) {
			
			
		}
		
		// MM survives scene loads until the level-select script destroys it.
		DontDestroyOnLoad (GameObject.Find ("MM"));
		
		// The SDK flag stops a repeat visit to the menu from configuring the SDK again; the
		// network handler reports back through the two overrides below.
		if(!TenlogixAds.tenlogixAdsSdk_initialized)
		{	
			Screen.sleepTimeout=SleepTimeout.NeverSleep;
			
			
			
			NetworkHandler networkHandler = new NetworkHandler (this);
			
			TenlogixAds.setConfig(false,
			                      AdNetworkID_Android.PACKAGE_NAME,
			                      "Snowy Bus Drive",
			                      "1",
			                      networkHandler,TenlogixAds.ScreenOrientation_Landscape
			                      );
		}
		
		TenlogixAds.getBanner ("MainMenu", TenlogixAds.BannerTopLeftPosition, true);

		// The flag is set by LevelSelectionScript.Start and cleared right after the request, so
		// one interstitial plays per return from level select.
		if (PlayerPrefs.GetInt ("ChartBoastPart") == 1) {

		
			TenlogixAds.logScreen ("In Back to main menu ads");
			TenlogixAds.getInterestitial ("MainMenu");
			Debug.Log ("MM AD Chartboost");
			PlayerPrefs.SetInt ("ChartBoastPart", 0);

		}
			



		// The counter starts at 1 and rises on each visit. Visits 1 and 2 show nothing, and visit
		// 3 shows the dialog when AlreadyRated is 0, then every third visit after that.
		int rateDialogCounter = PlayerPrefs.GetInt ("ShowRateDialog", 1);
		int alreadyRated = PlayerPrefs.GetInt ("AlreadyRated");
		
		if ( alreadyRated== 0 && rateDialogCounter % 3 == 0)
		{
			TenlogixAds.logScreen ("rate us dialoug displayed");
			ShowRateDialog();
			
		}
		rateDialogCounter++;
		PlayerPrefs.SetInt ("ShowRateDialog", rateDialogCounter);
	}
	
	
	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape))
		{
			// On the menu, the back key asks for an exit ad instead of quitting directly.
			GssAdSdk.TenlogixAds.getExitAd ("MainMenu");

		}
	}
	
	//Feedecback via email:
	public void FeedBackButtonClicked()
	{
		
		// Calls a Java class through the Android bridge, so this works only on an Android build
		// that includes that class. The rate dialog is then closed, bringing the menu buttons
		// back.
		AndroidJavaClass jc = new AndroidJavaClass("com.oas.emailcompose.EmailActivity");
		
		AndroidJavaObject context = jc.CallStatic<AndroidJavaObject>("instance");
		
		context.Call("sendEmail",
		             AdNetworkID_Android.EMAIL_SUBJECT,
		             AdNetworkID_Android.PACKAGE_NAME,
		             AdNetworkID_Android.EMAIL_VERSION,
		             "feedback@mail.example");
		
		HideRateDialog();
		
	}
	public void NotNowButtonClicked()
	{
		HideRateDialog();
	}
	
	
	
	void ShowRateDialog()
	{
		HideAll();
		RateDialog.SetActive(true);
	}
	
	
	void HideRateDialog()
	{
		ShowAll();
		RateDialog.SetActive(false);
	}
	
	void HideAll()
	{
		PlayButton.SetActive(false);
		RateButton.SetActive(false);
		MoreButton.SetActive(false);
	}
	
	void ShowAll()
	{
		PlayButton.SetActive(true);
		RateButton.SetActive(true);
		MoreButton.SetActive(true);
	}

	public  void rateUSButton()
	{
			TenlogixAds.logScreen ("Rate us Cliked");
			Application.OpenURL ("market://details?id=" + AdNetworkID_Android.PACKAGE_NAME);

	}
	
	public  void moreAppsButton()
	{
			TenlogixAds.logScreen ("more apps us Cliked");
			
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Games");
	}
	
	
	/// <summary>
	/// Removes all ads for any purchase id reported as successful.
	/// </summary>
	public void PurchaseSuccessful(string Id)
	{
			TenlogixAds.logScreen ("In App For Remove Ads PurchaseSuccessful");
			TenlogixAds.removeAllAds ();
	}
	
	
	
	public void RemoveAdsButtonPressed ()
	{
		
			TenlogixAds.logScreen ("Remove ads button pressed");
			handlerIAPItem ("tourist.train.hill.driving.removeallads");
		

	}

	public void handlerIAPItem (string id)
	{
		AndroidInAppPurchases.PurchaseItem (id, this);
		
	}
	public void playButton()
	{

				Application.LoadLevel ("LevelSelection");
		
	}
	

	public override void NetworkCallFailure(string errorMsg)
	{
		// A failed network call still starts the SDK, with null instead of data.
		TenlogixAds.init(null);
		
	}
	public override void NetworkCallSuccess(string data)
	{
		TenlogixAds.init(data);
	}
	void OnApplicationQuit()
	{
		
		TenlogixAds.onApplicationQuit();
		
	}
	private void OnApplicationPause(bool isPaused) {
		
		TenlogixAds.onApplicationPause(isPaused);
		
		
	}
	
	private void onApplicationResume(bool isPaused) {
		if(isPaused)
		{
			TenlogixAds.onApplicationResume();
		}
		
	}
	

}
