// Playing a level, the hint and the tutorial.
using UnityEngine;
using Xunit;

public class LevelTests
{
    [Fact]
    public void RemovingThePiecesBreaksTheJewelsWinsAndUnlocks()
    {
        using Play p = new Play().ToLevel(1);
        // Empties the recorded lines, so the later checks on them cover only what follows.
        p.Lines.Clear();
        p.TapOn("NDisRec");
        p.Do("wait 1");
        Assert.Null(Play.Find("NDisRec"));
        Assert.True(Play.Find("jewel1").transform.position.y < 90);
        // The flying gem leaves from where the jewels broke and arcs up to the pocket, no jump.
        Vector3? last = null;
        float jump = 0;
        // 180 steps of 0.034 s follow the gem for about 6 s; jump keeps the largest move between
        // two sampled positions.
        for (int frame = 0; frame < 180; frame++)
        {
            p.Do("wait 0.034");
            GameObject fly = Play.Find("FlyObj(Clone)");
            if (fly == null)
                continue;
            if (last != null)
                jump = System.Math.Max(jump, Vector2.Distance(fly.transform.position, last.Value));
            last = fly.transform.position;
        }
        // At least one move of 1 unit shows the gem moved; no move over 20 units shows it never
        // leapt.
        Assert.InRange(jump, 1, 20);
        // The last position seen must lie within 20 units of (-150, 240).
        Assert.InRange(Vector2.Distance(last.Value, new Vector2(-150, 240)), 0, 20);
        p.Saw("sound play jewelscollidog", "sound play jewelsflyog", "sound play flypocketog");
        Assert.Equal(1, p.Count("sound play jewelscollidog"));
        Assert.Null(Play.Find("jewel1"));
        Assert.Null(Play.Find("jewel2"));
        Assert.NotNull(Play.Find("Light(Clone)"));
        Assert.DoesNotContain("scene over", p.Lines);

        p.TapOn("NDisRec1");
        p.Do("wait 1");
        p.Saw("log Game over Reason is0", "sound pause menubgog", "android EndAd", "scene over");
        // Winning gives 3 stars; State is 1 at indices 1, 2 and 3 and 0 at 4 and 5.
        Assert.Equal(3, p.Data.LD[0].Star);
        for (int i = 1; i < 6; i++)
            Assert.Equal(i <= 3 ? 1 : 0, p.Data.LD[i].State);
        // The stars and the unlocked State must survive a restart.
        p.Restart();
        Assert.Equal(3, p.Data.LD[0].Star);
        Assert.Equal(1, p.Data.LD[3].State);
    }

    [Fact]
    public void StarsFollowTheTimeUsed()
    {
        using Play p = new Play().ToLevel(1);
        // Waiting 40 s before solving gives 2 stars; after the replay, waiting 75 s gives 1.
        p.Do("wait 40");
        p.TapOn("NDisRec");
        p.Do("wait 7");
        p.TapOn("NDisRec1");
        p.Do("wait 1");
        Assert.Equal(2, p.Data.LD[0].Star);
        p.TapOn("replay");
        p.Do("wait 1", "wait 75");
        p.TapOn("NDisRec");
        p.Do("wait 7");
        p.TapOn("NDisRec1");
        p.Do("wait 1");
        Assert.Equal(1, p.Data.LD[0].Star);
    }

    [Fact]
    public void AJewelOffScreenOrTheTimeRunningOutLoses()
    {
        using Play p = new Play().ToLevel(1);
        // Preset to 2, so the check that a loss sets it to 0 can fail.
        p.Data.LD[0].Star = 2;
        p.TapOn("NDisRec1");
        // The loss must come between 6 and 9 s after the tap.
        p.Do("wait 6");
        Assert.DoesNotContain("scene over", p.Lines);
        p.Do("wait 3");
        p.Saw("log Game over Reason is2", "scene over");
        Assert.Equal(0, p.Data.LD[0].Star);
        Assert.Equal(0, p.Data.LD[3].State);

        p.TapOn("replay");
        p.Do("wait 1");
        p.Lines.Clear();
        // No scene loads in the first 178 s after the replay; the timeout loss comes by 181 s.
        p.Do("wait 178");
        Assert.Empty(p.Lines.FindAll(l => l.StartsWith("scene")));
        p.Do("wait 3");
        p.Saw("log Game over Reason is3", "scene over");
    }

