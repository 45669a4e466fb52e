/*
 * Moves the camera between four bus viewpoints along fixed waypoint paths with DOTween, keeping
 * busIndex as the bus on screen. Space calls NextBus and Q calls PreviousBus. Each first steps
 * CarSelectionManager.instance the same way, then picks a one-second linear path from busIndex.
 * Forward paths run bus 1 to 2 to 3 to 4 and back to 1, and the GoBack paths retrace them in
 * reverse.
 */
using UnityEngine;
using DG.Tweening;

public class CameraAnimations : MonoBehaviour {
	/// <summary>
	/// Bus the camera is at, 0 for bus 1 through 3 for bus 4.
	/// </summary>
	public int busIndex = 0;
	/// <summary>
	/// Path from the bus 1 view to the bus 2 view; its last point is where GoBackTo1From2 starts
	/// and where GoBackTo2From3 ends.
	/// </summary>
	Vector3[] waypointsBus2 = new Vector3[]
	{
		new Vector3(590.8711f, 30.59961f, 288.751f),
		new Vector3(588.8047f, 32.70459f, 293.8154f),
		new Vector3(587.7483f, 31.23613f, 300.5437f),
		new Vector3(584.9349f, 27.5625f, 305.799f)
	};

	Vector3[] waypointsBus3 = new Vector3[]
	{
		new Vector3(568.6291f, 38.79576f, 291.4022f),
		new Vector3(558.2112f, 42.82344f, 282.278f),
		new Vector3(543.1307f, 43.22693f, 272.7061f),
		new Vector3(523.5946f, 39.50091f, 261.5905f),
		new Vector3(506.4005f, 37.47722f, 252.8336f),
		new Vector3(491.9956f, 32.91271f, 244.732f),
		new Vector3(478.8172f, 28.48753f, 235.9612f)
	};

	Vector3[] waypointsBus4 = new Vector3[]
	{
		new Vector3(435.3571f, 44.55828f, 222.9136f),
		new Vector3(407.4019f, 47.754f, 214.4752f),
		new Vector3(375.3629f, 44.4909f, 204.2336f),
		new Vector3(347.1679f, 27.97334f, 187.1739f)
	};

	Vector3[] waypointsBackto1 = new Vector3[]
	{
		new Vector3(400.1103f, 46.03847f, 199.2619f),
		new Vector3(493.0395f, 50.3596f, 230.2074f),
		new Vector3(548.257f, 46.30828f, 256.5353f),
		new Vector3(592.7405f, 27.56996f, 284.7844f)
	};
	
	/// <summary>
	/// waypointsBus2 reversed plus one final point at the bus 1 position, which is where
	/// GoBackTo4From1 starts.
	/// </summary>
	Vector3[] GoBackTo1From2 = new Vector3[]
	{
		new Vector3(584.9349f, 27.5625f, 305.799f),
		new Vector3(587.7483f, 31.23613f, 300.5437f),
		new Vector3(588.8047f, 32.70459f, 293.8154f),
		new Vector3(590.8711f, 30.59961f, 288.751f),
		new Vector3(592.749f, 27.57f, 284.793f)
	};
	
	/// <summary>
	/// waypointsBus3 reversed, with the last point of waypointsBus2 appended so the camera lands on
	/// the bus 2 view.
	/// </summary>
	Vector3[] GoBackTo2From3 = new Vector3[]
	{
		new Vector3(478.8172f, 28.48753f, 235.9612f),
		new Vector3(491.9956f, 32.91271f, 244.732f),
		new Vector3(506.4005f, 37.47722f, 252.8336f),
		new Vector3(523.5946f, 39.50091f, 261.5905f),
		new Vector3(543.1307f, 43.22693f, 272.7061f),
		new Vector3(558.2112f, 42.82344f, 282.278f),
		new Vector3(568.6291f, 38.79576f, 291.4022f),
		new Vector3(584.9349f, 27.5625f, 305.799f)
	};

	Vector3[] GoBackTo3From4 = new Vector3[]
	{
		new Vector3(347.1679f, 27.97334f, 187.1739f),
		new Vector3(375.3629f, 44.4909f, 204.2336f),
		new Vector3(407.4019f, 47.754f, 214.4752f),
		new Vector3(435.3571f, 44.55828f, 222.9136f),
		new Vector3(478.8172f, 28.48753f, 235.9612f) 
	};

	/// <summary>
	/// Starts at the bus 1 position, retraces waypointsBackto1 backwards, and ends at the last
	/// point of waypointsBus4.
	/// </summary>
	Vector3[] GoBackTo4From1 = new Vector3[]
	{
		new Vector3(592.749f, 27.57f, 284.793f),
		new Vector3(548.257f, 46.30828f, 256.5353f),
		new Vector3(493.0395f, 50.3596f, 230.2074f),
		new Vector3(400.1103f, 46.03847f, 199.2619f),
		new Vector3(347.1679f, 27.97334f, 187.1739f)
	};

