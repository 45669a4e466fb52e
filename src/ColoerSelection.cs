/*
 * Runs the car customisation scene: Start spawns the prefab for the saved "SelectedCar" at
 * carPoint. Its buttons pick a paint texture or buy suspension and engine upgrades. Coins are an
 * int copy of "TotalMoney", taken once in Start and written back every Update, so spending only
 * needs to change totalCoins. Update also re-reads the per-car "COM" and "eng" values and applies
 * the current texture to the object tagged "PlayerCar" each frame.
 */
using UnityEngine;
using UnityEngine.UI;


public class ColoerSelection : MonoBehaviour {

	public int CarID;

	public Transform carPoint;
	
	public GameObject car01;
	public GameObject car02;
	public GameObject car03;
	public GameObject car04;
	public GameObject playerCar;

	public Texture[] textures;
	/// <summary>
	/// Index into textures, three per car: car 0 uses 0 to 2, car 2 uses 3 to 5 and car 3 uses 6 to
	/// 8. Start and the Tex buttons keep it within the current car's block.
	/// </summary>
	public int texIndex;


	public GameObject suspension;
	public GameObject engine;
	public GameObject vinayals;

	public GameObject suspensionUpgrade;
	public GameObject engineUpgrade;

	public float COM01;
	public float COM02;
	public float COM03;
	public float COM04;

	public float eng01;
	public float eng02;
	public float eng03;
	public float eng04;

	public Image COMupgrade;
	public Image engUp;

	public int totalCoins;
	public Text totalCoinsText;

	



	// Use this for initialization
	void  Start () {

		// Coins are the cash the player earns and spends everywhere, the float "TotalMoney", held here
		// as an int.
		totalCoins = (int)PlayerPrefs.GetFloat ("TotalMoney");

		CarID = PlayerPrefs.GetInt ("SelectedCar");
		if(CarID==0){
			Instantiate(car01, carPoint.transform.position,carPoint.transform.rotation);
		}
		if(CarID==1){
			Instantiate(car02, carPoint.transform.position,carPoint.transform.rotation);
		}
		if(CarID==2){
			Instantiate(car03, carPoint.transform.position,carPoint.transform.rotation);
			texIndex = 3;
		}

		if(CarID==3){
			Instantiate(car04, carPoint.transform.position,carPoint.transform.rotation);
			texIndex = 6;

		}

	
	}
	
	// Update is called once per frame
	void Update () {
		
		totalCoinsText.text = totalCoins.ToString ();
		// Holding R zeroes every car's suspension and engine upgrade keys.
		if(Input.GetKey (KeyCode.R)){
			PlayerPrefs.SetFloat("COM01",0f);
			PlayerPrefs.SetFloat("COM02",0f);
			PlayerPrefs.SetFloat("COM03",0f);
			PlayerPrefs.SetFloat("COM04",0f);

			PlayerPrefs.SetFloat("eng01",0f);
			PlayerPrefs.SetFloat("eng02",0f);
			PlayerPrefs.SetFloat("eng03",0f);
			PlayerPrefs.SetFloat("eng04",0f);

		}

		// Written back from the int every frame, so a saved 750.5 becomes 750 after the first
		// Update.
		PlayerPrefs.SetFloat("TotalMoney", totalCoins);



		if(CarID==0){
			// The bar is the value as a share of the 0.5 cap: 0.2 gives 0.4.
			COMupgrade.fillAmount = COM01 / 0.5f;

		}
		if(CarID==1){
			COMupgrade.fillAmount = COM02 / 0.5f;
			// Car 1 has no texture choices in the Tex buttons, and its vinayals panel is hidden
			// every frame.
			vinayals.SetActive(false);

		}
		if(CarID==2){
			COMupgrade.fillAmount = COM03 / 0.5f;

		}
		if(CarID==3){
			COMupgrade.fillAmount = COM04 / 0.5f;

		}

		playerCar = GameObject.FindGameObjectWithTag ("PlayerCar");

		// The chosen texture is applied and saved as "CarColor" every frame, so the last pick is
		// what later scenes read. Car 1 owns no texture block and keeps its own paint.
		if(CarID != 1){
			playerCar.GetComponentInChildren<Renderer> ().material.mainTexture = textures [texIndex];
			PlayerPrefs.SetInt ("CarColor", texIndex);
		}

		COM01 = PlayerPrefs.GetFloat ("COM01");
		COM02 = PlayerPrefs.GetFloat ("COM02");
		COM03 = PlayerPrefs.GetFloat ("COM03");
		COM04 = PlayerPrefs.GetFloat ("COM04");

		eng01 = PlayerPrefs.GetFloat ("eng01");
		eng02 = PlayerPrefs.GetFloat ("eng02");
		eng03 = PlayerPrefs.GetFloat ("eng03");
		eng04 = PlayerPrefs.GetFloat ("eng04");



	}

