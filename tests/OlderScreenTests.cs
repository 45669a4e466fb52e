/*
 * Covers the garage, classic menu and classic mode selection scenes, each reached with a "load"
 * command after a menu or showroom start. Paint reads the main texture name of the first Renderer
 * under the PlayerCar-tagged object. Cash moves between the garage's "Coins" text and the showroom
 * and menu "Cash" text.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Player;

public class OlderScreenTests
{
    /// <summary>
    /// The ?. operator makes Paint null when the material has no main texture, and the bus at index
    /// 1 relies on that.
    /// </summary>
    static string Paint => GameObject.FindGameObjectWithTag("PlayerCar").GetComponentInChildren<Renderer>().material.mainTexture?.name;

    [Fact]
    public void GaragePaintsEachBusFromItsOwnTextureBlock()
    {
        // The default bus is Bus 1, and TexTwo gives it "Paint 2".
        Play(Menu + "\nload Garage\nwait 0.1\nclick TexTwo\nwait 0.1");
        Assert.True(Shown("Bus 1(Clone)"));
        Assert.Equal("Paint 2", Paint);
        // Six ads give 3000. PreviousBus wraps from index 0 to Bus 4, which is then bought and
        // selected, so its garage paint and textures come from a different block (7 and 9).
        Play(Showroom + "\n" + Repeat("click ViewAd", 6) + "\nclick PreviousBus\nclick Purchase\nclick Select\nwait 0.6\nload Garage\nwait 0.1");
        Assert.True(Shown("Bus 4(Clone)"));
        Assert.Equal("Paint 7", Paint);
        Type("click TexThree\nwait 0.1");
        Assert.Equal("Paint 9", Paint);
        Play(Choose(1) + "\nload Garage\nwait 0.1");
        Assert.Null(Paint);
    }

    [Fact]
    public void GaragePanelsSwitch()
    {
        Play(Menu + "\nload Garage\nclick Engine");
        Assert.True(Shown("Engine Panel"));
        Assert.False(Shown("Suspension Panel") || Shown("Vinyls Panel"));
        // "Vinayals" is the button's name as it stands.
        Type("click Vinayals");
        Assert.True(Shown("Vinyls Panel"));
        Type("click Suspension");
        Assert.True(Shown("Suspension Panel"));
        Assert.False(Shown("Engine Panel") || Shown("Vinyls Panel"));
    }

    [Fact]
    public void GarageUpgradesAreBoughtWithTheCashTheShowroomAndMenuShow()
    {
        // Two ads give 1000, and one suspension step costs 300, leaving 700. COM01 rises by 0.1
        // while the bar reads 0.2.
        Play(Showroom + "\n" + Repeat("click ViewAd", 2) + "\nload Garage\nwait 0.1\nclick SuspensionUpgrade\nwait 0.1");
        Assert.Equal("700", Get<Text>("Coins").text);
        Assert.Equal(0.1f, PlayerPrefs.GetFloat("COM01"), 3);
        Assert.Equal(0.2f, Get<Image>("Suspension Bar").fillAmount, 3);
        Type("load CarSelection\nwait 0.1");
        Assert.Equal(":   700", Get<Text>("Cash").text);
        Type("load mainMenu\nwait 0.1");
        Assert.Equal(":   700", Get<Text>("Cash").text);
    }

    [Fact]
    public void GarageUpgradesStopAtTheirCapsOrWithoutMoreThan300Coins()
    {
        // Ten ads give 5000. Three engine steps reach eng01 1500 and a full bar. The fourth click
        // hides the button without charging, so 5000 - 3 × 300 = 4100.
        Play(Showroom + "\n" + Repeat("click ViewAd", 10) + "\nload Garage\nwait 0.1\nclick Engine\n" + Repeat("click EngineUpgrade", 3));
        Assert.Equal(1500f, PlayerPrefs.GetFloat("eng01"));
        Assert.Equal(1f, Get<Image>("Engine Bar").fillAmount);
        Assert.True(Shown("Engine Upgrade Button"));
        Type("click EngineUpgrade\nwait 0.1");
        Assert.False(Shown("Engine Upgrade Button"));
        Assert.Equal(4100f, PlayerPrefs.GetFloat("TotalMoney"));
        // From 1000, three suspension steps leave 100, which is under the 300 price, so the fourth
        // click hides the button and the money stays the same.
        Play(Showroom + "\n" + Repeat("click ViewAd", 2) + "\nload Garage\nwait 0.1\n" + Repeat("click SuspensionUpgrade", 3));
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("COM01"), 3);
        Assert.True(Shown("Suspension Upgrade Button"));
        Type("click SuspensionUpgrade\nwait 0.1");
        Assert.False(Shown("Suspension Upgrade Button"));
        Assert.Equal(100f, PlayerPrefs.GetFloat("TotalMoney"));
    }

    [Theory]
    [InlineData("Ready", "modeSelection")]
    [InlineData("Back", "Classic Menu")]
    public void GarageLeavesForModeSelectionOrBack(string button, string scene)
    {
        Play(Menu + "\nload Garage\nclick " + button);
        Assert.Equal(scene, Scene);
    }

    [Fact]
    public void ClassicMenuShowsItsLoadingScreenThenTheMenuWithTheSelectedBus()
    {
        // Choose(2) buys and selects Bus 3. At 7.9 seconds the loading screen is still up, and by
        // 8.1 seconds the menu replaces it.
        Play(Choose(2) + "\nload Classic Menu\nwait 7.9");
        Assert.True(Shown("Loading Screen") && Shown("Bus 3(Clone)"));
        Assert.False(Shown("Menu"));
        Type("wait 0.2");
        Assert.True(Shown("Menu"));
        Assert.False(Shown("Loading Screen"));
        Type("click Play");
        Assert.Equal("modeSelection", Scene);
        Type("load Classic Menu\nclick SelectCar");
        Assert.Equal("CarSelection", Scene);
    }

    [Fact]
    public void ClassicCareerModeOpensTheLevelListRevealedByProgress()
    {
        // Only Level 01 is listed at first. Clicking the hidden Level02 stays in this scene.
        Play(Menu + "\nload Classic Mode Selection\nclick CareerMode\nwait 8.1");
        Assert.True(Shown("Level Panel") && Shown("Level 01"));
        Assert.False(Shown("Loading Screen") || Shown("Level 02"));
        Type("click Level02\nwait 0.1");
        Assert.Equal("Classic Mode Selection", Scene);
        // Finishing level 01 with a pickup and a dropoff reveals Level 02 but not Level 03.
        Type("click Level01\nwait 3.5\n" + Player.Pickup + "\n" + Player.Dropoff + "\nload Classic Mode Selection\nclick CareerMode\nwait 8.1");
        Assert.True(Shown("Level 02"));
        Assert.False(Shown("Level 03"));
        Type("click FreeMode");
        Assert.Equal("Free Roam", Scene);
        Type("load Classic Mode Selection\nclick Back");
        Assert.Equal("mainMenu", Scene);
    }
}
