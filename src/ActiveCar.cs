using UnityEngine;

/// <summary>
/// Turns on the car object and camera for the saved "Car" index; only indices 0 to 2 are handled,
/// and any other value turns on nothing.
/// </summary>
public class ActiveCar : MonoBehaviour {

	public GameObject[] objects;
	public GameObject[] Cameras;



	void Awake(){

	
	}
	// Use this for initialization
	void Start () {

		if (PlayerPrefs.GetInt ("Car") == 0) {
			this.objects [0].SetActive (true);
			this.Cameras [0].SetActive (true);
		} 

		else if (PlayerPrefs.GetInt ("Car") == 1) {
			this.objects [1].SetActive (true);
			this.Cameras [1].SetActive (true);
		} 

		else if (PlayerPrefs.GetInt ("Car") == 2) {
			this.objects [2].SetActive (true);
			this.Cameras [2].SetActive (true);
		} 
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
