/*
 * Moves the object toward a target every frame, turning to face it first. Awake chooses the target
 * by scene name, and changeLookingAt switches it to the "Move Away from the bus" object.
 */
using UnityEngine;

public class MoveTowardsTarget : MonoBehaviour
{
	
	public GameObject target;
	public float speed;
	
	void Awake()
	{
		// A scene not listed keeps the target assigned in the inspector; a name that Find cannot
		// locate leaves the target null.
		if(Application.loadedLevelName=="Level1"||Application.loadedLevelName=="Level3")
		{
			target = GameObject.Find("MoveTowardsTheBus");
			
		}
		
		if(Application.loadedLevelName=="Level2"||Application.loadedLevelName=="Level4")
		{
			target = GameObject.Find("Move Away from the bus");
		}
		if(Application.loadedLevelName=="Level5"||Application.loadedLevelName=="Level6"||Application.loadedLevelName=="Level7"||Application.loadedLevelName=="Level8")
		{
			target = GameObject.Find("MoveTowardsTheBus");
		}
	}
	// Use this for initialization
	void Start ()
	{
		
	}
	
	
	// Update is called once per frame
	void Update ()
	{
		
		transform.LookAt(target.transform);
		// The move runs along the facing set by LookAt, at speed units per second in scaled time.
		transform.Translate(Vector3.forward *speed* Time.deltaTime);
	}
	
	public void changeLookingAt()
	{
		target = GameObject.Find("Move Away from the bus");
	}
}
