/*
 * Drives the car selection screen: the player cycles through the car objects by index, buys locked
 * cars and per-car stat upgrades with the saved "TotalMoney", and earns more cash from rewarded
 * ads. Every frame Update re-reads the money and redraws the lock state and stat bars for
 * activeObjectIdx. Actions therefore only need to write PlayerPrefs, and the screen follows on the
 * next frame. Saved keys are built from "Car" plus the index: on its own for the unlock flag, and
 * with a stat suffix for upgrades. Select stores the index as "SelectedCar", which the car-showing
 * scenes read to pick their car.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;
using UnityEngine.Advertisements;
using admob;
using Heyzap;

public class CarSelectionManager : MonoBehaviour {

	public Camera mainCamera;
	public Vector3 cameraOffset = new Vector3(0, 1, 0);
	public GameObject[] objects;
	private GameObject activeObject;
	/// <summary>
	/// Index into objects of the car on show; Next and Previous keep it within 0 to objects.Length
	/// - 1.
	/// </summary>
	public int activeObjectIdx;

	/// <summary>
	/// Key pieces: "Car" + 2 gives the unlock key "Car2", and "Car" + 2 + "Engine" gives
	/// "Car2Engine" for that car's saved engine value.
	/// </summary>
	private string car = "Car";
	private string engine = "Engine";
	private string speed = "Speed";
	private string steer = "Steer";
	private string brakes = "Brakes";



	public GameObject locked;
	public GameObject nextBtn;
	public GameObject purchaseBtn;
	public GameObject upgradeBtn;


	public Text purchasePrice;

	public Image engineBar;
	public Image speedBar;
	public Image steerBar;
	public Image brakeBar;


	public Image engineBarU;
	public Image speedBarU;
	public Image steerBarU;
	public Image brakeBarU;

	public GameObject carSelectionPanel;
	public GameObject carUpgradePanel;

	public GameObject[] upgradePanel;
	/// <summary>
	/// Open upgrade part, 0 engine, 1 speed, 2 steer, 3 brakes; it indexes both upgradePanel and
	/// camPos and picks the branch in UpgradePartsButton.
	/// </summary>
	public int UPIndex;


	/// <summary>
	/// Overwritten from PlayerPrefs at the start of each Update, so a change made here without
	/// saving is lost on the next frame.
	/// </summary>
	public float totalMoney;
	public Text totalMoneyText;
	public GameObject cashError;

	public GameObject carUnLockedEffect;
	public GameObject congratulationsPanel;


	public GameObject mainCam;
	public GameObject upgradesCam;

	public Transform[] camPos;

	/// <summary>
	/// Set by the first manager to run Start; later ones leave it unchanged.
	/// </summary>
	public static CarSelectionManager instance;

	/// <summary>
	/// Lets the Heyzap listener call Show only once per ViewAd, although the listener hears every
	/// state change.
	/// </summary>
	private bool heyzaponce = false;

	public Animator BlackBG;
	public Animator addCashPrompt;
	public Animator noAdsAvailable;
	public Animator blackBGAddCash;
	/// <summary>
	/// Tracks whether the add-cash prompt is up; ShowGetCash and AddCash flip it.
	/// </summary>
	private bool addCashPromptShown = false;

	void Awake()
	{ 

		mainCamera = Camera.main;
	}

	void Start () 
	{
		
		if (instance == null) {
			instance = this;
		}

		// Car 0 is written as unlocked on every Start, so the first car never needs a purchase.
		PlayerPrefs.SetInt ("Car0", 1);

		Admob.Instance ().removeNativeBanner ("Ad_Loading");
		// Subscribed here and removed in OnDestroy, so AdMob rewards reach only a live manager.
		Admob.Instance ().rewardedVideoEventHandler += AdmobRewarded;

	}

	void OnDestroy()
	{
		Admob.Instance ().rewardedVideoEventHandler -= AdmobRewarded;
	}
	
	void Update(){

		// Holding R clears the unlock flags of cars 1 to 3 and the "First" key; car 0 is unlocked
		// again by Start.
		if (Input.GetKey (KeyCode.R)) {

			PlayerPrefs.SetInt ("Car1", 0);
			PlayerPrefs.SetInt ("Car2", 0);
			PlayerPrefs.SetInt ("Car3", 0);
			PlayerPrefs.SetInt ("First", 0);

		}

		// The saved money is read every frame, which picks up changes from Purchase, the upgrades
		// and AddCash.
		totalMoney = PlayerPrefs.GetFloat ("TotalMoney");

		totalMoneyText.text = ":   " + totalMoney.ToString();

		CarLocks ();
		CarValues ();
	
	}

	public void Next()
	{
		SoundManager.instance.click.Play ();

		activeObjectIdx++;

		// Wraps around: with four cars, Next from index 3 gives 0, and Previous from 0 gives 3.
		if(activeObjectIdx >= objects.Length) {
			activeObjectIdx = 0;
		}
	}

	public void Previous()
	{
		SoundManager.instance.click.Play ();

		activeObjectIdx--;

		if(activeObjectIdx < 0) {
			activeObjectIdx = objects.Length - 1;
		}
	}

	public void Select()
	{
		SoundManager.instance.click.Play ();

		PlayerPrefs.SetInt ("SelectedCar", activeObjectIdx);
		BlackBG.SetTrigger ("Hide Car Selection");
		StartCoroutine (LoadGame ());
	}

	IEnumerator LoadGame()
	{
		// Waits half a second of real time, unaffected by Time.timeScale, while the hide animation
		// plays, then loads the scene.
		yield return new WaitForSecondsRealtime (0.5f);
		Application.LoadLevel ("modeSelection");

	}

	public void BackToMain()
	{
		SoundManager.instance.click.Play ();
		BlackBG.SetTrigger ("Hide Car Selection");
		StartCoroutine (LoadMenu ());

	}
	IEnumerator LoadMenu()
	{
		yield return new WaitForSecondsRealtime (0.5f);
		// Loads the scene one build index before the current one.
		Application.LoadLevel (Application.loadedLevel - 1);

	}

	public void Upgrade()
	{
		carSelectionPanel.SetActive (false);
		carUpgradePanel.SetActive (true);

		// Only the Camera component is disabled, so mainCam stays active while upgradesCam
		// renders; BacktoUpgrade turns it back on.
		mainCam.GetComponent<Camera> ().enabled = false;
		upgradesCam.SetActive (true);
		this.upgradesCam.transform.position = camPos [UPIndex].transform.position;
		this.upgradesCam.transform.rotation = camPos [UPIndex].transform.rotation;


		// Stops the spin and resets the car to identity rotation, so the fixed camPos views see it
		// in the same pose each time.
		objects [activeObjectIdx].GetComponent<CarRotation> ().isRotation = false;
		objects [activeObjectIdx].transform.rotation = Quaternion.Euler (0, 0, 0);
	}

	public void BacktoUpgrade()
	{
		objects [activeObjectIdx].GetComponent<CarRotation> ().isRotation = true;

		carSelectionPanel.SetActive (true);
		carUpgradePanel.SetActive (false);

		mainCam.GetComponent<Camera> ().enabled = true;
		upgradesCam.SetActive (false);

	}

	public void EngineBtn()
	{
		UPIndex = 0;
		// All four part panels are hidden first, so only the chosen one is left on.
		UpgradePanelsOptions();
		upgradePanel [UPIndex].SetActive (true);
		this.upgradesCam.transform.position = camPos [UPIndex].transform.position;
		this.upgradesCam.transform.rotation = camPos [UPIndex].transform.rotation;
	

	}

	public void SpeedBtn()
	{
		UPIndex = 1;
		UpgradePanelsOptions();
		upgradePanel [UPIndex].SetActive (true);
		this.upgradesCam.transform.position = camPos [UPIndex].transform.position;
		this.upgradesCam.transform.rotation = camPos [UPIndex].transform.rotation;
	}

	public void SteeringBtn()
	{
		UPIndex = 2;
		UpgradePanelsOptions();
		upgradePanel [UPIndex].SetActive (true);
		this.upgradesCam.transform.position = camPos [UPIndex].transform.position;
		this.upgradesCam.transform.rotation = camPos [UPIndex].transform.rotation;
	}

	public void BrakesBtn()
	{
		UPIndex = 3;
		UpgradePanelsOptions();
		upgradePanel [UPIndex].SetActive (true);
		this.upgradesCam.transform.position = camPos [UPIndex].transform.position;
		this.upgradesCam.transform.rotation = camPos [UPIndex].transform.rotation;
	}


	void CarLocks()
	{
		// A missing key reads as 0, so every car other than car 0 shows as locked until Purchase
		// saves 1.
		if (PlayerPrefs.GetInt (car + activeObjectIdx) == 0) {

			nextBtn.SetActive (false);
			this.purchasePrice.text = "Price : $ " + objects [activeObjectIdx].GetComponent<CarRotation> ().carPrice.ToString ();
			purchaseBtn.SetActive (true);
			locked.SetActive (true);
		} 

		else {
			nextBtn.SetActive (true);
			this.purchasePrice.text = string.Empty;
			purchaseBtn.SetActive (false);
			locked.SetActive (false);
		}
	}



	void CarValues()
	{
		GameObject obj = objects [activeObjectIdx];



		float e = PlayerPrefs.GetFloat (car + activeObjectIdx + engine);
		float s = PlayerPrefs.GetFloat (car + activeObjectIdx + speed);
		float st = PlayerPrefs.GetFloat (car + activeObjectIdx + steer);
		float b = PlayerPrefs.GetFloat (car + activeObjectIdx + brakes);



		// Each bar shows the stat as a share of a fixed maximum: engine 2500 gives 2500 / 5000 =
		// 0.5; fillAmount keeps the result within 0 to 1.
		engineBar.fillAmount = e / 5000;
		speedBar.fillAmount = s / 200;
		steerBar.fillAmount = st / 50;
		brakeBar.fillAmount = b / 8000;
		engineBarU.fillAmount = e / 5000;
		speedBarU.fillAmount = s / 200;
		steerBarU.fillAmount = st / 50;
		brakeBarU.fillAmount = b / 8000;

	}


	void UpgradePanelsOptions()
	{
		this.upgradePanel [0].SetActive(false);
		this.upgradePanel [1].SetActive(false);
		this.upgradePanel [2].SetActive(false);
		this.upgradePanel [3].SetActive(false);

	}

	public void Purchase()
	{
		// The price comes from the car's CarRotation: with 1000 money and a price of 800, money
		// drops to 200 and the flag is saved as 1, which CarLocks shows as unlocked on the next
		// frame.
		if (totalMoney >= objects [activeObjectIdx].GetComponent<CarRotation> ().carPrice) {
			totalMoney = totalMoney - objects [activeObjectIdx].GetComponent<CarRotation> ().carPrice;
			PlayerPrefs.SetInt (car + activeObjectIdx, 1);
			carUnLockedEffect.SetActive (true);
			congratulationsPanel.SetActive (true);
			PlayerPrefs.SetFloat("TotalMoney", totalMoney);
			StartCoroutine (CongratulationsEffect ());
			SoundManager.instance.cheers.Play ();

		} 
		else {
			cashError.SetActive (true);
			SoundManager.instance.error.Play ();
			StartCoroutine (CashErrorDisabler ());
		}
	}
	IEnumerator CashErrorDisabler()
	{
		// Scaled-time wait, so the error hides after two seconds of game time.
		yield return new WaitForSeconds (2.0f);
		cashError.SetActive (false);
	}
	IEnumerator CongratulationsEffect()
	{
		yield return new WaitForSeconds(5.0f);
		carUnLockedEffect.SetActive (false);
		congratulationsPanel.SetActive (false);

	}

	public void UpgradePartsButton()
	{
		float curEngine = PlayerPrefs.GetFloat (car + activeObjectIdx + engine);
		float curSpeed = PlayerPrefs.GetFloat (car + activeObjectIdx + speed);
		float curSteer = PlayerPrefs.GetFloat (car + activeObjectIdx + steer);
		float curBrakes = PlayerPrefs.GetFloat (car + activeObjectIdx + brakes);

		// Each step costs 60, and only the branch matching UPIndex runs; with enough money but the
		// stat already at its cap, nothing changes and no error shows.
		if (totalMoney >= 60) {
			// The cap is checked before the add, so the last step may pass it: 4500 with maxEngVal
			// 4800 becomes 5000.
			if (UPIndex == 0 && curEngine < objects [activeObjectIdx].GetComponent<CarRotation> ().maxEngVal) {
				
				curEngine += 500f;

				PlayerPrefs.SetFloat (car + activeObjectIdx + engine, curEngine);
				totalMoney = totalMoney - 60;
				PlayerPrefs.SetFloat ("TotalMoney", totalMoney);

			}


			if (UPIndex == 1 && curSpeed < objects [activeObjectIdx].GetComponent<CarRotation> ().maxsSeedVal) {

				// Speed rises 5 per purchase while below the car's maxsSeedVal.
				curSpeed += 5;

				PlayerPrefs.SetFloat (car + activeObjectIdx + speed, curSpeed);
				totalMoney = totalMoney - 60;
				PlayerPrefs.SetFloat ("TotalMoney", totalMoney);
			}

			if (UPIndex == 2 && curSteer < objects [activeObjectIdx].GetComponent<CarRotation> ().maxSteerVal) {

				curSteer += 5;

				PlayerPrefs.SetFloat (car + activeObjectIdx + steer, curSteer);
				totalMoney = totalMoney - 60;
				PlayerPrefs.SetFloat ("TotalMoney", totalMoney);
			}
			if (UPIndex == 3 && curBrakes < objects [activeObjectIdx].GetComponent<CarRotation> ().maxBrakeVal) {
				
				curBrakes += 500f;

				PlayerPrefs.SetFloat (car + activeObjectIdx + brakes, curBrakes);
				totalMoney = totalMoney - 60;
				PlayerPrefs.SetFloat ("TotalMoney", totalMoney);
			}
		} 
		else {
			cashError.SetActive (true);
			StartCoroutine (CashErrorDisabler ());
		}
	}

	// add cash with ads
	public void ShowGetCash()
	{
		SoundManager.instance.click.Play ();
			
		// Each call flips the prompt: one press shows it and makes it interactable, and the next
		// hides it.
		if (!addCashPromptShown) {
			addCashPrompt.SetTrigger ("Show Ads Remove");
			blackBGAddCash.SetTrigger ("Show Add cash bg");
			addCashPrompt.GetComponent <CanvasGroup> ().interactable = true;
			addCashPromptShown = !addCashPromptShown;
		} else if (addCashPromptShown) {
			addCashPrompt.SetTrigger ("Hide Ads Remove");
			blackBGAddCash.SetTrigger ("Hide Add cash bg");
			addCashPrompt.GetComponent <CanvasGroup> ().interactable = false;
			addCashPromptShown = !addCashPromptShown;
		}
	}
		
	/// <summary>
	/// Tries the ad networks in a fixed order, Unity Ads, then Heyzap, then AdMob. When none is
	/// ready it plays the not-enough-cash animation. Each network grants cash through its own
	/// callback.
	/// </summary>
	public void ViewAd(string zone = "rewardedVideo") {
		
		// initial ad: unity ads
		ShowOptions opt = new ShowOptions ();
		// Unity Ads reports the outcome to AdCallbackHandler, which adds cash only on Finished.
		opt.resultCallback = AdCallbackHandler;

		if (Advertisement.IsReady (zone)) {

			Advertisement.Show (zone, opt);

		} else if (HZIncentivizedAd.IsAvailable ()) { // if unity ad not available, show heyzap
			
			// Heyzap reports state through this listener, which shows the ad on the first
			// "available" after each request.
			heyzaponce = false;
			HZIncentivizedAd.AdDisplayListener listener = delegate(string state, string tag) {
				
				if( state.Equals("available") && heyzaponce == false)
				{
				HZIncentivizedAd.Show();
					heyzaponce = true;
				}
				if(state.Equals("fetch_failed"))
				{
					noAdsAvailable.SetTrigger ("Show not enough cash");
					SoundManager.instance.error.Play();


				}
				if(state.Equals("incentivized_result_complete"))
				{
					AddCash();
					SoundManager.instance.cheers.Play();

				}
			};
			HZIncentivizedAd.SetDisplayListener(listener);	
			

		} else if (Admob.Instance ().isRewardedVideoReady ()) { // if heyzap ad not available, show admob
			
			// Cash follows in AdmobRewarded, once AdMob reports the reward.
			Admob.Instance ().showRewardedVideo ();
		
		} else {

			noAdsAvailable.SetTrigger ("Show not enough cash");
			SoundManager.instance.error.Play();

		}

		// Runs on every call, whichever branch was taken, to request the next Heyzap ad.
		HZIncentivizedAd.Fetch ();
	}

	private void AdmobRewarded(string eventName, string msg) {
		// Only the "onRewarded" event pays out; other AdMob events are ignored.
		if (eventName == "onRewarded") {
			AddCash ();
			SoundManager.instance.cheers.Play();
		}
	}

	private void AdCallbackHandler(ShowResult result) {
		switch (result) {
			case ShowResult.Finished:
				AddCash ();
				SoundManager.instance.cheers.Play();

				break;
			// A skipped ad gives nothing and shows nothing.
			case ShowResult.Skipped:

				break;
			case ShowResult.Failed:
				
				noAdsAvailable.SetTrigger ("Show not enough cash");
				SoundManager.instance.error.Play();

				break;
		}
	}
		
	private void AddCash () {

		// Reads the saved money rather than the field, adds 500 and saves it; the field catches up
		// on the next Update.
		float totalMoney = PlayerPrefs.GetFloat ("TotalMoney");
		totalMoney += 500;
		PlayerPrefs.SetFloat ("TotalMoney", totalMoney);


		totalMoneyText.text = ":   " + totalMoney.ToString();

		// Closes the prompt and flips addCashPromptShown, as ShowGetCash does when it hides the
		// prompt.
		addCashPrompt.SetTrigger ("Hide Ads Remove");
		blackBGAddCash.SetTrigger ("Hide Add cash bg");
		addCashPrompt.GetComponent <CanvasGroup> ().interactable = false;
		addCashPromptShown = !addCashPromptShown;
	}


		
}