    [Fact]
    public void MenuButtonKeepsTheMusicAndReplayRestartsTheLevel()
    {
        using Play p = new Play().ToLevel(1);
        p.Lines.Clear();
        p.TapOn("replay");
        p.Do("wait 1");
        p.Saw("android EndAd", "scene Lev1", "android StartAd 1");
        Assert.NotNull(Play.Find("NDisRec"));
        p.TapOn("menu");
        p.Do("wait 1");
        p.Saw("sound play menubutog", "scene select");
        Assert.DoesNotContain("sound pause menubgog", p.Lines);
        Assert.True(p.Data.isPlaying("menubgog"));
    }

    [Fact]
    public void HeaderShowsTheLevelTheTimerShrinksAndTheBackgroundFollowsTheLevel()
    {
        using Play p = new Play().ToMenu();
        // Level index 11 with scene Lev12 shows the header digits 1 and 2.
        p.Data.SetCurrentLevel(11);
        Application.LoadLevel("Lev12");
        p.Do("wait 1");
        Assert.Equal("nums1_1", Play.Sprite(Play.Find("Num1")));
        Assert.Equal("nums1_2", Play.Sprite(Play.Find("Num2")));
        Assert.Equal("bg1", Play.Find("bg").renderer.material.mainTexture.name);
        // After 90 s in all, the fill's vertical scale must be close to a half.
        p.Do("wait 89");
        exSprite fill = (exSprite)Play.Find("fill").GetComponent(typeof(exSprite));
        Assert.InRange(fill.scale.y, 0.49f, 0.51f);

        p.Data.SetCurrentLevel(5);
        Application.LoadLevel("Lev6");
        p.Do("wait 1");
        Assert.Equal("bg2", Play.Find("bg").renderer.material.mainTexture.name);
    }

    [Fact]
    public void NarrowScreenHidesTheMenuButtonAndTakesTheOtherBanner()
    {
        using Play p = new Play(640).ToLevel(1);
        p.Saw("scene Lev1", "android StartAd 3");
        Assert.Null(Play.Find("menu"));
        Assert.Equal(-275, Play.Find("replay").transform.position.x);
    }

    [Fact]
    public void HintShowsFromTheSecondVisitBlinksOnATapAndFadesWhenAPieceGoes()
    {
        using Play p = new Play().ToLevel(1);
        // The hint button is missing on the first visit and shows after leaving for the menu and
        // coming back through Tile(1).
        Assert.Null(Play.Find("HintBut"));
        p.TapOn("menu");
        p.Do("wait 1");
        p.TapOn(Play.Tile(1));
        p.Do("wait 1");
        Assert.Null(Play.Find("hint1"));
        p.TapOn("HintBut");
        p.Do("wait 0.5");
        // The hint fades in: half visible at 0.5 s, full at 2 s, fading by 3.6 s; hint2 is showing
        // by 4.6 s.
        Assert.InRange(Play.Alpha(Play.Find("hint1")), 0.3f, 0.7f);
        Assert.NotNull(Play.Find("hintbg"));
        p.Do("wait 1.5");
        Assert.Equal(1, Play.Alpha(Play.Find("hint1")));
        p.Do("wait 1.6");
        Assert.True(Play.Alpha(Play.Find("hint1")) < 1);
        p.Do("wait 1");
        Assert.True(Play.Alpha(Play.Find("hint2")) > 0);

        p.TapOn("NDisRec");
        p.Do("wait 1");
        Assert.Null(Play.Find("hint1"));
        Assert.Null(Play.Find("hintbg"));
        // Once a piece is removed, the hint button is invisible and a tap on it brings no hint.
        Assert.Equal(0, Play.Alpha(Play.Find("HintBut")));
        p.TapOn("HintBut");
        p.Do("wait 1");
        Assert.Null(Play.Find("hint1"));
    }

    [Fact]
    public void TutorialPointersBobUntilTheFirstPieceGoesThenFadeOut()
    {
        using Play p = new Play().ToLevel(1);
        float low = 100, high = 0;
        // 180 frames of 0.034 s record the lowest and highest y of Help1, which must bob between
        // about 80 and 93.5.
        for (int i = 0; i < 180; i++)
        {
            p.Do("wait 0.034");
            low = System.Math.Min(low, Play.Find("Help1").transform.position.y);
            high = System.Math.Max(high, Play.Find("Help1").transform.position.y);
        }
        Assert.InRange(low, 79, 81);
        Assert.InRange(high, 93, 94);
        Assert.NotNull(Play.Find("Help2"));
        p.TapOn("NDisRec");
        p.Do("wait 0.5");
        Assert.InRange(Play.Alpha(Play.Find("Help1")), 0.3f, 0.7f);
        p.Do("wait 1");
        Assert.Null(Play.Find("Help1"));
        Assert.Null(Play.Find("Help2"));
    }
}
