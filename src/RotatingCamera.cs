using UnityEngine;

/// <summary>
/// Orbits this transform around the cube at 20 degrees per second about world up.
/// </summary>
public class RotatingCamera : MonoBehaviour {
    public Transform cube;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        transform.RotateAround(cube.transform.position, Vector3.up, 20f * Time.deltaTime);
    }
}
