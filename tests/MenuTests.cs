// The intro, the menu, its toggles, the help picture and kept progress.
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// On the first launch a tap two seconds in neither starts the menu nor shows a "tap" sign, so
    /// the intro cannot be skipped; 23 seconds in total let the whole intro play, with its sounds
    /// in this order, ending in the start scene.
    /// </summary>
    [Fact]
    public void FirstLaunchPlaysTheWholeIntroWithoutSkipThenLaterLaunchesSkipOnATap()
    {
        using Play p = new Play();
        p.Do("wait 2", "tap 427 240", "wait 10");
        Assert.DoesNotContain("scene start", p.Lines);
        Assert.Null(Play.Find("tap"));
        p.Do("wait 13");
        p.Saw("scene movie", "sound play scebgog", "sound play StepIn", "sound play GuiYI", "sound play Step",
            "sound stop Step", "sound play Door", "sound play mousedown", "sound play DoorOpenL", "sound play DoorOpen",
            "sound stop scebgog", "scene start");

        // Restart reuses the same data folder, so this is a later launch; Lines is cleared so that
        // only this launch's output is checked.
        p.Restart();
        p.Lines.Clear();
        bool shown = false, hidden = false;
        // Thirty frames of 0.034 seconds, about one second, sample the "tap" sign; it must be seen
        // both present and absent in that time to count as blinking.
        for (int frame = 0; frame < 30; frame++)
        {
            p.Do("wait 0.034");
            shown |= Play.Find("tap") != null;
            hidden |= Play.Find("tap") == null;
        }
        Assert.True(shown && hidden, "the tap sign blinks");
        // The skip tap stops the intro music and enters the start scene; GuiYI never plays, so the
        // intro was cut before that sound.
        p.Do("tap 427 240", "wait 1");
        p.Saw("sound stop scebgog", "scene start");
        Assert.DoesNotContain("sound play GuiYI", p.Lines);
    }

    [Fact]
    public void MenuFadesInOpensHelpAndBackAndCallsThePhone()
    {
        using Play p = new Play().ToMenu();
        p.Saw("scene start", "android StartAd 2", "sound play menubgog");
        // Two seconds after reaching the menu the white cover "bgwhite" has faded out and is gone.
        p.Do("wait 2");
        Assert.Null(Play.Find("bgwhite"));

        // Help and back each take 1.5 seconds; help brings the picture "Intro" to full opacity and
        // swaps StartBut for BackBut, and back reverses both.
        p.TapOn("HelpBut");
        p.Do("wait 1.5");
        Assert.Equal(1, Play.Alpha(Play.Find("Intro")));
        Assert.NotNull(Play.Find("BackBut"));
        Assert.Null(Play.Find("StartBut"));
        p.TapOn("BackBut");
        p.Do("wait 1.5");
        Assert.Null(Play.Find("Intro"));
        Assert.Null(Play.Find("BackBut"));
        Assert.Equal(1, Play.Alpha(Play.Find("StartBut")));

        // Each tap plays the menu click and sends its own android call; StartBut also ends the
        // banner and moves to the select scene.
        p.Lines.Clear();
        p.TapOn("ShareBut");
        p.TapOn("MoreBut");
        p.TapOn("ExitBut");
        p.TapOn("StartBut");
        p.Do("wait 1");
        p.Saw("sound play menubutog", "android ShareApp", "android gaShowMoreGame", "android adsplashActivty",
            "android EndAd", "scene select");

        // Help opened while the white cover is still fading takes the cover away.
        p.Restart();
        // The 0.5-second waits keep the cover on screen when help is tapped; "tap 1 1" is the same
        // skip tap that Play.ToMenu sends.
        p.Do("wait 0.5", "tap 1 1", "wait 0.5");
        Assert.NotNull(Play.Find("bgwhite"));
        p.TapOn("HelpBut");
        p.Do("wait 1.5");
        Assert.Null(Play.Find("bgwhite"));
        Assert.Equal(1, Play.Alpha(Play.Find("Intro")));
    }

    [Fact]
    public void NarrowScreenMovesTheButtonsInAndTakesTheOtherBanner()
    {
        using Play p = new Play(640).ToMenu();
        // At width 640 the banner call carries 4 instead of 2, and the buttons sit at ±223 on x,
        // with BackBut at (223, -120) once help has faded in.
        Assert.Contains("android StartAd 4", p.Lines);
        Assert.Equal(-223, Play.Find("ShareBut").transform.position.x);
        Assert.Equal(223, Play.Find("ExitBut").transform.position.x);
        Assert.Equal(200, Play.Find("ShareBut").transform.position.y);
        p.TapOn("HelpBut");
        p.Do("wait 1.5");
        Assert.Equal(new Vector3(223, -120, 0), Play.Find("BackBut").transform.position);
    }

    [Fact]
    public void MusicToggleStopsAndStartsTheMenuMusicAndIsSaved()
    {
        using Play p = new Play().ToMenu();
        // Music off stops the menu music, shows the off sprite and stores 0 in Data.music, which
        // survives a restart, so the next menu entry plays no music; turning it on again restarts
        // the music and stores 1.
        p.TapOn("MusicBut");
        Assert.Contains("sound stop menubgog", p.Lines);
        Assert.Equal("music_off", Play.Sprite(Play.Find("MusicBut")));
        p.Restart();
        Assert.Equal(0, p.Data.music);
        p.Lines.Clear();
        p.ToMenu();
        Assert.DoesNotContain("sound play menubgog", p.Lines);
        Assert.Equal("music_off", Play.Sprite(Play.Find("MusicBut")));

        p.TapOn("MusicBut");
        Assert.Contains("sound play menubgog", p.Lines);
        p.Restart();
        Assert.Equal(1, p.Data.music);
    }

    [Fact]
    public void SoundToggleSilencesTheEffectsAndIsSaved()
    {
        using Play p = new Play().ToMenu();
        // With sound off the share tap prints only its android call; comparing the whole list
        // proves the click sound is missing, and a later restart reads 0 back.
        p.TapOn("SoundBut");
        p.Lines.Clear();
        p.TapOn("ShareBut");
        Assert.Equal(new[] { "android ShareApp" }, p.Lines);
        p.Restart();
        Assert.Equal(0, p.Data.sound);
        p.ToMenu();
        Assert.Equal("sound_off", Play.Sprite(Play.Find("SoundBut")));
        p.TapOn("SoundBut");
        p.Lines.Clear();
        p.TapOn("ShareBut");
        Assert.Contains("sound play menubutog", p.Lines);
        p.Restart();
        Assert.Equal(1, p.Data.sound);
    }

    [Fact]
    public void HelpPictureIsFetchedOnceThenReadFromTheDevice()
    {
        // Binding port 0 on loopback yields a free port, released again; nothing listens there
        // until server.Start, so the first fetch fails.
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        string url = "http://127.0.0.1:" + port + "/help.png";
        byte[] png = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0, 0, 0, 13, 0x49, 0x48, 0x44, 0x52, 0, 0, 1, 44, 0, 0, 0, 200, 8, 6, 0, 0, 0 };
        int requests = 0;
        using HttpListener server = new HttpListener();
        server.Prefixes.Add("http://127.0.0.1:" + port + "/");

        // A failed first fetch keeps nothing, so the next launch asks again.
        using Play p = new Play(helpUrl: url).ToMenu();
        p.TapOn("HelpBut");
        p.Do("wait 1.5");
        // The failed fetch is attempted exactly once and leaves no bomb_expert.png in the data
        // folder.
        Assert.Equal(1, p.Count("www " + url));
        Assert.False(File.Exists(Path.Combine(p.Dir, "bomb_expert.png")));
        p.Restart();
        p.ToMenu();
        p.Lines.Clear();

        server.Start();
        // The server answers every request with the same bytes and counts them; GetContext throws
        // once the using block closes the listener, ending the thread.
        new Thread(() =>
        {
            while (server.IsListening)
            {
                try
                {
                    HttpListenerContext c = server.GetContext();
                    Interlocked.Increment(ref requests);
                    c.Response.OutputStream.Write(png, 0, png.Length);
                    c.Response.Close();
                }
                catch (HttpListenerException)
                {
                    return;
                }
            }
        }) { IsBackground = true }.Start();

        // Lines is cleared only once before the loop, so a count of one on the second pass, with
        // requests still at one, means the second launch read the saved file instead of fetching.
        for (int launch = 0; launch < 2; launch++)
        {
            p.TapOn("HelpBut");
            p.Do("wait 1.5");
            exSprite picture = (exSprite)Play.Find("Intro").GetComponent(typeof(exSprite));
            Assert.Equal(300, picture.width);
            Assert.Equal(200, picture.height);
            Assert.Equal(1, p.Count("www " + url));
            Assert.Equal(1, requests);
            Assert.Equal(png, File.ReadAllBytes(Path.Combine(p.Dir, "bomb_expert.png")));
            p.Restart();
            p.ToMenu();
        }
    }

    [Fact]
    public void FirstLaunchOpensThreeLevelsAndProgressIsReadBackAfterARestart()
    {
        using Play p = new Play();
        // A new data folder opens exactly the first three levels and keeps all others locked.
        for (int i = 0; i < p.Data.MaxLevel; i++)
            Assert.Equal(i < 3 ? 1 : 0, p.Data.LD[i].State);
        p.ToLevel(2);
        // After opening Lev2 the current level reads 1, so it is stored zero-based; the star saved
        // through SaveData(0) survives the restart, and level 4 stays locked.
        Assert.Contains("scene Lev2", p.Lines);
        p.Data.LD[0].Star = 2;
        p.Data.SaveData(0);
        p.Restart();
        Assert.Equal(1, p.Data.GetCurrentLevel());
        Assert.Equal(2, p.Data.LD[0].Star);
        Assert.Equal(1, p.Data.LD[2].State);
        Assert.Equal(0, p.Data.LD[3].State);
    }
}
