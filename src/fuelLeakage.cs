/*
 * Drains a fuel gauge image in small steps about every 51 frames. It shows a warning once per tank
 * at 30 percent and the game-over dialog at empty, and refillFuel restores both.
 */
using UnityEngine;
using UnityEngine.UI;


using TouchScript.Gestures;
public class fuelLeakage : MonoBehaviour {
    int count = -1;
    public float speed = 0.04f;
    public GameObject gameOverDialog;
    public Image fullFuel;
    public Image leakageWarning;
    bool warningArmed = true;
   
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // After the reset, count climbs from 0 to 50 again, so each leak comes 51 frames after the
        // last.
        if(count == 50)
        {
            LeakFuelContinously();
            count = -1;
        }
        count++;
	}
    void LeakFuelContinously()
    {
        // Each step removes speed times one frame's time: at 60 fps, 0.04 / 60 is about 0.00067.
        fullFuel.fillAmount -= speed* Time.deltaTime;

        // warningArmed is set again on refill, so the warning plays once a tank.
        if(fullFuel.fillAmount <= .3f && warningArmed)
        {
            warningArmed = false;
            leakageWarning.gameObject.SetActive(true);
            leakageWarning.GetComponent<Animation>().Play("fuelLeakageAnim");
            Invoke("disableWarning", 5f);
        }
        if (fullFuel.fillAmount <= 0f)
        {
            gameOverDialog.SetActive(true);
        }
    }
    void disableWarning()
    {
        leakageWarning.gameObject.SetActive(false);
    }
    public void refillFuel()
    {
        fullFuel.fillAmount = 1;
        warningArmed = true;
    }

   
}
