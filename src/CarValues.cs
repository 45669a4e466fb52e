using UnityEngine;


/// <summary>
/// Places the "COM" tagged object at a per-car saved height, picked by the saved "SelectedCar" index 0
/// to 3.
/// </summary>
public class CarValues : MonoBehaviour {
	public GameObject COM;
	public float COM01;
	public float COM02;
	public float COM03;
	public float COM04;


	void Awake(){
		COM01 = PlayerPrefs.GetFloat ("COM01");
		COM02 = PlayerPrefs.GetFloat ("COM02");
		COM03 = PlayerPrefs.GetFloat ("COM03");
		COM04 = PlayerPrefs.GetFloat ("COM04");
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Looked up every frame; an object tagged "COM" has to exist or the position writes fail.
		COM = GameObject.FindGameObjectWithTag ("COM");

		if(PlayerPrefs.GetInt("SelectedCar")==0){
			COM.transform.localPosition = new Vector3(0,COM01,0);
		}
		if(PlayerPrefs.GetInt("SelectedCar")==1){
			COM.transform.localPosition = new Vector3(0,COM02,0);
		}
		if(PlayerPrefs.GetInt("SelectedCar")==2){
			COM.transform.localPosition = new Vector3(0,COM03,0);
		}
		if(PlayerPrefs.GetInt("SelectedCar")==3){
			COM.transform.localPosition = new Vector3(0,COM04,0);
		}
	}
}
