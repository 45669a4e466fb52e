/*
 * Drives the main menu through Player's scripted commands and checks saved PlayerPrefs, visible
 * objects, the last Animator trigger and the ad lines printed to output. Each test begins with
 * Play, which wipes PlayerPrefs unless restart is true, and then continues with Type, which
 * returns only the text its own commands printed. Because of that, slices such as during and after
 * never overlap. Cash is read from the "Cash" text, which shows a colon and three spaces before
 * the amount.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Player;

public class MenuTests
{
    [Fact]
    public void LoadingPanelHidesAfterItsTimerWithLoadingAdsThenTheRectangle()
    {
        // This plays from a fresh start with no menu command, so at 2 seconds the panel's Animator
        // has no trigger yet and Trigger returns null through LastOrDefault.
        var during = Play("wait 2");
        Assert.Null(Trigger("Loading Panel"));
        Assert.Contains("Ad: AdMob interstitial", during);
        Assert.Contains("Ad: AdMob banner IABBanner at TOP_CENTER (defaultBanner)", during);
        // The extra 1.5 seconds bring the total to 3.5, past the panel's timer. Only this later
        // slice holds the medium rectangle banner.
        var after = Type("wait 1.5");
        Assert.Equal("Hide Loading", Trigger("Loading Panel"));
        Assert.Contains("Ad: AdMob banner MediumRectangle at TOP_LEFT (defaultBanner)", after);
    }

    [Fact]
    public void FirstStartSeedsStatsOnceShowsCashAndSpawnsTheShowroomBus()
    {
        // The first start seeds every bus's stats, so values for Car2 and Car3 exist before any
        // showroom visit.
        Play(Menu);
        Assert.Equal(4500f, PlayerPrefs.GetFloat("Car2Engine"));
        Assert.Equal(45f, PlayerPrefs.GetFloat("Car3Steer"));
        Assert.Equal(":   0", Get<Text>("Cash").text);
        Assert.Equal(GameObject.Find("Instantiation Point").transform.position, GameObject.Find("Bus 1(Clone)").transform.position);
        // One ad earns 500 and one upgrade click spends 60, giving 440. Left without a part
        // choice, the upgrade raises Car0Engine from 2500 by one 500 step.
        Type("click PlayButton\nwait 0.6\nclick ViewAd\nclick UpgradePartsButton\nclick BackToMain\nwait 0.6\nwait 0.1");
        // The restart keeps the saved prefs, so seeding does not run again: Car0Engine stays at
        // the upgraded 3000 and the cash at 440.
        Play(Menu, restart: true);
        Assert.Equal(3000f, PlayerPrefs.GetFloat("Car0Engine"));
        Assert.Equal(":   440", Get<Text>("Cash").text);
    }

    [Fact]
    public void SoundTogglesMuteIconsAndIsKeptAcrossARestart()
    {
        Play(Menu + "\nclick Sound");
        Assert.True(AudioListener.pause);
        Assert.True(Shown("Sound On Icon"));
        Assert.False(Shown("Sound Off Icon"));
        // The "Sound" pref survives the restart, so the game comes back muted with the same icon
        // showing.
        Play(Menu, restart: true);
        Assert.True(AudioListener.pause);
        Assert.True(Shown("Sound On Icon"));
        Type("click Sound");
        Assert.False(AudioListener.pause);
        Assert.Equal("On", PlayerPrefs.GetString("Sound"));
    }

    [Fact]
    public void ControlSchemeIsSavedAndHighlightedWhenSettingsOpen()
    {
        // Reopening settings after OK shows the saved scheme at scale 1.05 and the others at 0.85.
        // The remove-ads box stays hidden while settings are open.
        Play(Menu + "\nclick ControllerOptions\nclick tileControl\nclick OkaySettings\nclick ControllerOptions");
        Assert.Equal(1, PlayerPrefs.GetInt("ControllerType"));
        Assert.Equal(1.05f, GameObject.Find("Tilt Button").transform.localScale.x);
        Assert.Equal(0.85f, GameObject.Find("Arrow Button").transform.localScale.x);
        Assert.False(Shown("Remove Ads Box"));
        // Button to pref mapping: SteerringControl saves 2, ArrowControl saves 0 and tileControl
        // saves 1.
        Type("click SteerringControl");
        Assert.Equal(2, PlayerPrefs.GetInt("ControllerType"));
        Type("click ArrowControl");
        Assert.Equal(0, PlayerPrefs.GetInt("ControllerType"));
        Type("click OkaySettings");
        Assert.False(Shown("Tilt Button"));
        Assert.True(Shown("Remove Ads Box"));
    }

    [Fact]
    public void RemovingAdsCosts1000AndTakesTheBannerAway()
    {
        // Three ads give 1500. The 3.5-second wait back on the menu matches the loading-panel time
        // from the first test, after which ShowRemoveAds is clicked. Removal then costs 1000,
        // leaving 500.
        Play(Showroom + "\n" + Repeat("click ViewAd", 3) + "\nclick BackToMain\nwait 0.6\nwait 3.5\nclick ShowRemoveAds");
        var output = Type("click RemoveAdsNow");
        Assert.Equal(1, PlayerPrefs.GetInt("Ads Off"));
        Assert.Equal(500f, PlayerPrefs.GetFloat("TotalMoney"));
        Assert.Equal(":   500", Get<Text>("Cash").text);
        Assert.False(Shown("Remove Ads Box"));
        Assert.Contains("Ad: AdMob banner removed (defaultBanner)", output);
    }

    [Fact]
    public void RemovingAdsWithTooLittleCashShowsTheMessageAndDontRemoveAdsCloses()
    {
        // From a wiped start the cash is 0, which is below the 1000 price, so nothing is bought.
        Play(Menu + "\nclick ShowRemoveAds\nclick RemoveAdsNow");
        Assert.Equal("Show not enough cash", Trigger("Not Enough Cash"));
        Assert.Equal(0, PlayerPrefs.GetInt("Ads Off"));
        Type("click DontRemoveAds");
        Assert.Equal("Hide Ads Remove", Trigger("Remove Ads Prompt"));
        Assert.False(Get<CanvasGroup>("Remove Ads Prompt").interactable);
    }

    [Fact]
    public void RateUsAndMoreGamesOpenTheStore()
    {
        var output = Play(Menu + "\nclick rateUs\nclick MoreGames");
        Assert.Contains("Open URL: https://play.google.com/store/apps/details?id=com.example.busgame", output);
        Assert.Contains("Open URL: https://play.google.com/store/apps/dev?id=0000000000000000000", output);
    }

    [Fact]
    public void PlayFadesThenOpensTheShowroom()
    {
        Play(Menu + "\nclick PlayButton");
        Assert.Equal("Hide Menu", Trigger("Black BG"));
        Assert.Equal("mainMenu", Scene);
        Type("wait 0.5");
        Assert.Equal("CarSelection", Scene);
    }

    [Fact]
    public void BackKeyShowsALoadedStartAppAdThenQuits()
    {
        // The first Escape only shows the StartApp ad. Once Engine.quit is set, Type stops passing
        // further commands to the game.
        var output = Play(Menu + "\nkey Escape");
        Assert.Contains("Ad: StartApp interstitial", output);
        Assert.False(Engine.quit);
        Assert.Contains("Application quit", Type("key Escape"));
        Assert.True(Engine.quit);
    }

    [Fact]
    public void EachAdNetworkButtonShowsItsInterstitial()
    {
        // The 3.5-second wait lets the networks load before each button is clicked.
        var output = Play("wait 3.5\nclick Unity\nclick Heyzap\nclick StartApp\nclick Applovin\nclick AdmobInter");
        Assert.Contains("Ad: Unity Ads video", output);
        Assert.Contains("Ad: Heyzap interstitial", output);
        Assert.Contains("Ad: StartApp interstitial", output);
        Assert.Contains("Ad: AppLovin interstitial", output);
        // AdmobInter is clicked a second time and checked in its own slice, so the interstitial
        // shows again on repeat.
        Assert.Contains("Ad: AdMob interstitial", Type("click AdmobInter"));
    }
}
