using UnityEngine;

/// <summary>
/// On "People to Train Detector": the people walking to the bus. Skip stops them.
/// </summary>
public class People_Getting_On_Train : MonoBehaviour
{
	public GameObject[] people;

	public void stopMovementFunction()
	{
		foreach (GameObject person in people)
		{
			person.GetComponent<MoveTowardsTarget> ().enabled = false;
		}
	}
}
