// The level picker.
using UnityEngine;
using Xunit;

public class PickerTests
{
    static float Strip()
    {
        // Each page turn moves this x by 854, the default screen width in Play.
        return Play.Find("levels").transform.position.x;
    }

    [Fact]
    public void PickerPagesBySwipeAndArrowsIgnoresLockedTilesOpensLevelsAndGoesBack()
    {
        using Play p = new Play().ToMenu();
        p.TapOn("StartBut");
        // A leftward swipe of 120 from x 600 turns one page; each arrow turns one page back or
        // forth.
        p.Do("wait 1", "swipe 600 240 -120", "wait 1");
        Assert.Equal(-854, Strip());
        p.TapOn("LeftBut");
        p.Do("wait 1");
        Assert.Equal(0, Strip());
        p.TapOn("RightBut");
        p.Do("wait 1");
        Assert.Equal(-854, Strip());
        p.TapOn("LeftBut");
        p.Do("wait 1");

        p.Lines.Clear();
        // Tile 4 is locked on a first launch, so tapping it prints nothing.
        p.TapOn(Play.Tile(4));
        p.Do("wait 1");
        Assert.Empty(p.Lines);
        p.TapOn("Back");
        p.Do("wait 1");
        p.Saw("android EndAd", "scene start");

        p.TapOn("StartBut");
        p.Do("wait 1");
        // Tapping tile 3 plays the select sound and at once stores the zero-based current level 2
        // in Data and in PlayerPrefs; the Lev3 scene follows after the wait.
        p.TapOn(Play.Tile(3));
        p.Saw("sound play selectog");
        Assert.Equal(2, p.Data.GetCurrentLevel());
        Assert.Equal(2, PlayerPrefs.GetInt("CollederData_CurrentLevel"));
        p.Do("wait 1");
        p.Saw("scene Lev3");
    }

    [Fact]
    public void TilesShowTheirNumberAndStarsAndTheTotalHasThreeDigits()
    {
        using Play p = new Play().ToMenu();
        int[] stars = { 3, 2, 1, 3, 3 };
        for (int i = 0; i < stars.Length; i++)
        {
            p.Data.LD[i].Star = stars[i];
            p.Data.LD[i].State = 1;
        }
        p.TapOn("StartBut");
        p.Do("wait 1");
        // Open tiles show their number as two digits, so level 3 is nums3_0 then nums3_3, plus its
        // star count; locked tile 17 uses nums4_1, nums4_7 and star0.
        for (int level = 1; level <= 3; level++)
        {
            Transform tile = Play.Tile(level).transform;
            Assert.Equal("tile_open", Play.Sprite(tile.gameObject));
            Assert.Equal("nums3_0", Play.Sprite(tile.FindChild("Num1").gameObject));
            Assert.Equal("nums3_" + level, Play.Sprite(tile.FindChild("Num2").gameObject));
            Assert.Equal("star" + stars[level - 1], Play.Sprite(tile.FindChild("star").gameObject));
        }
        Transform locked = Play.Tile(17).transform;
        Assert.Equal("tile_lock", Play.Sprite(locked.gameObject));
        Assert.Equal("nums4_1", Play.Sprite(locked.FindChild("Num1").gameObject));
        Assert.Equal("nums4_7", Play.Sprite(locked.FindChild("Num2").gameObject));
        Assert.Equal("star0", Play.Sprite(locked.FindChild("star").gameObject));
        // The five star counts add up to 12, shown with three digits as 0, 1, 2.
        Assert.Equal(new[] { "nums2_0", "nums2_1", "nums2_2" },
            new[] { Play.Sprite(Play.Find("LNum1")), Play.Sprite(Play.Find("LNum2")), Play.Sprite(Play.Find("LNum3")) });
    }

    [Fact]
    public void StripStopsAtBothEndsAndTheArrowsFollowThePage()
    {
        using Play p = new Play().ToMenu();
        p.TapOn("StartBut");
        // On the first page a rightward swipe leaves the strip at 0, and no LeftBut exists there.
        p.Do("wait 1", "swipe 200 240 150", "wait 1");
        Assert.Equal(0, Strip());
        Assert.Null(Play.Find("LeftBut"));
        // Three left swipes reach the last page at -3 * 854, where RightBut is gone and a further
        // swipe leaves the strip unchanged.
        for (int page = 1; page <= 3; page++)
            p.Do("swipe 600 240 -120", "wait 1");
        Assert.Equal(-3 * 854, Strip());
        Assert.Null(Play.Find("RightBut"));
        Assert.NotNull(Play.Find("LeftBut"));
        p.Do("swipe 600 240 -150", "wait 1");
        Assert.Equal(-3 * 854, Strip());
    }

    [Fact]
    public void PickerOpensOnThePageOfTheCurrentLevel()
    {
        using Play p = new Play().ToMenu();
        // Current level 47 makes the picker open directly on the last page with only the left
        // arrow.
        p.Data.SetCurrentLevel(47);
        p.TapOn("StartBut");
        p.Do("wait 1");
        Assert.Equal(-3 * 854, Strip());
        Assert.NotNull(Play.Find("LeftBut"));
        Assert.Null(Play.Find("RightBut"));
    }
}
