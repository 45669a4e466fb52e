/*
 * Runs the main menu. On load it restores the sound setting, shows saved cash, spawns the first
 * car model and saves default car stats on first launch. A loading countdown shows ads once at its
 * start and once at its end. Buttons open the next scene, toggle sound, pick one of three
 * controller types and let the player spend 1000 cash to switch ads off. Persistent state lives in
 * PlayerPrefs keys such as Sound, Ads Off, ControllerType, SelectedCar and TotalMoney; SelectedCar
 * is also read by the gameplay scripts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using admob;

public class mainMenu : MonoBehaviour {



    /// <summary>
    /// Counts down in Update while isLoading is true; its starting value from the inspector is how
    /// many seconds loading lasts.
    /// </summary>
    public float loadingTimer;
    public GameObject loadingPanel;
    public bool isPressed;
    public GameObject ArrowBtn;
    public GameObject TiltBtn;
    public GameObject SteeringBtn;
    public bool isShown;
    public GameObject soundOn;
    public GameObject soundOff;
    public GameObject Soundobject;
    public Transform instantiationPoint;
    public bool adBool = true;
    public bool isLoading = true;
    public GameObject[] selectedCars;
    public int currentIndex;

    public bool workOnAd;

    /// <summary>
    /// True means sound is on. Start aligns it with the saved Sound key, and Sound flips it.
    /// </summary>
    public bool soundToggle = true;
    public GameObject removeAdsBox; //box to remove ad
    public Animator removeAdsPrompt; //prompt show remove ad or not
    public Animator notEnoughCash;
    public Animator fadeBG; //background to focus on removing ads
    /// <summary>
    /// Tells ShowRemoveAds whether the prompt is open. The close paths either flip it or clear it.
    /// </summary>
    private bool adsPromptShown = false;

    /// <summary>
    /// Key fragments for per-car stats: car + index + stat builds keys such as Car0Engine.
    /// </summary>
    private string car = "Car";
    private string engine = "Engine";
    private string speed = "Speed";
    private string steer = "Steer";
    private string brakes = "Brakes";

    private bool heyzaponce = false;

    private float currentCash;
    public Text totalMoneyText;
    public Animator BlackBGMenu;

    /// <summary>
    /// Latches that make OnLoadingFalse and OnLoadingAd run at most once per menu load, although
    /// Update keeps checking them.
    /// </summary>
    private bool once = false;
    private bool onceOnLoading = false;
    private void Awake()
    {
        // soundOn is shown while audio is paused and soundOff while it plays. A saved Sound value
        // other than On or Off changes nothing here.
        if (PlayerPrefs.GetString("Sound") == "Off")
        {
            AudioListener.pause = true;
            soundOn.SetActive(true);
            soundOff.SetActive(false);
        }
        else if (PlayerPrefs.GetString("Sound") == "On")
        {
            AudioListener.pause = false;
            soundOn.SetActive(false);
            soundOff.SetActive(true);
        }

    }
    // Use this for initialization
    void Start() {
        SoundManager.instance.menuBG.Play();

        //code for total showing cash
        currentCash = PlayerPrefs.GetFloat("TotalMoney");
        totalMoneyText.text = ":   " + currentCash.ToString();

        if (PlayerPrefs.GetInt("Ads Off") == 1)
        {
            removeAdsBox.SetActive(false);
            removeAdsPrompt.gameObject.SetActive(false);
        }

        // Resets the selection to car 0 on each menu load before reading it back, so the first
        // prefab in selectedCars is spawned.
        PlayerPrefs.SetInt("SelectedCar", 0);
        currentIndex = PlayerPrefs.GetInt("SelectedCar");
        Instantiate(selectedCars[currentIndex], instantiationPoint.position, instantiationPoint.rotation);

        Time.timeScale = 1f;

        // GetInt returns 0 for a key that was never written, so the defaults are saved once and
        // First is then set to 1. Example: car 2 starts with Car2Engine 4500, Car2Speed 140,
        // Car2Steer 40 and Car2Brakes 4000.
        if (PlayerPrefs.GetInt("First") == 0)
        {
            PlayerPrefs.SetFloat(car + 0 + engine, 2500f);
            PlayerPrefs.SetFloat(car + 1 + engine, 3000f);
            PlayerPrefs.SetFloat(car + 2 + engine, 4500f);
            PlayerPrefs.SetFloat(car + 3 + engine, 3500f);
            PlayerPrefs.SetFloat(car + 0 + speed, 110f);
            PlayerPrefs.SetFloat(car + 1 + speed, 160f);
            PlayerPrefs.SetFloat(car + 2 + speed, 140f);
            PlayerPrefs.SetFloat(car + 3 + speed, 180f);
            PlayerPrefs.SetFloat(car + 0 + steer, 30f);
            PlayerPrefs.SetFloat(car + 1 + steer, 30f);
            PlayerPrefs.SetFloat(car + 2 + steer, 40f);
            PlayerPrefs.SetFloat(car + 3 + steer, 45f);
            PlayerPrefs.SetFloat(car + 0 + brakes, 3000f);
            PlayerPrefs.SetFloat(car + 1 + brakes, 5000f);
            PlayerPrefs.SetFloat(car + 2 + brakes, 4000f);
            PlayerPrefs.SetFloat(car + 3 + brakes, 7000f);

            PlayerPrefs.SetInt("First", 1);

        }

        // Repeats the Awake check and also syncs soundToggle, which Awake leaves alone. Without
        // this, the first Sound press would flip the initializer's true rather than the saved
        // state.
        if (PlayerPrefs.GetString("Sound") == "Off")
        {
            AudioListener.pause = true;
            soundOn.SetActive(true);
            soundOff.SetActive(false);
            soundToggle = false;
        }
        else if (PlayerPrefs.GetString("Sound") == "On")
        {
            AudioListener.pause = false;
            soundOn.SetActive(false);
            soundOff.SetActive(true);
            soundToggle = true;
        }

        // Removes defaultBanner before the loading sequence in Update shows a fresh one.
        if (PlayerPrefs.GetInt("Ads Off") == 0)
        {
            Admob.Instance().removeBanner("defaultBanner");
        }

    }


    // Update is called once per frame
    void Update() {
        // A one-shot loading sequence. The first frame with isLoading true shows the panel and
        // calls OnLoadingAd. Once loadingTimer reaches zero, isLoading goes false and
        // OnLoadingFalse runs once. Example: a timer of 3 at 60 fps ends after about 180 frames.
        if (isLoading)
        {
            loadingPanel.SetActive(true);
            loadingTimer -= Time.deltaTime;
            if (!onceOnLoading)
            {
                onceOnLoading = true;
                OnLoadingAd();
            }
        }
        // This check sits outside the isLoading block, so a starting timer of zero or less ends
        // loading on the first frame, right after OnLoadingAd.
        if (loadingTimer <= 0f)
        {
            isLoading = false;
        }
        if (!isLoading && !once)
        {
            once = true;
            OnLoadingFalse();
        }

    }
    /// <summary>
    /// Hides the loading panel through its animator. With ads on, it replaces the top banner with a
    /// medium rectangle in the top-left corner.
    /// </summary>
    private void OnLoadingFalse()
    {
        loadingPanel.GetComponent<Animator>().SetTrigger("Hide Loading");
        if (PlayerPrefs.GetInt("Ads Off") == 0)
        {
            Admob.Instance().removeBanner("defaultBanner");
            Admob.Instance().showBannerRelative(AdSize.MediumRectangle, AdPosition.TOP_LEFT, 0, "defaultBanner");
        }
    }
    /// <summary>
    /// Requests an interstitial and shows it only if isInterstitialReady reports one ready right
    /// after the request. It then replaces the banner with a standard banner at top centre.
    /// </summary>
    private void OnLoadingAd()
    {
        if (PlayerPrefs.GetInt("Ads Off") == 0)
        {
            Admob.Instance().loadInterstitial();
            if (Admob.Instance().isInterstitialReady())
            {
                Admob.Instance().showInterstitial();
            }
            Admob.Instance().removeBanner("defaultBanner");
            Admob.Instance().showBannerRelative(AdSize.IABBanner, AdPosition.TOP_CENTER, 0, "defaultBanner");
        }
    }

    //play
    public void PlayButton()
    {
        SoundManager.instance.click.Play();
        if (PlayerPrefs.GetInt("Ads Off") == 0)
        {
            Admob.Instance().removeBanner("defaultBanner");
            Admob.Instance().removeNativeBanner("Ad_Loading");
        }
        BlackBGMenu.SetTrigger("Hide Menu");
        StartCoroutine(LoadLevelCarSelect());
    }

    IEnumerator LoadLevelCarSelect()
    {
        yield return new WaitForSecondsRealtime(0.5f);
        // Loads the next scene in build order after the menu, so the scene order matters.
        Application.LoadLevel(Application.loadedLevel + 1);
    }

    //rateus

    public void rateUs()
    {
        SoundManager.instance.click.Play();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.busgame");

    }

    //more games
    public void MoreGames()
    {
        SoundManager.instance.click.Play();
        Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
    }


    //sound
    public void Sound()
    {
        // Flips soundToggle first; the two checks below then read the new value, so exactly one
        // branch applies and saves it.
        SoundManager.instance.click.Play();
        {
            soundToggle = !soundToggle;
        }

        if (soundToggle)
        {
            AudioListener.pause = false;
            soundOn.SetActive(false);
            soundOff.SetActive(true);
            PlayerPrefs.SetString("Sound", "On");
        }
        if (!soundToggle)
        {
            AudioListener.pause = true;
            soundOn.SetActive(true);
            soundOff.SetActive(false);
            PlayerPrefs.SetString("Sound", "Off");
        }
    }

    /// <summary>
    /// Toggles the settings panel. Opening it shows the three controller buttons and the sound
    /// object. The button matching the saved ControllerType (0 ArrowBtn, 1 TiltBtn, 2 SteeringBtn)
    /// is scaled to 1.05 and the others to 0.85.
    /// </summary>
    public void ControllerOptions()
    {
        SoundManager.instance.click.Play();
        {
            isPressed = !isPressed;
        }
        if (isPressed)
        {
            SteeringBtn.SetActive(true);
            ArrowBtn.SetActive(true);
            TiltBtn.SetActive(true);
            Soundobject.SetActive(true);
            // A ControllerType outside 0 to 2 matches no branch, so the buttons keep their current
            // scale.
            if (PlayerPrefs.GetInt("ControllerType") == 0)
            {
                SteeringBtn.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
                ArrowBtn.transform.localScale = new Vector3(1.05f, 1.05f, 1.05f);
                TiltBtn.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
            }
            else if (PlayerPrefs.GetInt("ControllerType") == 1)
            {
                SteeringBtn.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
                ArrowBtn.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
                TiltBtn.transform.localScale = new Vector3(1.05f, 1.05f, 1.05f);
            }
            else if (PlayerPrefs.GetInt("ControllerType") == 2)
            {
                SteeringBtn.transform.localScale = new Vector3(1.05f, 1.05f, 1.05f);
                ArrowBtn.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
                TiltBtn.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
            }

            // The remove-ads box is hidden while settings are open so it cannot sit on top of the
            // panel; closing the settings, here or with OkaySettings, brings it back.
            if (PlayerPrefs.GetInt("Ads Off") == 0)
            {
                removeAdsBox.SetActive(false);
                removeAdsPrompt.gameObject.SetActive(false);
                // Cleared so the next ShowRemoveAds press opens the prompt rather than trying to
                // hide it.
                adsPromptShown = false;
            }

            fadeBG.SetTrigger("Fade In");
        }
        if (!isPressed)
        {
            SteeringBtn.SetActive(false);
            ArrowBtn.SetActive(false);
            TiltBtn.SetActive(false);
            Soundobject.SetActive(false);
            if (PlayerPrefs.GetInt("Ads Off") == 0)
            {
                removeAdsBox.SetActive(true);
                removeAdsPrompt.gameObject.SetActive(true);
            }
            fadeBG.SetTrigger("Fade Out");
        }

    }
    public void OkaySettings()
    {
        SoundManager.instance.click.Play();
        SteeringBtn.SetActive(false);
        ArrowBtn.SetActive(false);
        TiltBtn.SetActive(false);
        Soundobject.SetActive(false);
        // Resetting isPressed makes the next ControllerOptions press open the panel again instead
        // of toggling it shut.
        isPressed = false;
        if (PlayerPrefs.GetInt("Ads Off") == 0)
        {
            removeAdsBox.SetActive(true);
            removeAdsPrompt.gameObject.SetActive(true);
        }
        fadeBG.SetTrigger("Fade Out");

    }

    /// <summary>
    ///  Contolling Part.......
    /// </summary>

    public void SteerringControl()
    {
        SoundManager.instance.click.Play();
        // Each control button saves its ControllerType (SteerringControl 2, ArrowControl 0,
        // tileControl 1) and applies the same highlight scales that ControllerOptions uses on
        // reopening.
        PlayerPrefs.SetInt("ControllerType", 2);
        SteeringBtn.transform.localScale = new Vector3(1.05f, 1.05f, 1.05f);
        ArrowBtn.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
        TiltBtn.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
    }
    public void ArrowControl()
    {
        SoundManager.instance.click.Play();
        PlayerPrefs.SetInt("ControllerType", 0);
        SteeringBtn.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
        ArrowBtn.transform.localScale = new Vector3(1.05f, 1.05f, 1.05f);
        TiltBtn.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
    }
    public void tileControl()
    {
        SoundManager.instance.click.Play();
        PlayerPrefs.SetInt("ControllerType", 1);
        SteeringBtn.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
        ArrowBtn.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
        TiltBtn.transform.localScale = new Vector3(1.05f, 1.05f, 1.05f);
    }

    /// <summary>
    /// Removing ads
    /// </summary>
    public void ShowRemoveAds()
    {
        SoundManager.instance.click.Play();
        // Toggles the prompt: the open branch makes its CanvasGroup interactable, the close branch
        // turns that off, and both flip adsPromptShown.
        if (!adsPromptShown)
        {
            removeAdsPrompt.SetTrigger("Show Ads Remove");
            removeAdsPrompt.GetComponent<CanvasGroup>().interactable = true; //to stop access of background buttons
            adsPromptShown = !adsPromptShown;           
        }

        else if (adsPromptShown)
        {
            removeAdsPrompt.SetTrigger("Hide Ads Remove");
            removeAdsPrompt.GetComponent<CanvasGroup>().interactable = false;
            adsPromptShown = !adsPromptShown;
        }
    }

    public void DontRemoveAds()
    {
        removeAdsPrompt.SetTrigger("Hide Ads Remove");
        removeAdsPrompt.GetComponent<CanvasGroup>().interactable = false;
        // Flips rather than clears the flag, so this expects the prompt to be open, turning true
        // into false.
        adsPromptShown = !adsPromptShown;
    }

    public void RemoveAdsNow()
    {
        // Compares against the cash read in Start, not a fresh PlayerPrefs read. Example: with
        // 1500 saved, the check passes, TotalMoney becomes 500 and the label reads ":   500". If
        // ads are already off or cash is below 1000, the not-enough-cash animation plays instead.
        if (currentCash >= 1000 && PlayerPrefs.GetInt("Ads Off") == 0)
        {
            removeAdsPrompt.SetTrigger("Hide Ads Remove");
            removeAdsPrompt.GetComponent<CanvasGroup>().interactable = false;
            adsPromptShown = !adsPromptShown;

            //changes value of ad status

            PlayerPrefs.SetInt("Ads Off", 1);

            removeAdsBox.SetActive(false);
            removeAdsPrompt.gameObject.SetActive(false);

            float totalMoney = PlayerPrefs.GetFloat("TotalMoney");
            totalMoney = totalMoney - 1000;
            PlayerPrefs.SetFloat("TotalMoney", totalMoney);
            totalMoneyText.text = ":   " + totalMoney.ToString();

            //remove ad
            Admob.Instance().removeBanner("defaultBanner");
        }
        else
        {
            notEnoughCash.SetTrigger("Show not enough cash");
        }        
    }
}
