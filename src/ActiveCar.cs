using UnityEngine;

/// <summary>
/// Turns on the car object and camera for the saved "SelectedCar" index, 0 to 3; any other value
/// turns on nothing.
/// </summary>
public class ActiveCar : MonoBehaviour {

	public GameObject[] objects;
	public GameObject[] Cameras;



	void Awake(){

	
	}
	// Use this for initialization
	void Start () {

		if (PlayerPrefs.GetInt ("SelectedCar") == 0) {
			this.objects [0].SetActive (true);
			this.Cameras [0].SetActive (true);
		} 

		else if (PlayerPrefs.GetInt ("SelectedCar") == 1) {
			this.objects [1].SetActive (true);
			this.Cameras [1].SetActive (true);
		} 

		else if (PlayerPrefs.GetInt ("SelectedCar") == 2) {
			this.objects [2].SetActive (true);
			this.Cameras [2].SetActive (true);
		} 

		else if (PlayerPrefs.GetInt ("SelectedCar") == 3) {
			this.objects [3].SetActive (true);
			this.Cameras [3].SetActive (true);
		} 
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
