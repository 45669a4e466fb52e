/*
 * Shows a loading screen while the car prefab for the saved "SelectedCar" is spawned at this
 * object's position. After timer seconds of scaled time, the loading screen is swapped for the
 * main menu. Play and SelectCar load their scenes by name.
 */
using UnityEngine;
using DG.Tweening;

public class MainMenuManager : MonoBehaviour {

	public int CarID;

	public GameObject car01;
	public GameObject car02;
	public GameObject car03;
	public GameObject car04;

	public GameObject LoadingScreen; 
	public GameObject MainMenu;

	public float timer = 8.0f;
	public bool adBool = true;

	// Use this for initialization
	void Start () {

		this.MainMenu.SetActive (false);

		CarID = PlayerPrefs.GetInt("SelectedCar");
		if(CarID==0){
			Instantiate(car01, this.transform.position,this.transform.rotation);
		}
		if(CarID==1){
			Instantiate(car02, this.transform.position,this.transform.rotation);
		}
		if(CarID==2){
			Instantiate(car03, this.transform.position,this.transform.rotation);
		}
		
		if(CarID==3){
			Instantiate(car04, this.transform.position,this.transform.rotation);
		}

	}
	
	// Update is called once per frame
	void Update () {

		this.timer -= Time.deltaTime;
		// Once the timer reaches zero, this runs every frame, setting the same states again.
		if (this.timer <= 0) {
			LoadingScreen.SetActive (false);
			this.MainMenu.SetActive (true);
		}

	}
	
	public void Play () {
		Application.LoadLevel ("ModeSelection");
	}
	public void SelectCar () {
		Application.LoadLevel ("CarSelection");
	}
	public void RateUs () {
		
		
	}
	public void MoreGames () {
		
	}
	public void Sound () {

	}

	public void AdsRemove(){		
	}

	public void CoinPurchase(){

	}
}
