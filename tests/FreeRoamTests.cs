using UnityEngine;
using Xunit;
using static Player;

public class FreeRoamTests
{
    const string FreeRoam = "\nclick Select\nwait 0.6\nclick FreeMode\nwait 0.6";

    // Buys the bus at that showroom index (prices 1000, 2000, 3000) and drives it in Free Roam.
    static void ChooseAndRoam(int index) =>
        Play(Showroom + "\n" + Repeat("click ViewAd", 2 * index) + "\n" + Repeat("click NextBus", index) + "\nclick Purchase" + FreeRoam);

    [Theory]
    [InlineData(2)]
    [InlineData(3)]
    public void TheChosenBusAndItsCameraAreSwitchedOn(int index)
    {
        ChooseAndRoam(index);
        Assert.Equal("Free Roam", Scene);
        Assert.True(Shown("Bus " + (index + 1)) && Shown("Bus " + (index + 1) + " Camera"));
        Assert.False(Shown("Bus 1"));
    }

    [Fact]
    public void TheCentreOfMassFollowsTheChosenBusSuspension()
    {
        Play(Showroom + "\n" + Repeat("click ViewAd", 6) + "\nclick NextBus\nclick NextBus\nclick Purchase\nclick Select\nwait 0.6"
            + "\nload Garage\nwait 0.1\nclick SuspensionUpgrade\nload Free Roam\nwait 0.1");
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
        Assert.Contains("held", Type("drive Pick Point"));
        Type("move Door to Bus Stop");
        Assert.Equal(RigidbodyConstraints.None, Get<Rigidbody>("Bus 1").constraints);
        Assert.True(Shown("MiniMap Camera"));
        Assert.False(Shown("Bus Stop") || Shown("Stop Camera"));
    }

    [Fact]
    public void ThePickPointHoldsItsBusForFiveSeconds()
    {
        Play(Showroom + FreeRoam + "\ndrive Pick Point\nwait 4.9");
        Assert.Equal(RigidbodyConstraints.FreezeAll, Get<Rigidbody>("Bus 1").constraints);
        Type("wait 0.2");
        Assert.Equal(RigidbodyConstraints.None, Get<Rigidbody>("Bus 1").constraints);
    }
}