	Vector3[] waypoints = new Vector3[]
	{
		new Vector3(590.8711f, 30.59961f, 288.751f),
		new Vector3(588.8047f, 32.70459f, 293.8154f),
		new Vector3(587.2188f, 31.23613f, 299.0366f),
		new Vector3(585.5459f, 27.5625f, 304.1697f),
		new Vector3(568.6291f, 38.79576f, 291.4022f),
		new Vector3(558.2112f, 42.82344f, 282.278f),
		new Vector3(543.1307f, 43.22693f, 272.7061f),
		new Vector3(523.5946f, 39.50091f, 261.5905f),
		new Vector3(506.4005f, 37.47722f, 252.8336f),
		new Vector3(491.9956f, 32.91271f, 244.732f),
		new Vector3(478.8172f, 28.48753f, 235.9612f),
		new Vector3(435.3571f, 44.55828f, 222.9136f),
		new Vector3(407.4019f, 47.754f, 214.4752f),
		new Vector3(375.3629f, 44.4909f, 204.2336f),
		new Vector3(347.1679f, 27.97334f, 187.1739f),
		new Vector3(400.1103f, 46.03847f, 199.2619f),
		new Vector3(493.0395f, 50.3596f, 230.2074f),
		new Vector3(548.257f, 46.30828f, 256.5353f),
		new Vector3(592.749f, 27.57f, 284.793f)

	};
	void Start () {
	}
	
	/// <summary>
	/// Called by every path tween with the index of the waypoint just reached.
	/// </summary>
	void UpdateTime(int waypointIndex)
	{
		if(waypointIndex == 11)
		{
		}
	}
	void Update()
	{
		// GetKeyUp is true only in the frame the key is released, so holding a key moves just one
		// step.
		if (Input.GetKeyUp(KeyCode.Space))
		{
			NextBus();
		}
		if (Input.GetKeyUp(KeyCode.Q))
		{
			PreviousBus();
		}
	}
	public void Bus2()
	{
		// Tweens the transform through the points in one second with straight segments, reporting
		// each reached index to UpdateTime.
		transform.DOPath(waypointsBus2, 1.0f, PathType.Linear).OnWaypointChange(UpdateTime);
	}
	public void Bus3()
	{
		transform.DOPath(waypointsBus3, 1.0f, PathType.Linear).OnWaypointChange(UpdateTime);
	}
	public void Bus4()
	{
		transform.DOPath(waypointsBus4, 1.0f, PathType.Linear).OnWaypointChange(UpdateTime);
	}
	public void BackToBus1()
	{
		transform.DOPath(waypointsBackto1, 1.0f, PathType.Linear).OnWaypointChange(UpdateTime);
	}

	public void GoBackTo1From2Func()
	{
		transform.DOPath(GoBackTo1From2, 1.0f, PathType.Linear).OnWaypointChange(UpdateTime);
	}
	public void GoBackTo2From3Func()
	{
		transform.DOPath(GoBackTo2From3, 1.0f, PathType.Linear).OnWaypointChange(UpdateTime);
	}
	public void GoBackTo3From4Func()
	{
		transform.DOPath(GoBackTo3From4, 1.0f, PathType.Linear).OnWaypointChange(UpdateTime);
	}
	public void GoBackTo4From1Func()
	{
		transform.DOPath(GoBackTo4From1, 1.0f, PathType.Linear).OnWaypointChange(UpdateTime);
	}

	public void NextBus()
	{
		// The car selection steps before the camera moves, whatever busIndex holds.
		CarSelectionManager.instance.Next();
		busIndex += 1;
		// Incremented before the check, so the new value picks the destination; from 3 it becomes
		// 4, wraps to 0 and plays the return to bus 1.
		if (busIndex == 1)
			Bus2();
		else if (busIndex == 2)
			Bus3();
		else if (busIndex == 3)
			Bus4();
		else if (busIndex == 4)
		{
			busIndex = 0;
			BackToBus1();
		}
	}
	public void PreviousBus()
	{
		CarSelectionManager.instance.Previous();
		// Checked before the decrement, so the path leaves the current bus; at 0 it is set to 4,
		// plays GoBackTo4From1, and the decrement below leaves 3.
		if (busIndex == 1)
			GoBackTo1From2Func();
		else if (busIndex == 2)
			GoBackTo2From3Func();
		else if (busIndex == 3)
			GoBackTo3From4Func();
		else if (busIndex == 0)
		{
			busIndex = 4;
			GoBackTo4From1Func();
		}
		// Shared by every branch; starting from 1, 2 or 3 this yields 0, 1 or 2.
		busIndex -= 1;
	}

}
