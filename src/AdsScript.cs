/*
 * Starts five ad networks when the component starts: AdMob, Unity Ads, Heyzap, StartApp and
 * AppLovin. It shows an AdMob banner at the bottom and begins interstitial loads for every network
 * except Unity Ads. Each public method shows one network's ad, and the AdMob, StartApp and
 * AppLovin handlers request the next one right after showing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using admob;

using UnityEngine.Advertisements;

using Heyzap;


using StartApp;

public class AdsScript : MonoBehaviour {


	void Start()
	{

		Admob.Instance().initAdmob("YOUR_ADMOB_BANNER_ID", "YOUR_ADMOB_INTERSTITIAL_ID");

		Admob.Instance().showBannerRelative(admob.AdSize.Banner, admob.AdPosition.BOTTOM_CENTER, 0, "defaultBanner");
		Admob.Instance().loadInterstitial();




		Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");

		HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
		HZInterstitialAd.Fetch();




		StartAppWrapper.init();
		StartAppWrapper.loadAd();

		AppLovin.SetSdkKey("YOUR_APPLOVIN_SDK_KEY");
		AppLovin.InitializeSdk();
		AppLovin.PreloadInterstitial();
	}

	// Update is called once per frame
	void Update () {


	}
	public void AdmobInter()
	{
		Admob.Instance().showInterstitial();
		// Queues the next interstitial straight after showing, so a later call has one loaded.
		Admob.Instance().loadInterstitial();

	}

	public void Unity()
	{
		Advertisement.Show();

	}
	public void Heyzap()
	{
		HZInterstitialAd.Show();
	
	}


	public void StartApp()
	{
		StartAppWrapper.showAd();
		StartAppWrapper.loadAd(); // load the next ad




	}

	public void Applovin()
	{
		AppLovin.ShowInterstitial();

		AppLovin.PreloadInterstitial();

	

	}

}
