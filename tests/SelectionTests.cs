/*
 * Checks the mode selection and level selection scenes. Their buttons set the Black BG trigger and
 * load the target scene after 0.6 seconds. Level locks are read from the Level images' sprite
 * names.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Player;

public class SelectionTests
{
    [Theory]
    [InlineData("careerMode", "LevelSelection")]
    [InlineData("FreeMode", "Free Roam")]
    [InlineData("Back", "mainMenu")]
    public void ModeButtonsFadeThenLoadTheirScene(string button, string scene)
    {
        Play(Menu + "\nload modeSelection\nclick " + button);
        Assert.Equal("Hide Mode Selection", Trigger("Black BG"));
        Type("wait 0.6");
        Assert.Equal(scene, Scene);
    }

    [Fact]
    public void LevelsOpenOnlyOnceThePreviousIsFinished()
    {
        // A locked level shows Error Text and does not load. The text is gone within 3.6 seconds.
        Play(Menu + "\nload LevelSelection\nwait 0.1\nclick Level02");
        Assert.Equal("Level 02 Locked", Get<Image>("Level 02").sprite.name);
        Assert.True(Shown("Error Text"));
        Type("wait 0.6");
        Assert.Equal("LevelSelection", Scene);
        Type("wait 3");
        Assert.False(Shown("Error Text"));
        Type("click Level01\nwait 0.6");
        Assert.Equal("01", Scene);
        // Finishing level 01 and pressing next returns to level selection with exactly one more
        // level unlocked.
        Type("wait 3.5\n" + Pickup + "\n" + Dropoff + "\nclick next\nwait 0.1");
        Assert.Equal("LevelSelection", Scene);
        Assert.Equal("Level 02 Unlocked", Get<Image>("Level 02").sprite.name);
        Assert.Equal("Level 03 Locked", Get<Image>("Level 03").sprite.name);
        Type("click Level02\nwait 0.6");
        Assert.Equal("02", Scene);
    }

    [Theory]
    [InlineData("MenuMain", "mainMenu")]
    [InlineData("GoToGarage", "CarSelection")]
    public void LevelSelectionLeadsBackToTheMenuAndTheShowroom(string button, string scene)
    {
        // Both buttons fade for 0.6 seconds before their scene loads.
        Play(Menu + "\nload LevelSelection\nclick " + button + "\nwait 0.6");
        Assert.Equal(scene, Scene);
    }
}
