// The host's scenes: builds in code only the objects and inspector values that the game's scripts
// look up, with blank placeholder art (sprites are names in one atlas, textures are 1x1).
using UnityEngine;

/// <summary>
/// Sprite indices are positions in one shared atlas, handed out the first time each name is seen,
/// so a name's index depends on which scenes were built before it.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Each name becomes one AudioData entry in ManData.AudioList, keyed by AudioName; OverObj, for
    /// example, asks ManData to play "menubutog".
    /// </summary>
    static readonly string[] sounds = { "menubgog", "menubutog", "selectog", "waterog", "flypocketog", "jewelscollidog",
        "jewelsflyog", "scebgog", "StepIn", "GuiYI", "Step", "Door", "mousedown", "DoorOpenL", "DoorOpen" };
    /// <summary>
    /// Shared by every scene and rebuilt by each Register call; Host.Show maps an exSprite's index
    /// back to a name through its elementNames.
    /// </summary>
    static exAtlas atlas;

    public static void Register(string helpUrl)
    {
        // A fresh atlas on each Register drops the names of any earlier run, so indices start
        // again from 0.
        atlas = new exAtlas();
        // Adds all 40 digit sprites, nums1_0 to nums4_9, so each has an atlas index even though
        // the scenes only ever place the _0, _1 and _2 faces.
        for (int set = 1; set <= 4; set++)
        {
            for (int digit = 0; digit < 10; digit++)
                Index("nums" + set + "_" + digit);
        }
        Engine.AddScene("movie", Movie);
        Engine.AddScene("start", () => Menu(helpUrl));
        Engine.AddScene("select", Select);
        // All fifty levels, Lev1 to Lev50, share one builder; Level tells them apart only through
        // loadedLevelName, and only Lev1 gets anything extra.
        for (int i = 1; i <= 50; i++)
            Engine.AddScene("Lev" + i, Level);
        Engine.AddScene("over", Over);
    }

    /// <summary>
    /// Safe to call repeatedly: the name is appended only when the lookup gives a negative index.
    /// For example, on an empty atlas Index("tap") gets -1, adds the name and returns 0, and a
    /// later Index("tap") returns 0 again without a duplicate.
    /// </summary>
    static int Index(string sprite)
    {
        if (atlas.GetIndexByName(sprite) < 0)
            atlas.elementNames.Add(sprite);
        return atlas.GetIndexByName(sprite);
    }

    static GameObject Obj(string name, float x, float y, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        // The parent is set before localPosition, so x and y are offsets from the parent, or world
        // coordinates when parent is null.
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static exSprite Sprite(string name, float x, float y, float w, float h, string sprite, Transform parent = null)
    {
        GameObject go = Obj(name, x, y, parent);
        // The Renderer comes before the exSprite, which gives Host.Show a material alpha to print
        // and gives Renderer.bounds a sprite size.
        go.AddComponent<Renderer>();
        exSprite s = go.AddComponent<exSprite>();
        s.width = w;
        s.height = h;
        // The sprite name is indexed here, so any name passed in gets an atlas entry.
        s.SetSprite(atlas, Index(sprite));
        return s;
    }

    // Tappable: a box the size of the sprite, on layer 8.
    static exSprite Button(string name, float x, float y, float w, float h, string sprite, Transform parent = null)
    {
        exSprite s = Sprite(name, x, y, w, h, sprite, parent);
        s.gameObject.AddComponent<BoxCollider>().size = new Vector3(w, h, 1);
        // Layer 8 is the layer that the 1 << 8 masks in CamControl and OverObj cast against, so
        // only objects made through Button can be tapped.
        s.gameObject.layer = 8;
        return s;
    }

    static GameObject MainCamera(string levelToLoad)
    {
        GameObject cam = Obj("Main Camera", 0, 0);
        // The camera stays at x 0, y 0, so the screen centre maps to the world origin. For
        // example, on an 854x480 screen a tap at 427, 240 becomes world 0, 0, and a tap at 0, 0
        // becomes -427, -240.
        cam.transform.position = new Vector3(0, 0, -100);
        // CamControl and OverObj find the camera by its name, "Main Camera", not by this tag.
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<AudioListener>();
        SplashScreen splash = cam.AddComponent<SplashScreen>();
        splash.splashLogo = new Texture2D(1, 1);
        // This is the scene the SplashScreen fades to: movie goes to start, start to select,
        // select to start, a level to over and over to select. CamControl and OverObj overwrite it
        // before they call StartFade.
        splash.levelToLoad = levelToLoad;
        return cam;
    }

    static AnimationClip Clip(string eventName)
    {
        AnimationClip clip = new AnimationClip();
        clip.length = 0.5f;
        // The one event falls at the clip's end. At 30 frames a second it is sent after 15 frames
        // (0.5 × 30) of the object being active, and it is sent again each time the object is
        // switched back on.
        clip.AddEvent(new AnimationEvent { time = 0.5f, functionName = eventName });
        return clip;
    }

    static GameObject Data()
    {
        GameObject data = Obj("data", 0, 0);
        // OverObj finds ManData through this tag.
        data.tag = "data";
        ManData md = data.AddComponent<ManData>();
        foreach (string sound in sounds)
        {
            GameObject prefab = new GameObject(sound);
            AudioSource source = prefab.AddComponent<AudioSource>();
            // A clip length of 1 means a non-looping source stops after about 30 frames.
            source.clip = new AudioClip { name = sound, length = 1 };
            ManData.AudioData entry = new ManData.AudioData();
            entry.AudioName = sound;
            entry.go = Engine.Prefab(prefab);
            md.AudioList.Add(entry);
        }
        return data;
    }

    static void Movie()
    {
        // Only the movie scene, which Host loads first, has ManageMovie, and it fades to start.
        MainCamera("start").AddComponent<ManageMovie>();
        Data();
        Sprite("bgblack", 0, 0, 854, 480, "bgblack");
        Sprite("comic1", -600, 0, 280, 480, "comic1");
        Sprite("comic2", 0, 0, 280, 480, "comic2");
        Sprite("comic3", 600, 0, 280, 480, "comic3");
        Sprite("comic4", -285, 0, 280, 480, "comic4");
        Sprite("comic5", 0, 0, 280, 480, "comic5");
        Sprite("comic6", 285, 0, 280, 480, "comic6");
        Sprite("comic7", 0, 0, 854, 480, "comic7");
        Sprite("bgwhite", 0, 0, 854, 480, "bgwhite");
        Sprite("tap", 330, -200, 100, 40, "tap");
    }

    static void AddMenuBut(string name, float x, float y)
    {
        // The button starts on its _up sprite. The _down name is indexed without being placed, so
        // both faces exist in the atlas.
        MenuBut but = Button(name, x, y, 120, 70, name + "_up").gameObject.AddComponent<MenuBut>();
        but.upName = name + "_up";
        but.downName = name + "_down";
        Index(but.downName);
    }

    static void Menu(string helpUrl)
    {
        MainCamera("select");
        // A second data object is built here and handed to MUIObj through Engine.Prefab rather
        // than being placed in the scene itself.
        Obj("UI", 0, 0).AddComponent<MUIObj>().ObjData = Engine.Prefab(Data());
        Sprite("bgwhite", 0, 0, 854, 480, "bgwhite");
        Sprite("Logo", 330, 150, 300, 120, "logo");
        help intro = Sprite("Intro", 0, 0, 600, 400, "intro").gameObject.AddComponent<help>();
        // Program passes null when HELP_URL is unset or empty, and help then keeps its own url.
        if (helpUrl != null)
            intro.url = helpUrl;
        AddMenuBut("ShareBut", -330, 120);
        MusicBut music = Button("MusicBut", -330, 40, 120, 70, "music_on").gameObject.AddComponent<MusicBut>();
        music.upName = "music_on";
        music.downName = "music_off";
        SoundObj sound = Button("SoundBut", -330, -40, 120, 70, "sound_on").gameObject.AddComponent<SoundObj>();
        sound.upName = "sound_on";
        sound.downName = "sound_off";
        // The off faces are indexed without being placed, so the music and sound toggles have
        // atlas entries for both states.
        Index("music_off");
        Index("sound_off");
        AddMenuBut("HelpBut", -330, -120);
        AddMenuBut("MoreBut", 330, 40);
        AddMenuBut("StartBut", 330, -40);
        AddMenuBut("ExitBut", 330, -120);
        AddMenuBut("BackBut", -330, -200);
    }

    static void Select()
    {
        MainCamera("start");
        // The tile is a template: ManLevel receives it through Engine.Prefab. It starts on
        // tile_lock, and its two child digits come from digit set 4.
        GameObject tile = Button("tile", 0, 0, 100, 90, "tile_lock").gameObject;
        LevelObj level = tile.AddComponent<LevelObj>();
        level.unlockname = "tile_open";
        level.clickdownname = "tile_down";
        Sprite("Num1", -12, 8, 20, 30, "nums4_0", tile.transform);
        Sprite("Num2", 12, 8, 20, 30, "nums4_0", tile.transform);
        StarObj star = Sprite("star", 0, -28, 80, 24, "star0", tile.transform).gameObject.AddComponent<StarObj>();
        star.zeroname = "star0";
        star.onename = "star1";
        star.twoname = "star2";
        star.threename = "star3";
        // These alternate faces get indices here because no object starts with them.
        foreach (string sprite in new[] { "tile_open", "tile_down", "star1", "star2", "star3" })
            Index(sprite);
        Obj("levels", 0, 0).AddComponent<ManLevel>().mLevelObj = Engine.Prefab(tile);
        Button("LeftBut", -382, 10, 60, 80, "arrow_left");
        Button("RightBut", 382, 10, 60, 80, "arrow_right");
        Button("Back", -370, -200, 100, 60, "back");
        Sprite("plate1", -300, 205, 200, 50, "plate1");
        Sprite("plate2", 300, 205, 200, 50, "plate2");
        Transform total = Sprite("Star", 260, 205, 40, 40, "star").transform;
        // The three total digits sit at x 30, 50 and 70 inside Star, which is at 260, so they end
        // up at world x 290, 310 and 330.
        for (int i = 1; i <= 3; i++)
            Sprite("LNum" + i, 10 + 20 * i, 0, 20, 30, "nums2_0", total);
    }

    /// <summary>
    /// The jewel sits on the default layer 0, so tap raycasts never hit it. Its Rigidbody and 40x40
    /// box are what Physics.Step moves and tests, and the game's Collider script reports only
    /// jewel-to-jewel contacts.
    /// </summary>
    static GameObject Jewel(string name, float x, float y)
    {
        GameObject jewel = Sprite(name, x, y, 40, 40, "jewel").gameObject;
        jewel.AddComponent<Collider>();
        jewel.AddComponent<Rigidbody>();
        jewel.AddComponent<BoxCollider>().size = new Vector3(40, 40, 1);
        for (int i = 1; i <= 2; i++)
        {
            GameObject half = Sprite("gem" + i, i == 1 ? -10 : 10, 0, 20, 40, "gem" + i, jewel.transform).gameObject;
            half.AddComponent<gemobj>();
            half.AddComponent<Animation>().clip = Clip("gem" + i + "over");
            // Both halves, gem1 at x -10 and gem2 at x 10, start inactive. Collider activates the
            // children that carry gemobj, their Animations start on that switch, and each sends
            // gem1over or gem2over 0.5 seconds later.
            half.SetActive(false);
        }
        return jewel;
    }

    static GameObject Piece(string name, float x, float y)
    {
        GameObject piece = Button(name, x, y, 120, 20, "piece").gameObject;
        // CamControl destroys a PIECE that a tap is released over. With nothing below it, the
        // jewel resting on that piece then starts to fall.
        piece.tag = "PIECE";
        return piece;
    }

    static GameObject UI()
    {
        GameObject ui = Obj("UI", 0, 0);
        ui.AddComponent<UiObj>();
        // The name replay is what CamControl checks for on release before it reloads the current
        // level.
        Button("replay", -382, 200, 70, 70, "replay", ui.transform);
        Transform level = Sprite("Level", -300, 200, 80, 40, "level", ui.transform).transform;
        Sprite("Num1", -12, 0, 20, 30, "nums1_0", level);
        Sprite("Num2", 12, 0, 20, 30, "nums1_0", level);
        Sprite("pocket", -200, 200, 80, 60, "pocket", ui.transform);
        MenuButton menu = Button("menu", 382, 200, 70, 70, "menu_up", ui.transform).gameObject.AddComponent<MenuButton>();
        menu.UpName = "menu_up";
        menu.DownName = "menu_down";
        Index("menu_down");
        Transform progress = Sprite("progress", 382, 0, 30, 320, "progress", ui.transform).transform;
        Sprite("fill", 0, 0, 20, 300, "fill", progress).gameObject.AddComponent<TimeObj>();
        Sprite("Timecount Fire", 0, 150, 30, 30, "fire", progress);
        // The UI is never placed directly; ManageDis gets it through Engine.Prefab.
        return Engine.Prefab(ui);
    }

    static void Level()
    {
        GameObject cam = MainCamera("over");
        ManageDis dis = cam.AddComponent<ManageDis>();
        cam.AddComponent<CamControl>();
        dis.UI = UI();
        dis.PieceGemObj = Engine.Prefab(Sprite("PieceGem", 0, 0, 40, 40, "piecegem").gameObject);
        GameObject fly = Sprite("FlyObj", 0, 0, 30, 30, "flygem").gameObject;
        fly.AddComponent<GemFly>().LightObj = Engine.Prefab(Sprite("Light", 0, 0, 60, 60, "light").gameObject);
        dis.FlyObj = Engine.Prefab(fly);
        bgchange bg = Sprite("bg", 0, 0, 854, 480, "bg").gameObject.AddComponent<bgchange>();
        // A z of 100 puts the background behind everything else. Raycast prefers the smallest z,
        // but the background has no box anyway.
        bg.transform.position = new Vector3(0, 0, 100);
        bg.bg1 = new Texture2D(1, 1) { name = "bg1" };
        bg.bg2 = new Texture2D(1, 1) { name = "bg2" };
        // Each jewel starts exactly on a piece. For jewel1 at y 90 over NDisRec at y 60, the gap
        // is 30, which is 20 + 10 half-heights, and Overlaps tests with a strict <. Any downward
        // move therefore overlaps, so the jewel stays put until the piece is destroyed.
        Piece("NDisRec", 0, 60);
        Piece("NDisRec1", 0, -100);
        // Once NDisRec is gone, jewel1 falls until its next step would overlap jewel2 at y -70.
        // That first new contact reaches both jewels' Collider scripts.
        dis.ColliderList.Add(Jewel("jewel1", 0, 90));
        dis.ColliderList.Add(Jewel("jewel2", 0, -70));
        HintObj hint = Button("HintBut", -382, -150, 70, 70, "hint_up").gameObject.AddComponent<HintObj>();
        hint.upName = "hint_up";
        hint.downName = "hint_down";
        Index("hint_down");
        hint.ButDis = Engine.Prefab(Sprite("ButDis", 0, 0, 70, 70, "butdis").gameObject);
        Transform numbers = Obj("HintNum", 0, -180).transform;
        Sprite("hint1", -15, 0, 30, 40, "nums1_1", numbers);
        Sprite("hint2", 15, 0, 30, 40, "nums1_2", numbers);
        Sprite("hintbg", 0, -180, 120, 60, "hintbg");
        // The hand sprites and HelpSce are built only when the level being loaded is Lev1.
        if (Application.loadedLevelName == "Lev1")
        {
            Sprite("Help1", 80, 85, 60, 60, "hand");
            Sprite("Help2", 280, 15, 60, 60, "hand");
            Obj("Help", 0, 0).AddComponent<HelpSce>();
        }
    }

    static void Over()
    {
        MainCamera("select");
        GameObject pannel = Obj("Pannel", 0, 0);
        pannel.AddComponent<OverObj>();
        for (int i = 1; i <= 3; i++)
        {
            // The stars are at x -100, 0 and 100, with the middle one raised to y 60. Their names,
            // Star1 to Star3, are the ones that OverObj.OverStar activates one after another.
            GameObject star = Sprite("Star" + i, 100 * i - 200, i == 2 ? 60 : 40, 80, 80, "bigstar", pannel.transform).gameObject;
            star.AddComponent<StarAnimal>();
            star.AddComponent<Animation>().clip = Clip("StarOver");
            star.SetActive(false);
        }
        // The names menu and replay are what OverObj matches on release, going to select or back
        // to the level.
        Button("menu", -100, -150, 120, 70, "menu_up");
        Button("replay", 100, -150, 120, 70, "replay");
    }
}
