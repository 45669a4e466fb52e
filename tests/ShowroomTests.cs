/*
 * Exercises the showroom (CarSelection) through CarSelectionManager.instance. Browsing wraps
 * across four buses, and cash is earned at 500 per ViewAd. That cash feeds purchases at 1000 per
 * index and part upgrades at 60 per step. Selecting an owned bus saves SelectedCar and opens mode
 * selection.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Player;

public class ShowroomTests
{
    static CarSelectionManager Manager => CarSelectionManager.instance;

    [Fact]
    public void BrowsingWrapsBothWaysAndTheCameraFliesToEachStop()
    {
        // NextBus moves from index 0 to 1. After 1.1 seconds the camera has reached that stop. Bus
        // 2 is locked at 1000, and its engine bar shows 3000 of 5000.
        Play(Showroom + "\nclick NextBus\nwait 1.1");
        Assert.Equal(1, Manager.activeObjectIdx);
        Assert.Equal(584.9349f, GameObject.Find("Main Camera").transform.position.x, 2);
        Assert.True(Shown("Locked"));
        Assert.Equal("Price : $ 1000", Get<Text>("Price").text);
        Assert.Equal(3000f / 5000, Get<Image>("Engine Bar").fillAmount, 3);
        // PreviousBus returns to 0, and Q steps back once more, wrapping to index 3.
        Type("click PreviousBus\nwait 1.1\nkey Q\nwait 1.1");
        Assert.Equal(3, Manager.activeObjectIdx);
        Assert.Equal(347.1679f, GameObject.Find("Main Camera").transform.position.x, 2);
        Assert.Equal(180f / 200, Get<Image>("Speed Bar").fillAmount, 3);
        // Space advances from 3 and wraps to 0, the owned and rotating Bus 1.
        Type("key Space\nwait 1.1");
        Assert.Equal(0, Manager.activeObjectIdx);
        Assert.Equal(592.7405f, GameObject.Find("Main Camera").transform.position.x, 2);
        Assert.False(Shown("Locked"));
        Assert.NotEqual(Quaternion.identity.y, GameObject.Find("Bus 1").transform.rotation.y);
    }

    [Fact]
    public void PurchaseBuysTheBusWithEnoughCashElseShowsTheErrorForTwoSeconds()
    {
        // One ad gives 500, which is below the 1000 price, so Car1 stays 0.
        Play(Showroom + "\nclick NextBus\nclick ViewAd\nclick Purchase");
        Assert.Equal(0, PlayerPrefs.GetInt("Car1"));
        Assert.True(Shown("Cash Error"));
        Type("wait 2");
        Assert.False(Shown("Cash Error"));
        // The second ad reaches exactly 1000, so the purchase leaves 0.
        Type("click ViewAd\nclick Purchase");
        Assert.Equal(1, PlayerPrefs.GetInt("Car1"));
        Assert.Equal(0f, PlayerPrefs.GetFloat("TotalMoney"));
        Assert.True(Shown("Congratulations"));
        Assert.False(Shown("Locked"));
        Type("wait 5");
        Assert.False(Shown("Congratulations"));
    }

    // Each part: one step for 60 cash, then no more once at its maximum, and nothing is charged there.
    [Theory]
    [InlineData("EngineBtn", "Car0Engine", 2500, 500, 5000)]
    [InlineData("SpeedBtn", "Car0Speed", 110, 5, 200)]
    [InlineData("SteeringBtn", "Car0Steer", 30, 5, 50)]
    [InlineData("BrakesBtn", "Car0Brakes", 3000, 500, 8000)]
    public void EachPartRisesByItsStepFor60UntilItsMaximum(string part, string key, float start, float step, float max)
    {
        // Ten ads give 5000, and one step costs 60, leaving 4940. For example, the engine goes
        // from 2500 to 3000.
        Play(Showroom + "\n" + Repeat("click ViewAd", 10) + "\nclick Upgrade\nclick " + part + "\nclick UpgradePartsButton");
        Assert.True(Shown("Car Upgrade Panel"));
        Assert.Equal(start + step, PlayerPrefs.GetFloat(key));
        Assert.Equal(4940f, PlayerPrefs.GetFloat("TotalMoney"));
        // 25 clicks are more than any part needs. Speed takes (200 - 110) / 5 = 18 steps, costing
        // 1080 and leaving 3920, and the clicks at the maximum charge nothing.
        Type(Repeat("click UpgradePartsButton", 25));
        Assert.Equal(max, PlayerPrefs.GetFloat(key));
        Assert.Equal(5000f - 60 * (max - start) / step, PlayerPrefs.GetFloat("TotalMoney"));
        Type("click BacktoUpgrade");
        Assert.True(Shown("Car Selection Panel"));
        Assert.True(GameObject.Find("Bus 1").GetComponent<CarRotation>().isRotation);
    }

    [Fact]
    public void UpgradingWithoutCashShowsTheCashError()
    {
        Play(Showroom + "\nclick Upgrade\nclick EngineBtn\nclick UpgradePartsButton");
        Assert.Equal(2500f, PlayerPrefs.GetFloat("Car0Engine"));
        Assert.True(Shown("Cash Error"));
    }

    [Fact]
    public void AFinishedRewardedVideoAdds500()
    {
        // The Add Cash Prompt uses the "Show Ads Remove" trigger name.
        Play(Showroom + "\nclick ShowGetCash");
        Assert.Equal("Show Ads Remove", Trigger("Add Cash Prompt"));
        var output = Type("click ViewAd");
        Assert.Contains("Ad: Unity Ads rewarded video (rewardedVideo)", output);
        Assert.Equal(500f, PlayerPrefs.GetFloat("TotalMoney"));
        Assert.Equal("Hide Ads Remove", Trigger("Add Cash Prompt"));
        // Unity Ads has no video: Heyzap and AdMob take turns, and each pays every time.
        UnityEngine.Advertisements.Advertisement.initialized = false;
        // Each of the four clicks pays 500: 500 + 4 × 500 = 2500.
        Type(Repeat("click ViewAd", 4));
        Assert.Equal(2500f, PlayerPrefs.GetFloat("TotalMoney"));
    }

    [Fact]
    public void WithNoAdNetworkReadyViewAdShowsTheNoAdsMessage()
    {
        // CarSelection is loaded directly with no wait, so no network is ready and no "Ad:" line
        // is printed.
        var output = Play("load CarSelection\nclick ViewAd");
        Assert.Equal("Show not enough cash", Trigger("No Ads"));
        Assert.Equal(0f, PlayerPrefs.GetFloat("TotalMoney"));
        Assert.DoesNotContain("Ad:", output);
    }

    [Fact]
    public void SelectSavesTheBusAndOpensModeSelectionBackReturnsAndRRelocks()
    {
        Play(Choose(1));
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedCar"));
        Assert.Equal("modeSelection", Scene);
        // Key R sets Car1 and First back to 0. Select then leaves SelectedCar at 0 and the scene
        // stays CarSelection.
        Play(Showroom + "\n" + Repeat("click ViewAd", 2) + "\nclick NextBus\nclick Purchase\nkey R");
        Assert.Equal(0, PlayerPrefs.GetInt("Car1"));
        Assert.Equal(0, PlayerPrefs.GetInt("First"));
        Type("click Select\nwait 0.6");
        Assert.Equal(0, PlayerPrefs.GetInt("SelectedCar"));
        Assert.Equal("CarSelection", Scene);
        Play(Showroom + "\nclick BackToMain\nwait 0.6");
        Assert.Equal("mainMenu", Scene);
    }
}