	public void TexOne(){ 

		if(CarID == 0) {
			texIndex = 0;
		}


		if(CarID == 2) {
			texIndex = 3;
		}

		if(CarID == 3) {
			texIndex = 6;
		}
	}

	public void TexTwo(){ 
		if(CarID == 0) {
			texIndex = 1;
		}
		
		
		if(CarID == 2) {
			texIndex = 4;
		}

		if(CarID == 3) {
			texIndex = 7;
		}


	}
	public void TexThree(){
		if(CarID == 0) {
			texIndex = 2;
		}
		
		
		if(CarID == 2) {
			texIndex = 5;
		}
		
		if(CarID == 3) {
			texIndex = 8;
		}

	}
	public void Back(){

		Application.LoadLevel(Application.loadedLevel-1);
	}

	public void Suspension(){
		suspension.SetActive(true);
		engine.SetActive(false);
		vinayals.SetActive(false);
	}
	public void Engine(){
		suspension.SetActive(false);
		engine.SetActive(true);
		vinayals.SetActive(false);
	}
	public void Vinayals(){
		suspension.SetActive(false);
		engine.SetActive(false);
		vinayals.SetActive(true);
		if(CarID == 1){
			vinayals.SetActive(false);
		}

	}
	public void SuspensionUpgrade(){
		// Each step adds 0.1 for 300 coins while the value is below 0.5. Coins must exceed 300, so
		// exactly 300 is not enough. When no branch applies, suspensionUpgrade is hidden.
		if(CarID == 0 && COM01 < 0.5f && totalCoins > 300){
			COM01 = COM01 + 0.1f;
			PlayerPrefs.SetFloat("COM01",COM01);
			totalCoins = totalCoins - 300;
		}
		else if(CarID == 1 && COM02 < 0.5f && totalCoins > 300){
			COM02 = COM02 + 0.1f;
			PlayerPrefs.SetFloat("COM02",COM02);
			totalCoins = totalCoins - 300;

		}
		else if(CarID == 2 && COM03 < 0.5f && totalCoins > 300){
			COM03 = COM03 + 0.1f;
			PlayerPrefs.SetFloat("COM03",COM03);
			totalCoins = totalCoins - 300;

		}
		
		
		else if(CarID == 3 && COM04 < 0.5f && totalCoins > 300){
			COM04 = COM04 + 0.1f;
			PlayerPrefs.SetFloat("COM04",COM04);
			totalCoins = totalCoins - 300;

		}
		
		else{
		
			suspensionUpgrade.SetActive(false);
		}
	}

	public void EngineUpgrade(){
		// Cars 0 and 1 gain 500 per step up to 1500, and cars 2 and 3 gain 1000 up to 3000, each
		// for 300 coins. The bar shows the share, e.g. 1000 / 1500 = 0.67.
		if(CarID == 0 && eng01 < 1500f && totalCoins > 300){
			eng01 = eng01 + 500f;
			PlayerPrefs.SetFloat("eng01",eng01);
			engUp.fillAmount = eng01 / 1500f;
			totalCoins = totalCoins - 300;

		}
		else if(CarID == 1 && eng02 < 1500f && totalCoins > 300){
			eng02 = eng02 + 500f;
			PlayerPrefs.SetFloat("eng02",eng02);
			engUp.fillAmount = eng02 / 1500f;
			totalCoins = totalCoins - 300;

		}
		else if(CarID == 2 && eng03 < 3000f && totalCoins > 300){
			eng03 = eng03 + 1000f;
			PlayerPrefs.SetFloat("eng03",eng03);
			engUp.fillAmount = eng03 / 3000f;
			totalCoins = totalCoins - 300;

		}
		
		
		else if(CarID == 3 && eng04 < 3000f && totalCoins > 300){
			eng04 = eng04 + 1000f;
			PlayerPrefs.SetFloat("eng04",eng04);
			engUp.fillAmount = eng04 / 3000f;
			totalCoins = totalCoins - 300;

		}
		
		else{
			engineUpgrade.SetActive(false);
		}
	}

	public void Ready(){
		Application.LoadLevel ("ModeSelection");
	}
}
