// Stand-ins for the path-follow plug-in (SWS), the touch plug-in (TouchScript) and the bus and camera
// controllers that the stages message by name ("CarMain", "Main Camera"). The controllers keep and
// print the state they are sent.
using UnityEngine;

namespace SWS
{
	public class splineMove : MonoBehaviour
	{
	}
}

namespace TouchScript.Gestures
{
	public class Gesture : MonoBehaviour
	{
	}
}

public class CarController : MonoBehaviour
{
	public bool handBrake;

	void HandBrakeDown ()
	{
		handBrake = true;
		print ("CarMain: handbrake down");
	}

	void HandBrakeUp ()
	{
		handBrake = false;
		print ("CarMain: handbrake up");
	}

	public override string ToString () => "CarController handbrake " + (handBrake ? "on" : "off");
}

public class CameraController : MonoBehaviour
{
	public bool followsBus;

	void cameraForBus ()
	{
		followsBus = true;
		print ("Main Camera: follows the bus");
	}

	public override string ToString () => "CameraController" + (followsBus ? " follows the bus" : "");
}
