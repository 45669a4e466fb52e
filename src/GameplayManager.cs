/*
 * Runs one driving level. Start turns on the car saved under SelectedCar, takes its headlight and
 * indicator lights from fixed child positions, hides the panels and sets up banners; Update then
 * applies the saved control scheme and counts down the loading screen. After loading, Update
 * drives the damage gauge, the mission clock, the fail and complete panels and the blinking
 * indicators. Ads go through a one-shot conditionForAds flag, and MissionComplete pays into
 * TotalMoney and sets the LevelNN flag that levelSelection reads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

using Heyzap;


public class GameplayManager : MonoBehaviour
{
    public GameObject IndicatorSound, HornSound;
    public bool isHeadLight = false;

    public GameObject HL1;
    public GameObject HL2;
    /// <summary>
    /// Counts down to the next blink; Indicators resets it to 0.5 s, so a lit indicator is on for
    /// 0.5 s and off for 0.5 s.
    /// </summary>
    public float indTimer;
    public bool isLeft = false;
    public bool isRight = false;
    public bool toggle = false;
    public GameObject LeftIndicator;
    public GameObject RightIndicator;
    public float camTimer = 5;
    public GameObject pickCam, mainCam, actionCam;
    /// <summary>
    /// Static, so it keeps its value across scene loads; Start clears it and OnTriggerEnter sets it
    /// when the player reaches this trigger.
    /// </summary>
    public static bool _isReached = false;
    public bool isPause, isMissionComplete = true;
    public bool isMissionFailed;
    public GameObject failPanel;
    public GameObject pausePanel;
    public GameObject completePanel;

    public float min, sec;
    public Text timerText;
    /// <summary>
    /// Mission clock in seconds, counting down only while MissionOn is set; if it is zero or less
    /// when MissionOn turns on, the mission fails on the first counted frame.
    /// </summary>
    public float timer;
    public bool MissionOn;

    public bool isLoading = true;
    public float loadingTimer;
    public GameObject loadingPanel;
    float collisionCounter;
    public Image CImage;
    //Cars

    public static GameplayManager instance;

    /// <summary>
    /// Indexed by the SelectedCar preference, so the saved index must lie inside this array; each
    /// car needs child 5 holding two headlights and child 6 holding the right then left indicator,
    /// each with a Light.
    /// </summary>
    public GameObject[] playerCars;

    public int carIndex;

    public bool startGame;

    public GameObject canvasGO;
    public int passengerCount;

    public int adCounter;

    public bool canShowAdOnCondition = false;
    bool canRemoveAds = false;

    public bool once = true;

    public float score;
    public Text scoreText;
    /// <summary>
    /// Counts up from zero while not loading: the seconds the level has taken, which the cash formula
    /// in MissionComplete takes off the payout.
    /// </summary>
    float levelTimeElapsed;
    bool scoreCounted;
    public Animator pauseAnimator;

    bool gamePause;

    /// <summary>
    /// One-shot token: a caller sets it just before a ShowAds wrapper, which clears it and shows
    /// the ad only if it was set.
    /// </summary>
    bool conditionForAds;
    /// <summary>
    /// Keep the fail and complete ads to one each per scene load, because the fail and complete
    /// states stay true on later frames.
    /// </summary>
    bool adsOnceFail;
    bool adsOnceComplete;
    // Use this for initialization
    void Start()
    {
        // Keeps the first manager to start; after a scene reload the destroyed old one compares
        // equal to null through Unity's overloaded ==, so the new one takes over.
        if (instance == null)
        {
            instance = this;
        }
        canShowAdOnCondition = true;
        _isReached = false;
        isLoading = true;
        loadingPanel.SetActive(true);
        actionCam.SetActive(false);
        isMissionComplete = false;
        pickCam.SetActive(false);
        mainCam.SetActive(true);

        //Cars Loaded
        carIndex = PlayerPrefs.GetInt("SelectedCar");
        // GetInt returns 0 for a missing key, so the first car is used until a choice is saved.
        playerCars[carIndex].SetActive(true);
        //Cars Loades

        canvasGO = GameObject.Find("RCCCanvas");


        HL1 = GameObject.FindGameObjectWithTag("HL1");
        HL2 = GameObject.FindGameObjectWithTag("HL2");
        HL1 = playerCars[carIndex].transform.GetChild(5).transform.GetChild(0).transform.gameObject;

        HL2 = playerCars[carIndex].transform.GetChild(5).transform.GetChild(1).transform.gameObject;

        HL1.GetComponent<Light>().enabled = false;
        HL2.GetComponent<Light>().enabled = false;
        LeftIndicator = GameObject.FindGameObjectWithTag("LeftIndicator");
        RightIndicator = GameObject.FindGameObjectWithTag("RightIndicator");

        // Child 0 of the indicator group is the right light and child 1 the left.
        RightIndicator = playerCars[carIndex].transform.GetChild(6).transform.GetChild(0).transform.gameObject;
        LeftIndicator = playerCars[carIndex].transform.GetChild(6).transform.GetChild(1).transform.gameObject;



        IndicatorSound.SetActive(false);
        HornSound.SetActive(false);
        LeftIndicator.GetComponent<Light>().enabled = false;
        RightIndicator.GetComponent<Light>().enabled = false;
        // Pause leaves timeScale at 0 and that carries across scene loads, so restarting or
        // leaving from the pause panel would otherwise start this level frozen.
        Time.timeScale = 1;
        pausePanel.SetActive(false);
        completePanel.SetActive(false);

        failPanel.SetActive(false);
        loadingPanel = GameObject.Find("loadingScreenPanel");



        if (PlayerPrefs.GetInt("Ads Off") == 0)
        {
            admob.Admob.Instance().removeBanner("defaultBanner");

            if (Application.loadedLevelName != "CarSelection")
            {
                admob.Admob.Instance().loadInterstitial();


                if (admob.Admob.Instance().isInterstitialReady())
                {
                    admob.Admob.Instance().showInterstitial();
                }

                admob.Admob.Instance().showBannerRelative(admob.AdSize.IABBanner, admob.AdPosition.TOP_CENTER, 0, "defaultBanner");


            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Re-applied each frame from ControllerType: 0 turns off both accelerometer and
        // steering-wheel steering, 1 uses the accelerometer, 2 the steering wheel; any other value
        // leaves the controller as it was.
        if (PlayerPrefs.GetInt("ControllerType") == 0)
        {
            playerCars[carIndex].GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;
            playerCars[carIndex].GetComponent<RCCCarControllerV2>().steeringWheelControl = false;
        }
        else if (PlayerPrefs.GetInt("ControllerType") == 1)
        {
            playerCars[carIndex].GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = true;
            playerCars[carIndex].GetComponent<RCCCarControllerV2>().steeringWheelControl = false;
        }
        else if (PlayerPrefs.GetInt("ControllerType") == 2)
        {
            playerCars[carIndex].GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;
            playerCars[carIndex].GetComponent<RCCCarControllerV2>().steeringWheelControl = true;
        }
        if (isLoading)
        {
            loadingPanel.SetActive(true);
            loadingTimer -= Time.deltaTime;
            // When the countdown ends the loading panel is animated away rather than switched off,
            // and the follow camera height is set to 4.
            if (loadingTimer <= 0)
            {
                isLoading = false;
                loadingPanel.GetComponent<Animator>().SetTrigger("Hide Loading");
                mainCam.GetComponent<RCCCarCamera>().height = 4;
                if (!canRemoveAds)
                {
                    if (PlayerPrefs.GetInt("Ads Off") == 0)
                    {
                        admob.Admob.Instance().removeBanner("defaultBanner");

                        admob.Admob.Instance().showBannerRelative(admob.AdSize.Banner, admob.AdPosition.TOP_CENTER, 0, "defaultBanner");
                        canRemoveAds = true;
                    }
                }
            }

        }
        // Gameplay state only advances after loading; the complete check and the indicators below
        // run during loading too.
        if (!isLoading)
        {
            collisionCounter = RCCCarControllerV2.collisionCounter;
            // The gauge is full at five collisions: three gives 3 / 5 = 0.6, and Image.fillAmount
            // clamps anything above 1.
            CImage.fillAmount = collisionCounter / 5;

            levelTimeElapsed += Time.deltaTime;
            // Left hidden while the action camera plays the completion sequence.
            canvasGO.GetComponent<Canvas>().enabled = !actionCam.activeSelf || isMissionComplete;

            if (isMissionFailed)
            {
                // The fail panel is re-shown every frame, but the ad is armed and shown only on
                // the first failing frame.
                if (!adsOnceFail)
                {
                    conditionForAds = true;
                    adsOnceFail = true;

                    ShowAdsOnFailCondition();
                }
                failPanel.SetActive(true);
            }

            if (!isMissionComplete)
            {
                if (MissionOn)
                {
                    timer -= Time.deltaTime;
                    // Splits the clock for display: timer 125.4 gives min 2 and sec 5.4, shown as
                    // 2:05.
                    min = Mathf.Floor(timer / 60);
                    sec = timer % 60;
                    // The {1:00} format rounds, so sec 59.7 would print as 60; the clamp makes
                    // timer 119.7 show 1:59.
                    if (sec > 59)
                    {
                        sec = 59;
                    }
                    if (timer <= 0)
                    {
                        isMissionFailed = true;
                    }
                    timerText.text = string.Format("{0:0}:{1:00}", min, sec);
                }
            }
        }
        // Sits outside the loading check and is re-entered every frame once set, which is why
        // MissionComplete guards its payout with scoreCounted.
        if (isMissionComplete)
        {
            MissionComplete();

            if (!adsOnceComplete)
            {

                adsOnceComplete = true;
                conditionForAds = true;
                ShowAdsOnCompleteCondition();
            }
        }
        Indicators();
    }
    /// <summary>
    /// Each wrapper consumes the conditionForAds token, so its check runs only when the caller has
    /// just armed it.
    /// </summary>
    void ShowAdsOnCompleteCondition()
    {
        if (conditionForAds)
        {
            conditionForAds = false;
            CheckAdConditionComplete();
        }
    }
    void ShowAdsOnPause()
    {
        if (conditionForAds)
        {
            conditionForAds = false;
            CheckAdConditionPause();
        }
    }

    void ShowAdsOnFailCondition()
    {
        if (conditionForAds)
        {
            conditionForAds = false;
            CheckAdConditionForFail();
        }
    }
    /// <summary>
    /// With ads on, shows one interstitial and then swaps the banner for a medium rectangle at
    /// middle left; the pause and fail versions below do the same.
    /// </summary>
    public void CheckAdConditionComplete()
    {

        if (PlayerPrefs.GetInt("Ads Off") == 0)
        {
            ShowAdOnComplete();

            admob.Admob.Instance().removeBanner("defaultBanner");

            admob.Admob.Instance().showBannerRelative(admob.AdSize.MediumRectangle, admob.AdPosition.MIDDLE_LEFT, 0, "defaultBanner");
        }

    }
    public void CheckAdConditionPause()
    {

        if (PlayerPrefs.GetInt("Ads Off") == 0)
        {
            ShowAdOnPause();

            admob.Admob.Instance().removeBanner("defaultBanner");

            admob.Admob.Instance().showBannerRelative(admob.AdSize.MediumRectangle, admob.AdPosition.MIDDLE_LEFT, 0, "defaultBanner");
        }

    }
    public void CheckAdConditionForFail()
    {

        if (PlayerPrefs.GetInt("Ads Off") == 0)
        {
            ShowAdOnFail();

            admob.Admob.Instance().removeBanner("defaultBanner");

            admob.Admob.Instance().showBannerRelative(admob.AdSize.MediumRectangle, admob.AdPosition.MIDDLE_LEFT, 0, "defaultBanner");
        }

    }
    void ShowAdOnComplete()
    {

        // Requests an interstitial on each call, so the admob branch may have one loaded on a
        // later turn.
        admob.Admob.Instance().loadInterstitial();
        // Rotates ad networks by a shared enum on SoundManager, so complete and pause share one
        // rotation. Each branch also runs when the enum says it is that network's turn, even if no
        // ad is ready; SoundManager starts on Unity's turn.
        if (Advertisement.IsReady() || SoundManager.instance.CompletePauseEnum == CompletePauseEnum.Unity)
        {
            // Readiness outranks the turn: a ready Unity ad is shown even when the enum points
            // elsewhere, so enum Admob plus a ready ad shows Unity and moves the enum to Hayzap.
            SoundManager.instance.CompletePauseEnum = CompletePauseEnum.Hayzap;
            Advertisement.Show();

        }
        else if (HZInterstitialAd.IsAvailable() || SoundManager.instance.CompletePauseEnum == CompletePauseEnum.Hayzap)
        {
            SoundManager.instance.CompletePauseEnum = CompletePauseEnum.Admob;
            HZInterstitialAd.Show();

        }
        else if (admob.Admob.Instance().isInterstitialReady() || SoundManager.instance.CompletePauseEnum == CompletePauseEnum.Admob)
        {
            SoundManager.instance.CompletePauseEnum = CompletePauseEnum.Unity;
            admob.Admob.Instance().showInterstitial();
        }

    }
    void ShowAdOnPause()
    {
        admob.Admob.Instance().loadInterstitial();

        if (Advertisement.IsReady() || SoundManager.instance.CompletePauseEnum == CompletePauseEnum.Unity)
        {
            Debug.Log("Unity showing");
            SoundManager.instance.CompletePauseEnum = CompletePauseEnum.Hayzap;
            Advertisement.Show();

        }
        else if (HZInterstitialAd.IsAvailable() || SoundManager.instance.CompletePauseEnum == CompletePauseEnum.Hayzap)
        {
            Debug.Log("Heyzap showing");
            SoundManager.instance.CompletePauseEnum = CompletePauseEnum.Admob;
            HZInterstitialAd.Show();

        }
        else if (admob.Admob.Instance().isInterstitialReady() || SoundManager.instance.CompletePauseEnum == CompletePauseEnum.Admob)
        {
            Debug.Log("Admob showing");
            SoundManager.instance.CompletePauseEnum = CompletePauseEnum.Unity;
            admob.Admob.Instance().showInterstitial();
        }

    }
    /// <summary>
    /// Keeps its own turn in failEnum, checked in the order Hayzap, Unity, Admob, so fail ads leave
    /// the complete and pause turn alone.
    /// </summary>
    void ShowAdOnFail()
    {
        admob.Admob.Instance().loadInterstitial();

        if (HZInterstitialAd.IsAvailable() || SoundManager.instance.failEnum == FailEnum.Hayzap)
        {
            Debug.Log("Heyzap showing");
            SoundManager.instance.failEnum = FailEnum.Unity;
            HZInterstitialAd.Show();

        }
        else if (Advertisement.IsReady() || SoundManager.instance.failEnum == FailEnum.Unity)
        {
            Debug.Log("Unity showing");
            SoundManager.instance.failEnum = FailEnum.Admob;
            Advertisement.Show();

        }
        else if (admob.Admob.Instance().isInterstitialReady() || SoundManager.instance.failEnum == FailEnum.Admob)
        {
            Debug.Log("Admob showing");
            SoundManager.instance.failEnum = FailEnum.Hayzap;
            admob.Admob.Instance().showInterstitial();

        }
    }


    /// <summary>
    /// Fires when a collider tagged Player enters this object's trigger: the car is frozen and the
    /// pick camera takes over until pick ends.
    /// </summary>
    void OnTriggerEnter(Collider car)
    {
        if (car.tag == "Player")
        {
            _isReached = true;
            playerCars[carIndex].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            pickCam.SetActive(true);
            mainCam.SetActive(false);
            StartCoroutine(pick());
        }
    }
    public IEnumerator pick()
    {
        yield return new WaitForSeconds(5);
        mainCam.SetActive(true);
        pickCam.SetActive(false);
        playerCars[carIndex].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
    }

    /// <summary>
    /// Runs on every frame once the mission is complete; only the payout is guarded, while the
    /// panel and level flag are simply set again.
    /// </summary>
    void MissionComplete()
    {
        completePanel.SetActive(true);

        if (!scoreCounted)
        {
            // levelTimeElapsed is the seconds taken, so faster finishes pay more. For example,
            // after 20 s the payout is 500 - 20 = 480. The cast truncates toward zero.
            score = (int)(500 - levelTimeElapsed);
            scoreText.text = "CASH EARNED : $ " + score.ToString();

            PlayerPrefs.SetFloat("TotalMoney", PlayerPrefs.GetFloat("TotalMoney") + score);
            scoreCounted = true;
        }
        // Marks the current scene, named 01 to 10, as passed; levelSelection unlocks level N+1
        // when LevelN is 1, and other scene names set no flag.
        if (Application.loadedLevelName == "01")
        {
            PlayerPrefs.SetInt("Level01", 1);
        }

        if (Application.loadedLevelName == "02")
        {
            PlayerPrefs.SetInt("Level02", 1);
        }

        if (Application.loadedLevelName == "03")
        {
            PlayerPrefs.SetInt("Level03", 1);
        }

        if (Application.loadedLevelName == "04")
        {
            PlayerPrefs.SetInt("Level04", 1);
        }

        if (Application.loadedLevelName == "05")
        {
            PlayerPrefs.SetInt("Level05", 1);
        }

        if (Application.loadedLevelName == "06")
        {
            PlayerPrefs.SetInt("Level06", 1);
        }

        if (Application.loadedLevelName == "07")
        {
            PlayerPrefs.SetInt("Level07", 1);
        }

        if (Application.loadedLevelName == "08")
        {
            PlayerPrefs.SetInt("Level08", 1);
        }

        if (Application.loadedLevelName == "09")
        {
            PlayerPrefs.SetInt("Level09", 1);
        }

        if (Application.loadedLevelName == "10")
        {
            PlayerPrefs.SetInt("Level10", 1);
        }
    }

    /// <summary>
    /// Toggles pause; with ads on, pausing swaps to the medium-rectangle banner and arms a pause
    /// ad, and resuming puts the top banner back.
    /// </summary>
    public void Pause()
    {
        SoundManager.instance.click.Play();
        isPause = !isPause;
        if (isPause)
        {
            pausePanel.SetActive(true);

            if (PlayerPrefs.GetInt("Ads Off") == 0)
            {

                admob.Admob.Instance().removeBanner("defaultBanner");

                admob.Admob.Instance().showBannerRelative(admob.AdSize.MediumRectangle, admob.AdPosition.MIDDLE_LEFT, 0, "defaultBanner");




                conditionForAds = true;

                ShowAdsOnPause();
            }
            // With timeScale 0, Time.deltaTime is 0, so the loading, mission and blink timers stop
            // and WaitForSeconds coroutines wait until play resumes.
            Time.timeScale = 0;
        }
        if (!isPause)
        {
            Time.timeScale = 1;
            pauseAnimator.SetTrigger("Hide Pause");
            StartCoroutine(DisablePause());

            if (PlayerPrefs.GetInt("Ads Off") == 0)
            {
                admob.Admob.Instance().removeBanner("defaultBanner");

                admob.Admob.Instance().showBannerRelative(admob.AdSize.Banner, admob.AdPosition.TOP_CENTER, 0, "defaultBanner");
            }

        }
    }

    IEnumerator DisablePause()
    {
        // Real time, unaffected by timeScale; the isPause check skips the hide if the game was
        // paused again within 0.5 s.
        yield return new WaitForSecondsRealtime(0.5f);
        if (!isPause)
            pausePanel.SetActive(false);
    }
    public void RestartGame()
    {
        SoundManager.instance.click.Play();
        Application.LoadLevel(Application.loadedLevel);

    }

    public void next()
    {
        SoundManager.instance.click.Play();
        Application.LoadLevel("Levelselection");
    }
    public void mainMenu()
    {
        SoundManager.instance.click.Play();
        Application.LoadLevel("mainMenu");
    }

    /// <summary>
    /// Hides the UI and gives the view to the action camera for 5 s of scaled time, then restores
    /// the canvas and marks the mission complete.
    /// </summary>
    IEnumerator MissionCompleteRotation()
    {
        canvasGO.GetComponent<Canvas>().enabled = false;
        actionCam.SetActive(true);
        mainCam.SetActive(false);
        yield return new WaitForSeconds(5);
        canvasGO.GetComponent<Canvas>().enabled = true;
        isMissionComplete = true;
        MissionComplete();
    }


    void Indicators()
    {
        // Flips toggle every 0.5 s: indTimer counts down and is reset once it reaches zero.
        indTimer -= Time.deltaTime;
        if (indTimer <= 0)
        {
            toggle = !toggle;
            indTimer = .5f;
        }
        if (toggle)
        {
            if (isLeft)
            {
                LeftIndicator.GetComponent<Light>().enabled = true;
                IndicatorSound.SetActive(true);
            }
            if (isRight)
            {
                RightIndicator.GetComponent<Light>().enabled = true;
                IndicatorSound.SetActive(true);
            }


        }
        // The off phase turns both lights and the tick sound off regardless of isLeft and isRight,
        // so switching an indicator off leaves it lit until the next off phase, at most 0.5 s
        // later.
        if (!toggle)
        {
            LeftIndicator.GetComponent<Light>().enabled = false;
            RightIndicator.GetComponent<Light>().enabled = false;
            IndicatorSound.SetActive(false);
        }
    }
    /// <summary>
    /// Toggles the left indicator and cancels the right, so only one side blinks at a time.
    /// </summary>
    public void leftIndicaors()
    {
        isLeft = !isLeft;
        isRight = false;
    }

    public void rightIndicatorss()
    {
        isRight = !isRight;
        isLeft = false;
    }

    public void HeadLight()
    {
        isHeadLight = !isHeadLight;

        if (isHeadLight)
        {
            HL1.GetComponent<Light>().enabled = true;
            HL2.GetComponent<Light>().enabled = true;

        }
        if (!isHeadLight)
        {
            HL1.GetComponent<Light>().enabled = false;
            HL2.GetComponent<Light>().enabled = false;
        }

    }
    /// <summary>
    /// Enables HornSound for 0.8 s of scaled time; overlapping presses each start a timer, and the
    /// first to end switches the sound off.
    /// </summary>
    public void Horn()
    {
        HornSound.SetActive(true);
        StartCoroutine(horncheck());
    }
    public IEnumerator horncheck()
    {
        yield return new WaitForSeconds(.8f);
        HornSound.SetActive(false);
    }
}
