/*
 * Drives the level-select screen. A short loading overlay plays on Awake. In Start, buttons up to
 * the saved unlockLevel are made opaque and clickable, and a flag is set that Main_Menu_Script
 * uses to show an interstitial when the player returns. Each level button destroys the persistent
 * MM object and loads its scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class LevelSelectionScript : MonoBehaviour {

	public GameObject[] level;
	public GameObject loadingScreen;
	public Sprite[] loadingScreens;
	int playerPrefUnlockValue;
	int loadingArrayLimit;
	Color aplhaValue;
	Image img;





	// Use this for initialization
	void Awake ()
	{
		GssAdSdk.TenlogixAds.logScreen("User In levelSelection");
		// The integer bounds exclude 5, so only 3 or 4 loading sprites are shown.
		loadingArrayLimit = Random.Range (3, 5);
		print ("Alpha value : " + level [0].GetComponent<Image> ().color.a);
		StartCoroutine (loadScreenDisplay ());
		

	}

	IEnumerator loadScreenDisplay ()
	{
		loadingScreen.SetActive (true);
		
		
		for (int i = 0; i < loadingArrayLimit; i++)
		{

			loadingScreen.GetComponent<Image> ().sprite = loadingScreens [i];
			yield return new WaitForSeconds (0.1f);
		}
		
		loadingScreen.SetActive (false);
	}

	void Start()
	{


		// Main_Menu_Script reads this key, shows an interstitial once and clears it, so coming
		// back from this screen triggers that ad.
		PlayerPrefs.SetInt ("ChartBoastPart", 1);
		
		playerPrefUnlockValue = PlayerPrefs.GetInt ("unlockLevel", 1);
		print ("playerPrefUnlockValue : " + playerPrefUnlockValue);
		
		
		// Example: an unlockLevel of 4 unlocks entries 0 to 3, which are Level1 to Level4. The
		// Length check keeps a larger saved value inside the array; the default of 1 unlocks only
		// the first button.
		for (int i =0; i < playerPrefUnlockValue && i < level.Length; i++)
		{

			// Only the alpha is changed, to fully opaque, and the button's red, green and blue are
			// kept.
			level[i].GetComponent<Image>().color = new Color (level[i].GetComponent<Image>().color.r,level[i].GetComponent<Image>().color.g,level[i].GetComponent<Image>().color.b,1);
			level[i].GetComponent<Button>().interactable=true;
			
			
			Debug.Log("value of a :  "+i);
			print ("playerPrefUnlockValueLoop : " + playerPrefUnlockValue);
			
			
			
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The back key does the same as the back button.
		if (Input.GetKeyDown (KeyCode.Escape))
		{
			backButton();
		}
	}
	
	
	public void level1Button()
	{
		GssAdSdk.TenlogixAds.logScreen("Level 1 clicked");
		// MM is kept alive across scenes by Main_Menu_Script, so it is destroyed here before
		// leaving for a level.
		Destroy (GameObject.Find ("MM"));
		StartCoroutine (loadScreenDisplay ());
		Application.LoadLevel("Level1");
	}
	
	public void level2Button()
	{
		GssAdSdk.TenlogixAds.logScreen("Level 2 clicked");
		Destroy (GameObject.Find ("MM"));
		StartCoroutine (loadScreenDisplay ());
		Application.LoadLevel("Level2");
	}
	
	public void level3Button()
	{
		GssAdSdk.TenlogixAds.logScreen("Level 3 clicked");
		Destroy (GameObject.Find ("MM"));
		StartCoroutine (loadScreenDisplay ());
		Application.LoadLevel("Level3");
	}
	
	public void level4Button()
	{
		GssAdSdk.TenlogixAds.logScreen("Level 4 clicked");
		Destroy (GameObject.Find ("MM"));
		StartCoroutine (loadScreenDisplay ());
		Application.LoadLevel("Level4");
	}
	
	public void level5Button()
	{
		GssAdSdk.TenlogixAds.logScreen("Level 5 clicked");
		Destroy (GameObject.Find ("MM"));
		StartCoroutine (loadScreenDisplay ());
		Application.LoadLevel("Level5");
	}
	
	public void level6Button()
	{
		GssAdSdk.TenlogixAds.logScreen("Level 6 clicked");
		Destroy (GameObject.Find ("MM"));
		StartCoroutine (loadScreenDisplay ());
		Application.LoadLevel("Level6");
	}
	
	public void level7Button()
	{
		GssAdSdk.TenlogixAds.logScreen("Level 7 clicked");
		Destroy (GameObject.Find ("MM"));
		StartCoroutine (loadScreenDisplay ());
		Application.LoadLevel("Level7");
	}
	
	public void level8Button()
	{
		GssAdSdk.TenlogixAds.logScreen("Level 8 clicked");
		Destroy (GameObject.Find ("MM"));
		StartCoroutine (loadScreenDisplay ());
		Application.LoadLevel("Level8");
	}
	
	public void backButton()
	{
		Destroy (GameObject.Find ("MM"));
		StartCoroutine (loadScreenDisplay ());
		Application.LoadLevel("MainMenu");
	}
	
}
