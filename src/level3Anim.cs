/*
 * Hides the real object, plays the demo object's animation at scene start, then swaps in the real
 * object once that animation stops.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;



public class level3Anim : MonoBehaviour
{
    public GameObject demo;
    public GameObject real;

	// Use this for initialization
    void Start()
    {
        real.SetActive(false);

        level3Animation();
    }

    // Update is called once per frame
    void Update()
    {

    }
        
    void level3Animation()
    {
        demo.SetActive(true);
        demo.GetComponent<Animation>().Play();
        StartCoroutine(showRealAfterDemo());
    }

    IEnumerator showRealAfterDemo()
    {
        // Checked once per frame; the swap happens on the first frame the animation is no longer
        // playing.
        while (demo.GetComponent<Animation>().isPlaying)
        {
            yield return null;
        }
        demo.SetActive(false);
        real.SetActive(true);
    }
}
