/*
 * Scripts of clicks, waits, scene loads and drives are passed to Play and then Type, and the tests
 * check free-roam mode afterwards. They cover which bus and camera are shown, the centre of mass
 * taken from a saved suspension value, the paint buttons, and how the bus stop and pick point
 * freeze the bus's Rigidbody.
 */
using UnityEngine;
using Xunit;
using static Player;

public class FreeRoamTests
{
    /// <summary>
    /// Each 0.6 s wait is 18 frames of the fixed 1/30 s step.
    /// </summary>
    const string FreeRoam = "\nclick Select\nwait 0.6\nclick FreeMode\nwait 0.6";

    [Theory]
    [InlineData(2)]
    [InlineData(3)]
    public void TheChosenBusAndItsCameraAreSwitchedOn(int index)
    {
        // An index of 2 must show "Bus 3" and "Bus 3 Camera", so the index counts from zero.
        Play(Choose(index) + "\nclick FreeMode\nwait 0.6");
        Assert.Equal("Free Roam", Scene);
        Assert.True(Shown("Bus " + (index + 1)) && Shown("Bus " + (index + 1) + " Camera"));
        Assert.False(Shown("Bus 1"));
    }

    [Fact]
    public void TheCentreOfMassFollowsTheChosenBusSuspension()
    {
        Play(Choose(2, spareAds: 2) + "\nload Garage\nwait 0.1\nclick SuspensionUpgrade\nload Free Roam\nwait 0.1");
        // Bus index 2 reads the key "COM03". One suspension upgrade, bought with the two spare
        // ads, should leave 0.1 there and on the COM object.
        Assert.Equal(0.1f, PlayerPrefs.GetFloat("COM03"), 3);
        Assert.Equal(0.1f, GameObject.Find("COM").transform.localPosition.y, 3);
    }

    [Fact]
    public void PaintButtonsPaintTheBus()
    {
        Play(Showroom + FreeRoam + "\nclick TexTwo");
        Assert.Equal("Paint Blue", GameObject.Find("Bus 1").GetComponentInChildren<Renderer>().material.mainTexture.name);
        Type("click TexThree");
        Assert.Equal("Paint Green", GameObject.Find("Bus 1").GetComponentInChildren<Renderer>().material.mainTexture.name);
    }

    [Fact]
    public void TheBusStopHoldsTheBusUntilItsDoorArrives()
    {
        Play(Showroom + FreeRoam + "\ndrive Bus Stop");
        Assert.Equal(RigidbodyConstraints.FreezePosition, Get<Rigidbody>("Bus 1").constraints);
        Assert.True(Shown("Stop Camera"));
        Assert.False(Shown("MiniMap Camera") || Shown("Stop Marker"));
        // While the bus stop holds the bus, a drive to the pick point only answers with a line
        // containing "held".
        Assert.Contains("held", Type("drive Pick Point"));
        Type("move Door to Bus Stop");
        Assert.Equal(RigidbodyConstraints.None, Get<Rigidbody>("Bus 1").constraints);
        Assert.True(Shown("MiniMap Camera"));
        Assert.False(Shown("Bus Stop") || Shown("Stop Camera"));
    }

    [Fact]
    public void ThePickPointHoldsItsBusForFiveSeconds()
    {
        // 4.9 s and then 0.2 s more lands on either side of the five-second hold, at 5.1 s in all.
        Play(Showroom + FreeRoam + "\ndrive Pick Point\nwait 4.9");
        Assert.Equal(RigidbodyConstraints.FreezeAll, Get<Rigidbody>("Bus 1").constraints);
        Type("wait 0.2");
        Assert.Equal(RigidbodyConstraints.None, Get<Rigidbody>("Bus 1").constraints);
    }
}
