/*
 * Runs a bus pick-up stop: while an object whose root is tagged "Bus" stays in this trigger, a
 * radial parking gauge fills, and once it reads full the bus is frozen, the boarding camera comes
 * on and the passengers start boarding. The trigger callbacks show and hide the gauge,
 * OnTriggerStay starts the waitTillLoadingBus coroutine, and that coroutine sets busOnPosition,
 * which Update reads every frame to enable the passengers' MoveTowardsTarget. After the delay,
 * Level1 and Level3 show the game-complete dialog, while Level4 to Level8 remove the passengers,
 * reactivate the drop point hidden in Start and deactivate this stop.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PickUpPoint_Passengers : MonoBehaviour
{


    /// <summary>
    /// Shown when the bus enters the trigger, hidden when it leaves or when boarding begins.
    /// </summary>
    public GameObject parkingRadialParent;
    /// <summary>
    /// The fillAmount of its Image is the parking progress that OnTriggerStay raises and compares
    /// with 1.0.
    /// </summary>
    public GameObject parkingRadialFiller;
    public GameObject moveTowardsBus;
    public GameObject passengerGettingUp_Camera;
    public GameObject allSprites;
    /// <summary>
    /// Set only by the coroutine; it keeps boarding from starting twice and tells Update to move
    /// the passengers.
    /// </summary>
    bool busOnPosition = false;
    float delay;
    /// <summary>
    /// Looked up only in Level4 to Level8, and used only at the end of the coroutine in those same
    /// levels.
    /// </summary>
    GameObject dropPoint;
    public GameObject dropPointer;

    void Start()
    {
        delay = 3.5f;
        if (Application.loadedLevelName == "Level4" || Application.loadedLevelName == "Level5" || Application.loadedLevelName == "Level6" || Application.loadedLevelName == "Level7" || Application.loadedLevelName == "Level8")
        {
            // GameObject.Find only locates active objects, so the drop point is found here before
            // it is hidden, and the reference is kept so it can be switched back on later.
            dropPoint = GameObject.Find("Drop point");
            dropPoint.SetActive(false);
        }
    }

    void Update()
    {
        // Once busOnPosition is true, every frame looks up both passengers again and re-enables
        // their movement toward the bus.
        if (Application.loadedLevelName == "Level1" && busOnPosition == true)
        {
            GameObject.Find("Pass1").GetComponent<MoveTowardsTarget>().enabled = true;
            GameObject.Find("Pass2").GetComponent<MoveTowardsTarget>().enabled = true;

        }
        if (Application.loadedLevelName == "Level3" && busOnPosition == true)
        {
            GameObject.Find("Pass1").GetComponent<MoveTowardsTarget>().enabled = true;
            GameObject.Find("Pass2").GetComponent<MoveTowardsTarget>().enabled = true;

        }
       
        if (Application.loadedLevelName == "Level5" && busOnPosition == true)
        {
            GameObject.Find("Pass1").GetComponent<MoveTowardsTarget>().enabled = true;
            GameObject.Find("Pass2").GetComponent<MoveTowardsTarget>().enabled = true;

        }
        if (Application.loadedLevelName == "Level6" && busOnPosition == true)
        {
            GameObject.Find("Pass1").GetComponent<MoveTowardsTarget>().enabled = true;
            GameObject.Find("Pass2").GetComponent<MoveTowardsTarget>().enabled = true;

        }
        if (Application.loadedLevelName == "Level7" && busOnPosition == true)
        {
            GameObject.Find("Pass1").GetComponent<MoveTowardsTarget>().enabled = true;
            GameObject.Find("Pass2").GetComponent<MoveTowardsTarget>().enabled = true;

        }
        if (Application.loadedLevelName == "Level8" && busOnPosition == true)
        {
            GameObject.Find("Pass1").GetComponent<MoveTowardsTarget>().enabled = true;
            GameObject.Find("Pass2").GetComponent<MoveTowardsTarget>().enabled = true;

        }
    }


    void OnTriggerEnter(Collider col)
    {
        // Checking the root's tag lets a collider on any child of the bus count.
        if(col.transform.root.tag == "Bus")
        {
            parkingRadialParent.SetActive(true);
        }
    }

    void OnTriggerStay(Collider col)
    {
        // OnTriggerExit does not reset the fill, so a bus that leaves and comes back resumes from
        // the amount already reached.
        if(col.transform.root.tag == "Bus")
        {
            // fillAmount is clamped to 0..1, so after 200 trigger-stay calls it lands exactly on
            // 1.0 and the equality checks below can match, once: boarding sets busOnPosition.
            parkingRadialFiller.GetComponent<Image>().fillAmount = parkingRadialFiller.GetComponent<Image>().fillAmount + 0.005f;
            if(Application.loadedLevelName == "Level1" || Application.loadedLevelName == "Level3")
            {
                // StartCoroutine runs waitTillLoadingBus up to its first yield at once, which sets
                // busOnPosition before the next stay call, so this block starts only one
                // coroutine.
                if(parkingRadialFiller.GetComponent<Image>().fillAmount == 1.0f && !busOnPosition)
                {
                    GameObject.Find("Pressure brake").GetComponent<AudioSource>().Play();
                    passengerGettingUp_Camera.SetActive(true);
                    moveTowardsBus.SetActive(true);
                    parkingRadialParent.SetActive(false);
                    GameObject.Find("GamePlayScript").GetComponent<GamePlayScript>().hideAll();
                    allSprites.SetActive(false);
                    // HandBrakeDown is sent to CarMain only in this Level1 and Level3 branch.
                    GameObject.Find("CarMain").SendMessage("HandBrakeDown");
                    // A kinematic rigidbody is no longer moved by physics, so the bus stays put
                    // while passengers board.
                    GameObject.Find("My Bus").GetComponent<Rigidbody>().isKinematic = true;
                    StartCoroutine(waitTillLoadingBus(delay));
                }
            }

            // Same boarding start as above, without the HandBrakeDown message.
            if (Application.loadedLevelName == "Level4" || Application.loadedLevelName == "Level5" || Application.loadedLevelName == "Level6" || Application.loadedLevelName == "Level7" || Application.loadedLevelName == "Level8")
            {
                if (parkingRadialFiller.GetComponent<Image>().fillAmount == 1.0f && !busOnPosition)
                {
                    GameObject.Find("Pressure brake").GetComponent<AudioSource>().Play();
                    passengerGettingUp_Camera.SetActive(true);
                    moveTowardsBus.SetActive(true);
                    parkingRadialParent.SetActive(false);
                    GameObject.Find("GamePlayScript").GetComponent<GamePlayScript>().hideAll();
                    allSprites.SetActive(false);
                    GameObject.Find("My Bus").GetComponent<Rigidbody>().isKinematic = true;
                    StartCoroutine(waitTillLoadingBus(delay));
                }
            }
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.transform.root.tag == "Bus")
        {
            // Only the gauge is hidden here; progress and any boarding already under way are left
            // as they are.
            parkingRadialParent.SetActive(false);
        }
    }



    /// <summary>
    /// Starts the passenger animation, waits seconds (3.5 from Start) for boarding, then finishes the
    /// level or moves on to the drop point.
    /// </summary>
    IEnumerator waitTillLoadingBus(float seconds)
    {
        // Every level branch before the yield does the same work: it sets busOnPosition and turns
        // on the "theBusIsHere" Animator bool of both passengers.
        if (Application.loadedLevelName == "Level1" || Application.loadedLevelName == "Level3")
        {
            busOnPosition = true;
            GameObject.Find("Pass1").GetComponent<Animator>().SetBool("theBusIsHere", true);
            GameObject.Find("Pass2").GetComponent<Animator>().SetBool("theBusIsHere", true);
        }

        if (Application.loadedLevelName == "Level4" || Application.loadedLevelName == "Level5")
        {
            busOnPosition = true;
            GameObject.Find("Pass1").GetComponent<Animator>().SetBool("theBusIsHere", true);
            GameObject.Find("Pass2").GetComponent<Animator>().SetBool("theBusIsHere", true);
        }

        if (Application.loadedLevelName == "Level6" || Application.loadedLevelName == "Level7")
        {
            busOnPosition = true;
            GameObject.Find("Pass1").GetComponent<Animator>().SetBool("theBusIsHere", true);
            GameObject.Find("Pass2").GetComponent<Animator>().SetBool("theBusIsHere", true);
        }

        if (Application.loadedLevelName == "Level8")
        {
            busOnPosition = true;
            GameObject.Find("Pass1").GetComponent<Animator>().SetBool("theBusIsHere", true);
            GameObject.Find("Pass2").GetComponent<Animator>().SetBool("theBusIsHere", true);
        }
        // With the delay set in Start, boarding lasts 3.5 seconds before the level-specific ending
        // below runs.
        yield return new WaitForSeconds(seconds);
        if (Application.loadedLevelName == "Level1" || Application.loadedLevelName == "Level3")
        {
            print("showGameCompleteDialog");
            GameObject.Find("GamePlayScript").GetComponent<GamePlayScript>().showGameCompleteDialoug();
            GameObject.Find("My Bus").GetComponent<Rigidbody>().isKinematic = true;

        }
        if (Application.loadedLevelName == "Level4" || Application.loadedLevelName == "Level5" || Application.loadedLevelName == "Level6" || Application.loadedLevelName == "Level7" || Application.loadedLevelName == "Level8")
        {
            // Destroy takes effect at the end of the frame, so both passengers vanish together.
            Destroy(GameObject.Find("Pass1"));
            Destroy(GameObject.Find("Pass2"));
            GameObject.Find("GamePlayScript").GetComponent<GamePlayScript>().showAll();
            GameObject.Find("My Bus").GetComponent<Rigidbody>().isKinematic = true;
            passengerGettingUp_Camera.SetActive(false);
            // Relies on Start having stored dropPoint for these same five levels; Find could not
            // locate it now that it is inactive.
            dropPoint.SetActive(true);
            // Deactivating this object stops its Update and trigger callbacks, so this pick-up
            // point takes no further part in the level.
            gameObject.SetActive(false);

        }
    }
    
 }
