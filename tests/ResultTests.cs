// The result screen.
using UnityEngine;
using Xunit;

public class ResultTests
{
    static bool[] Stars()
    {
        // One flag per star object, true where it exists.
        return new[] { Play.Find("Star1") != null, Play.Find("Star2") != null, Play.Find("Star3") != null };
    }

    [Fact]
    public void StarsAppearOneAfterAnotherAfterAWinAndReplayPlaysTheLevelAgain()
    {
        using Play p = new Play().ToLevel(1);
        // Tapping NDisRec and, seven seconds later, NDisRec1 leads to the "over" scene, where the
        // stars then appear one per half second.
        p.TapOn("NDisRec");
        p.Do("wait 7");
        p.TapOn("NDisRec1");
        p.Do("wait 0.5");
        Assert.Equal("over", Application.loadedLevelName);
        Assert.Equal(new[] { true, false, false }, Stars());
        p.Do("wait 0.5");
        Assert.Equal(new[] { true, true, false }, Stars());
        p.Do("wait 0.5");
        Assert.Equal(new[] { true, true, true }, Stars());
        p.Lines.Clear();
        p.TapOn("replay");
        p.Do("wait 1");
        p.Saw("sound play menubutog", "scene Lev1");
    }

    [Fact]
    public void StarsFollowTheSavedCountAndOnlyTheButtonsLeave()
    {
        using Play p = new Play().ToMenu();
        // Current level 1 is Lev2 zero-based, so the result screen shows LD[1]'s saved stars, and
        // replay reloads Lev2.
        p.Data.SetCurrentLevel(1);
        p.Data.LD[1].Star = 1;
        Application.LoadLevel("over");
        p.Do("wait 2");
        Assert.Equal(new[] { true, false, false }, Stars());

        p.Data.LD[1].Star = 0;
        Application.LoadLevel("over");
        p.Do("wait 2");
        Assert.Equal(new[] { false, false, false }, Stars());
        p.Lines.Clear();
        // A tap away from the buttons prints nothing; only replay and menu leave the screen, the
        // latter to the select scene.
        p.Do("tap 427 400", "wait 1");
        Assert.Empty(p.Lines);
        p.TapOn("replay");
        p.Do("wait 1");
        p.Saw("sound play menubutog", "scene Lev2");
        Application.LoadLevel("over");
        p.Do("wait 1");
        p.TapOn("menu");
        p.Do("wait 1");
        p.Saw("sound play menubutog", "scene select");
    }
}
