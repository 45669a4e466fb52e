/*
 * Level 01 is played through scripted input, and the tests check the rules the game keeps in
 * career mode. They cover the saved bus and steering scheme, the bus frozen at pick and drop
 * points, the mission timer and its pay, and the collision gauge. They also cover pause, lights,
 * indicators and horn, the end-of-level buttons, and which ad lines reach the printed output. Each
 * test starts with Play, which returns that output, then sends more input with Type.
 * GameplayManager.instance and SoundManager.instance are read directly for state that no visible
 * object shows.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Player;

public class LevelTests
{
    static GameplayManager Gameplay => GameplayManager.instance;
    /// <summary>
    /// Reads the constraints on the Rigidbody of "Bus n", so that freezes can be compared against
    /// RigidbodyConstraints values.
    /// </summary>
    static RigidbodyConstraints Bus(int n) => Get<Rigidbody>("Bus " + n).constraints;

    [Fact]
    public void TheChosenBusDrivesWithTheSavedSchemeAfterLoading()
    {
        // The steering-wheel scheme is saved from the controller options, then two ads pay for the
        // second bus before it is bought and selected. The last waits give 0.6 + 2.5 = 3.1 s after
        // Level01 is clicked.
        Play(Menu + "\nclick ControllerOptions\nclick SteerringControl\nclick PlayButton\nwait 0.6\n" + Repeat("click ViewAd", 2)
            + "\nclick NextBus\nclick Purchase\nclick Select\nwait 0.6\nclick careerMode\nwait 0.6\nclick Level01\nwait 0.6\nwait 2.5");
        // At 3.1 s the loading panel has had no trigger yet. After 0.6 s more, at 3.7 s, it must
        // have been told to hide.
        Assert.Null(Trigger("loadingScreenPanel"));
        Type("wait 0.6");
        Assert.Equal("Hide Loading", Trigger("loadingScreenPanel"));
        Assert.False(Shown("Bus 1"));
        Assert.True(Get<RCCCarControllerV2>("Bus 2").steeringWheelControl);
        Assert.False(Get<RCCCarControllerV2>("Bus 2").useAccelerometerForSteer);
        Assert.Equal(4f, Get<RCCCarCamera>("RCCMainCamera").height);
    }

    [Fact]
    public void PickUpFreezesTheBusWhilePassengersBoardThenTheTimerRuns()
    {
        Play(Level1 + "\ndrive Pick Point");
        Assert.Equal(RigidbodyConstraints.FreezeAll, Bus(1));
        Assert.True(Shown("Pick Camera"));
        Assert.False(Shown("RCCMainCamera"));
        var start = GameObject.Find("Pick Camera").transform.position;
        Type("wait 1");
        Assert.NotEqual(start, GameObject.Find("Pick Camera").transform.position);
        Type("wait 6");
        // Shown is the predicate here. After 1 + 6 = 7 s at the pick point, none of the three
        // Alexis passengers may still be visible.
        Assert.DoesNotContain(new[] { "Alexis", "Alexis (1)", "Alexis (2)" }, Shown);
        Assert.Equal(0, Gameplay.passengerCount);
        Assert.True(Gameplay.MissionOn);
        Assert.Equal(RigidbodyConstraints.None, Bus(1));
        Assert.True(Shown("RCCMainCamera"));
    }

    [Fact]
    public void FiveSecondsAfterArrivingTheBusIsFreeEvenWithAPassengerStillWalking()
    {
        // At 4.9 s the bus is still frozen, and at 5.1 s it is free even though "Alexis (2)" is
        // still walking.
        Play(Level1 + "\ndrive Pick Point\nwait 4.9");
        Assert.Equal(RigidbodyConstraints.FreezeAll, Bus(1));
        Type("wait 0.2");
        Assert.True(Shown("Alexis (2)"));
        Assert.True(Shown("RCCMainCamera"));
        Assert.False(Shown("Pick Camera"));
        Assert.Equal(RigidbodyConstraints.None, Bus(1));
    }

    [Fact]
    public void TheTimerCountsDownAsMinutesAndSecondsAndFailsAtZeroWithFailAdsOnce()
    {
        Play(Level1 + "\n" + Pickup + "\nwait 30");
        // 30 s after pickup the timer reads one minute plus a single-digit second. The 75 s that
        // follow therefore pass zero.
        Assert.Matches(new Regex(@"^1:0\d$"), Get<Text>("Timer").text);
        var output = Type("wait 75");
        Assert.True(Gameplay.isMissionFailed);
        Assert.True(Shown("Fail Panel"));
        // Exactly one interstitial line is expected, although the failed state lasts for many more
        // frames.
        Assert.Single(Regex.Matches(output, "Ad: Heyzap interstitial"));
        Assert.Contains("Ad: AdMob banner MediumRectangle at MIDDLE_LEFT", output);
    }

    [Fact]
    public void FailAdsTakeTurnsAcrossLevels()
    {
        Play(Level1 + "\n" + Pickup + "\nwait 105");
        // A restart waits 3.5 s before pickup. The second failure must show a different ad from
        // the first, and afterwards failEnum rests on Admob.
        var second = Type("click RestartGame\nwait 3.5\n" + Pickup + "\nwait 105");
        Assert.Contains("Ad: Unity Ads video", second);
        Assert.DoesNotContain("Ad: Heyzap interstitial", second);
        Assert.Equal(FailEnum.Admob, SoundManager.instance.failEnum);
    }

    [Fact]
    public void DropOffFreezesTheBusStopsTheTimerAndReleasesPassengersTwoSecondsApart()
    {
        Play(Level1 + "\n" + Pickup + "\ndrive Drop Point\nwait 0.1");
        var timer = Get<Text>("Timer").text;
        Assert.Equal(RigidbodyConstraints.FreezeAll, Bus(1));
        Assert.True(Shown("Drop Camera"));
        Assert.False(Gameplay.MissionOn);
        Assert.True(Shown("Alexis"));
        Assert.False(Shown("Alexis (1)"));
        // The passengers leave 2 s apart: Alexis at once, Alexis (1) after 2 s, and Alexis (2)
        // after 4 s.
        Type("wait 2");
        Assert.True(Shown("Alexis (1)"));
        Assert.False(Shown("Alexis (2)"));
        Type("wait 2");
        Assert.True(Shown("Alexis (2)"));
        Assert.Equal(GameObject.Find("Drop 2").transform.position, GameObject.Find("Drop Target").transform.position);
        // The timer text is the same after 4 s, so the countdown stopped at drop-off.
        Assert.Equal(timer, Get<Text>("Timer").text);
    }

    [Fact]
    public void TheThirdArrivalCompletesTheMissionPaysOnceAndUnlocksTheNextLevel()
    {
        var output = Play(Level1 + "\n" + Pickup + "\n" + Dropoff);
        Assert.True(Shown("Complete Panel"));
        var paid = PlayerPrefs.GetFloat("TotalMoney");
        Assert.Equal("CASH EARNED : $ " + paid, Get<Text>("Cash Earned").text);
        Assert.Equal(1, PlayerPrefs.GetInt("Level01"));
        Assert.Equal(0, PlayerPrefs.GetInt("Level02"));
        Assert.Contains("Ad: Unity Ads video", output);
        Type("wait 5");
        // Five seconds with the complete panel up must not pay again.
        Assert.Equal(paid, PlayerPrefs.GetFloat("TotalMoney"));
    }

    [Fact]
    public void ASlowerMissionPaysLess()
    {
        Play(Level1 + "\n" + Pickup + "\n" + Dropoff);
        var fast = PlayerPrefs.GetFloat("TotalMoney");
        Type("click RestartGame\nwait 3.5\n" + Pickup + "\nwait 20\n" + Dropoff);
        var slow = PlayerPrefs.GetFloat("TotalMoney") - fast;
        // A fast run pays between 470 and 490. A run 20 s slower pays 20 less, rounded to one
        // decimal, so 480 would become 460.0.
        Assert.InRange(fast, 470, 490);
        Assert.Equal(fast - 20, slow, 1);
    }

    [Fact]
    public void EachObstacleHitFillsTheGaugeByAFifthAndANewLevelStartsEmpty()
    {
        Play(Level1 + "\ndrive Obstacle\nwait 0.1");
        // Engine sends an enter message only for a pair that was not overlapping the frame before.
        // The bus must therefore leave the obstacle between hits, and two hits give 0.4.
        Assert.Equal(0.2f, Get<Image>("Collision Gauge").fillAmount, 3);
        Type("drive Drop 2\ndrive Obstacle\nwait 0.1");
        Assert.Equal(0.4f, Get<Image>("Collision Gauge").fillAmount, 3);
        Type("click RestartGame\nwait 3.5");
        Assert.Equal(0f, Get<Image>("Collision Gauge").fillAmount);
    }

    [Fact]
    public void PauseTogglesThePanelAndTimeWithPauseAds()
    {
        var output = Play(Level1 + "\nclick Pause");
        Assert.True(Shown("Pause Panel"));
        // A timeScale of 0 makes Time.deltaTime 0, so scaled waits stand still while paused.
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("Ad: Unity Ads video", output);
        Assert.Equal(CompletePauseEnum.Hayzap, SoundManager.instance.CompletePauseEnum);
        Type("click Pause");
        Assert.Equal(1f, Time.timeScale);
        // After unpausing, the panel is first told to hide, and it is gone 0.5 s later.
        Assert.Equal("Hide Pause", Trigger("Pause Panel"));
        Type("wait 0.5");
        Assert.False(Shown("Pause Panel"));
    }

    [Fact]
    public void LightsIndicatorsAndHorn()
    {
        Play(Level1 + "\nclick HeadLight");
        Assert.True(Get<Light>("Headlight L").enabled && Get<Light>("Headlight R").enabled);
        Type("click HeadLight\nclick leftIndicaors");
        Assert.False(Get<Light>("Headlight L").enabled);
        bool left = false, right = false, dark = false;
        // 45 steps of 0.033 s cover about 1.49 s. That is long enough to see the left indicator
        // both lit with its sound and dark without it, while the right indicator stays off.
        for (int i = 0; i < 45; i++)
        {
            Type("wait 0.033");
            left |= Get<Light>("Left Indicator").enabled && Shown("Indicator Sound");
            right |= Get<Light>("Right Indicator").enabled;
            dark |= !Get<Light>("Left Indicator").enabled && !Shown("Indicator Sound");
        }
        Assert.True(left && dark && !right);
        Type("click rightIndicatorss");
        Assert.False(Gameplay.isLeft);
        Type("wait 1\nclick Horn");
        Assert.True(Shown("Horn Sound"));
        // The horn sound is shown after the click and gone 0.8 s later.
        Type("wait 0.8");
        Assert.False(Shown("Horn Sound"));
    }

    [Theory]
    [InlineData("RestartGame", "01")]
    [InlineData("next", "LevelSelection")]
    [InlineData("mainMenu", "mainMenu")]
    public void EndOfLevelButtons(string button, string scene)
    {
        // Each button leads to its scene: RestartGame reloads "01", next opens LevelSelection and
        // mainMenu returns to the menu.
        Play(Level1 + "\ndrive Obstacle\nclick " + button + "\nwait 0.1");
        Assert.Equal(scene, Scene);
    }

    [Fact]
    public void DrivingIntoTheFailZoneStopsTimeAndShowsTheFailPanel()
    {
        Play(Level1 + "\ndrive Fail Zone");
        // Unlike a timed-out mission, the fail zone also sets timeScale to 0.
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Shown("Fail Panel"));
    }

    [Fact]
    public void WithAdsOffNoAdIsAskedForInALevel()
    {
        // Two ads are watched in the showroom and RemoveAdsNow is clicked from the menu. After
        // that, a whole level, including pausing twice, must print no "Ad:" line.
        Play(Showroom + "\n" + Repeat("click ViewAd", 2) + "\nload mainMenu\nwait 0.1\nclick RemoveAdsNow");
        var output = Type("load 01\nwait 3.5\nclick Pause\nclick Pause\n" + Pickup + "\n" + Dropoff);
        Assert.True(Shown("Complete Panel"));
        Assert.DoesNotContain("Ad:", output);
    }
}
