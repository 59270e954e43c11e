/*
 * Drives an Android main-menu screen. Awake connects to the current Android activity through JNI,
 * asks it to show an ad, and makes sure one shared data object exists. Start lays the buttons out
 * for the screen's aspect ratio, starts the menu music through ManData, and begins fading out a
 * white cover. Update then runs a small state machine, driven by the public `state` field. In that
 * state machine, StartHelp cross-fades the menu buttons out and a help picture with a back button
 * in, and StartState3 fades them back the other way. Every fade shares one set of alpha fields.
 */
using UnityEngine;

public class MUIObj : MonoBehaviour {

    /// <summary>
    /// Current Android activity, read from UnityPlayer's static currentActivity field in
    /// InitAndroidCall. Every Call* method invokes its Java method on this object, so
    /// InitAndroidCall must run before any of them.
    /// </summary>
    System.IntPtr obj_Activity;
    
    /// <summary>
    /// Java class handle that each Call* method uses both to look up its method ID and to check the
    /// activity's type before calling.
    /// </summary>
    System.IntPtr cls_OurAppNameActivityClass;
	
    /// <summary>
    /// Shared data and audio component, found by its "data" tag in Start. Here it is used only to
    /// start the menu music.
    /// </summary>
    private ManData MD;

    /// <summary>
    /// Prefab that Awake instantiates only when no object tagged "data" exists yet. Because ManData
    /// keeps itself across scene loads, re-entering this scene does not make a second copy.
    /// </summary>
    public GameObject ObjData;
    /// <summary>
    /// Cover object that state 0 fades and then destroys. It is null afterwards, and both
    /// InitStateWhite and DealStateWhite check for that before touching it.
    /// </summary>
    private GameObject ObjWhite;

    /// <summary>
    /// Button references are filled by MoveObj, not by the inspector. Logo, Share, Help, Music,
    /// Sound, More, Play and Exit fade and toggle together as the menu group.
    /// </summary>
    private GameObject ObjShare;
    private GameObject ObjHelp;
    private GameObject ObjMusic;
    private GameObject ObjSound;
    private GameObject ObjMore;
    private GameObject ObjPlay;
    private GameObject ObjExit;
    private GameObject ObjLogo;
    /// <summary>
    /// Intro and Back form the help group. Start hides them, and their alpha is always 1 - alpha,
    /// the opposite of the menu group.
    /// </summary>
    private GameObject ObjIntro;
    private GameObject ObjBack;

    /// <summary>
    /// State 0 is the cover fade, 1 fades from menu to help, 2 rests on the help screen, 3 fades
    /// from help to menu, and 4 rests on the menu. Update acts only on states 0, 1 and 3.
    /// </summary>
    public int state = 0;
    /// <summary>
    /// Shared fade parameters: alpha moves from StartAlpha toward EndAlpha at Shudu per second,
    /// where Shudu = (EndAlpha - StartAlpha) / UseTime. With these initial values and EndAlpha left
    /// at 0, Shudu = (0 - 1) / 2 = -0.5, so the cover fades out in 2 seconds.
    /// </summary>
    private float StartAlpha = 1.0f;
    private float EndAlpha;
    private float UseTime = 2.0f;
    private float alpha;
    private float Shudu;

    /// <summary>
    /// Reads UnityPlayer.currentActivity and caches the app's activity class. Awake calls it after
    /// attaching the thread and before its first ad call.
    /// </summary>
    void InitAndroidCall()
    {
        System.IntPtr cls_UnityPlayer = AndroidJNI.FindClass("com/unity3d/player/UnityPlayer");
        System.IntPtr fid_CurrentActivity = AndroidJNI.GetStaticFieldID(cls_UnityPlayer, "currentActivity", "Landroid/app/Activity;");
        obj_Activity = AndroidJNI.GetStaticObjectField(cls_UnityPlayer, fid_CurrentActivity);
        cls_OurAppNameActivityClass = AndroidJNI.FindClass("com/calritix/collider/jewels/DestroyerBombActivity");
    }
	
    /// <summary>
    /// Looks up the no-argument Java method StartGameAd and calls it only if the activity is an
    /// instance of the cached class. Otherwise it does nothing and reports nothing.
    /// </summary>
    public void CallGameAd()
    {
        System.IntPtr methodId = AndroidJNI.GetMethodID(cls_OurAppNameActivityClass, "StartGameAd", "()V");
        if (AndroidJNI.IsInstanceOf(obj_Activity, cls_OurAppNameActivityClass))
        {
            jvalue[] args = new jvalue[1];
            AndroidJNI.CallVoidMethod(obj_Activity, methodId, args);
        }
    }

    /// <summary>
    /// Passes pos to the Java method StartAd(int) in args[0].i, using the same instance check as
    /// the other calls. Awake chooses 4 or 2 from the camera's aspect ratio.
    /// </summary>
    void CallAdDisplay(int pos)
    {
        System.IntPtr methodId = AndroidJNI.GetMethodID(cls_OurAppNameActivityClass, "StartAd", "(I)V");
        if (AndroidJNI.IsInstanceOf(obj_Activity, cls_OurAppNameActivityClass))
        {
            jvalue[] args = new jvalue[1];
            args[0].i = pos;
            AndroidJNI.CallVoidMethod(obj_Activity, methodId, args);
        }
    }
	
    /// <summary>
    /// Same lookup-and-check pattern as CallGameAd, invoking the no-argument ShareApp method.
    /// </summary>
    public void CallShareApp()
    {
        System.IntPtr methodId = AndroidJNI.GetMethodID(cls_OurAppNameActivityClass, "ShareApp", "()V");
        if (AndroidJNI.IsInstanceOf(obj_Activity, cls_OurAppNameActivityClass))
        {
            jvalue[] args = new jvalue[1];
            AndroidJNI.CallVoidMethod(obj_Activity, methodId, args);
        }
    }
	
    /// <summary>
    /// Same lookup-and-check pattern, invoking gaShowMoreGame with no arguments.
    /// </summary>
    public void CallMoreActivity()
    {
        System.IntPtr methodId = AndroidJNI.GetMethodID(cls_OurAppNameActivityClass, "gaShowMoreGame", "()V");
        if (AndroidJNI.IsInstanceOf(obj_Activity, cls_OurAppNameActivityClass))
        {
            jvalue[] args = new jvalue[1];
            AndroidJNI.CallVoidMethod(obj_Activity, methodId, args);
        }
    }
    
    /// <summary>
    /// Same lookup-and-check pattern, invoking adsplashActivty with no arguments.
    /// </summary>
    public void CallAdSplash()
    {
        System.IntPtr methodId = AndroidJNI.GetMethodID(cls_OurAppNameActivityClass, "adsplashActivty", "()V");
        if (AndroidJNI.IsInstanceOf(obj_Activity, cls_OurAppNameActivityClass))
        {
            jvalue[] args = new jvalue[1];
            AndroidJNI.CallVoidMethod(obj_Activity, methodId, args);
        }
    }

    /// <summary>
    /// Invokes EndAd; OnDestroy is the only caller shown.
    /// </summary>
    void CallAdClose()
    {
        System.IntPtr methodId = AndroidJNI.GetMethodID(cls_OurAppNameActivityClass, "EndAd", "()V");
        if (AndroidJNI.IsInstanceOf(obj_Activity, cls_OurAppNameActivityClass))
        {
            jvalue[] args = new jvalue[1];
            AndroidJNI.CallVoidMethod(obj_Activity, methodId, args);
        }
    }

	// Use this for initialization
    void Awake(){
        // JNI calls need the calling thread attached to the Java VM, so this runs before
        // InitAndroidCall and the first ad call.
        AndroidJNI.AttachCurrentThread();
        
        InitAndroidCall();

        // A 4:3 screen has aspect 1.33, which is below 1.5, so it uses position 4. A 16:9 screen
        // has aspect 1.78, so it uses 2. Start uses the same 1.5 threshold for the button layout.
        Camera cm = (Camera)GameObject.Find("Main Camera").GetComponent(typeof(Camera));
        if (cm.aspect < 1.5f)
        {
            CallAdDisplay(4);
        }
        else
        {
            CallAdDisplay(2);
        }
		
        // Creating the data object here in Awake means it already exists when this script's Start
        // looks it up by tag.
        GameObject[] datas = GameObject.FindGameObjectsWithTag("data");
        if (datas.Length == 0)
        {
            Instantiate(ObjData);
        }
    }

    void Start()
    {
        // The cover is found by name. If "bgwhite" is absent, ObjWhite stays null and the state 0
        // fade does nothing.
        ObjWhite = GameObject.Find("bgwhite");

        ObjIntro = GameObject.Find("Intro");
        // The help group stays hidden until StartHelp shows it.
        ObjIntro.active = false;

        ObjBack = GameObject.Find("BackBut");
        ObjBack.active = false;

        Camera cm = (Camera)GameObject.Find("Main Camera").GetComponent(typeof(Camera));
        // For example, at aspect 4:3 width = 480 * 1.333 = 640 and movex = (640 - 854) / 2 = -107.
        // At 16:9 width is about 853.3 and movex is about -0.3, so the layout barely moves.
        float width = 480 * cm.aspect;
        float movex = (width - 854) / 2;
        // Back moves by -movex, the same shift MoveObj gives the left-hand buttons.
        ObjBack.transform.Translate(-movex, 0, 0);

        // MoveObj also fills the button fields. It must run before the block below, which reads
        // ObjExit, and before any fade touches the buttons.
        MoveObj(movex);

        // On narrow screens, Share, Music, Sound and Help all move up or down by the
        // Music-to-Sound gap measured before the move. Back then takes Exit's x and y and keeps
        // its own z.
        if (cm.aspect < 1.5f)
        {
            float ObjSpaceY = GameObject.Find("MusicBut").transform.position.y - GameObject.Find("SoundBut").transform.position.y;
            GameObject obj=GameObject.Find("ShareBut");
            obj.transform.Translate(0, ObjSpaceY, 0);
            obj = GameObject.Find("MusicBut");
            obj.transform.Translate(0, ObjSpaceY, 0);
            obj = GameObject.Find("SoundBut");
            obj.transform.Translate(0, ObjSpaceY, 0);
            obj = GameObject.Find("HelpBut");
            obj.transform.Translate(0, ObjSpaceY, 0);
            ObjBack.transform.position = new Vector3(ObjExit.transform.position.x, ObjExit.transform.position.y, ObjBack.transform.position.z);
        }
        GameObject objdata = GameObject.FindGameObjectWithTag("data");
        MD = (ManData)objdata.GetComponent(typeof(ManData));
        // The check keeps already-playing menu music from being restarted when the scene loads
        // again. PlaySource with type 2 is gated by ManData's music flag.
        if (!MD.isPlaying("menubgog"))
        {
            MD.PlaySource("menubgog",true,2);
        }
        // State is still 0 here, so from the next frame Update steps the cover fade.
        InitStateWhite();
    }

    /// <summary>
    /// Sets alpha to StartAlpha, applies it to the cover's first material, keeping its RGB, and
    /// computes Shudu from the current fade fields.
    /// </summary>
    void InitStateWhite()
    {
        if (ObjWhite != null)
        {
            alpha = StartAlpha;
            ObjWhite.renderer.materials[0].color = new Color(ObjWhite.renderer.materials[0].color.r, ObjWhite.renderer.materials[0].color.g, ObjWhite.renderer.materials[0].color.b, Mathf.Clamp01(alpha));
            ObjWhite.active = true;
            Shudu = (EndAlpha - StartAlpha) / UseTime;
        }
    }

    /// <summary>
    /// Advances alpha by Shudu * deltaTime. The sign of Shudu decides whether EndAlpha is a floor
    /// or a ceiling. Clamp01 matters because the last step overshoots: alpha 0.01 with Shudu -0.5
    /// and deltaTime 0.033 becomes -0.0065, which is shown as 0. Once the cover is destroyed, state
    /// stays 0 but each call returns at the null check.
    /// </summary>
    void DealStateWhite()
    {
        if (ObjWhite != null)
        {
            alpha += Shudu * Time.deltaTime;
            ObjWhite.renderer.materials[0].color = new Color(ObjWhite.renderer.materials[0].color.r, ObjWhite.renderer.materials[0].color.g, ObjWhite.renderer.materials[0].color.b, Mathf.Clamp01(alpha));
            if (Shudu > 0)
            {
                if (alpha >= EndAlpha)
                {
                    DestroyObject(ObjWhite);
                    ObjWhite = null;
                }
            }
            else
            {
                if (alpha <= EndAlpha)
                {
                    DestroyObject(ObjWhite);
                    ObjWhite = null;
                }
            }
        }
    }

    /// <summary>
    /// The left column (Share, Music, Sound, Help) moves by -movex and the right column (More,
    /// Start, Exit, Logo) by +movex. With movex = -107 they move 107 units toward each other. Each
    /// found object is also stored in its field. A missing name makes the Translate call throw.
    /// </summary>
    void MoveObj(float movex)
    {
        GameObject obj=null;

        obj = GameObject.Find("ShareBut");
        ObjShare = obj;
        obj.transform.Translate(-movex, 0, 0);
        obj = GameObject.Find("MusicBut");
        ObjMusic = obj;
        obj.transform.Translate(-movex, 0, 0);
        obj = GameObject.Find("SoundBut");
        ObjSound = obj;
        obj.transform.Translate(-movex, 0, 0);
        obj = GameObject.Find("HelpBut");
        ObjHelp = obj;
        obj.transform.Translate(-movex, 0, 0);
        obj = GameObject.Find("MoreBut");
        ObjMore = obj;
        obj.transform.Translate(+movex, 0, 0);
        obj = GameObject.Find("StartBut");
        ObjPlay = obj;
        obj.transform.Translate(+movex, 0, 0);
        obj = GameObject.Find("ExitBut");
        ObjExit = obj;
        obj.transform.Translate(+movex, 0, 0);
        obj = GameObject.Find("Logo");
        obj.transform.Translate(+movex, 0, 0);
        ObjLogo = obj;
    }

    // Update is called once per frame
    void Update()
    {
        // States 2 and 4 fall through with nothing to do, so the screen stays as the last fade
        // left it.
        if (state == 0)
        {
            DealStateWhite();
        }
        else if (state == 1)
        {
            DealState1();
        }
        else if (state == 3)
        {
            DealState3();
        }
    }

    /// <summary>
    /// Starts the menu-to-help fade. With StartAlpha 1, EndAlpha 0 and UseTime 1, Shudu is -1, so
    /// the fade takes about one second. Each alpha is written before Back and Intro are activated,
    /// so they appear at 1 - 1 = 0 rather than with their previous colour.
    /// </summary>
    public void StartHelp()
    {
        // The fade fields below are shared with the opening cover, so a cover still fading is
        // removed here; state 0 does not come back to finish it.
        if (ObjWhite != null)
        {
            DestroyObject(ObjWhite);
            ObjWhite = null;
        }
        StartAlpha = 1.0f;
        EndAlpha = 0.0f;
        UseTime = 1.0f;
        alpha = StartAlpha;
        Shudu = (EndAlpha - StartAlpha) / UseTime;

        ObjLogo.renderer.materials[0].color = new Color(ObjLogo.renderer.materials[0].color.r,
                                                        ObjLogo.renderer.materials[0].color.g,
                                                        ObjLogo.renderer.materials[0].color.b,
                                                        Mathf.Clamp01(alpha));
        ObjShare.renderer.materials[0].color = new Color(ObjShare.renderer.materials[0].color.r,
                                                        ObjShare.renderer.materials[0].color.g,
                                                        ObjShare.renderer.materials[0].color.b,
                                                        Mathf.Clamp01(alpha));
        ObjHelp.renderer.materials[0].color = new Color(ObjHelp.renderer.materials[0].color.r,
                                                        ObjHelp.renderer.materials[0].color.g,
                                                        ObjHelp.renderer.materials[0].color.b,
                                                        Mathf.Clamp01(alpha));
        ObjMusic.renderer.materials[0].color = new Color(ObjMusic.renderer.materials[0].color.r,
                                                        ObjMusic.renderer.materials[0].color.g,
                                                        ObjMusic.renderer.materials[0].color.b,
                                                        Mathf.Clamp01(alpha));
        ObjSound.renderer.materials[0].color = new Color(ObjSound.renderer.materials[0].color.r,
                                                        ObjSound.renderer.materials[0].color.g,
                                                        ObjSound.renderer.materials[0].color.b,
                                                        Mathf.Clamp01(alpha));
        ObjMore.renderer.materials[0].color = new Color(ObjMore.renderer.materials[0].color.r,
                                                        ObjMore.renderer.materials[0].color.g,
                                                        ObjMore.renderer.materials[0].color.b,
                                                        Mathf.Clamp01(alpha));
        ObjPlay.renderer.materials[0].color = new Color(ObjPlay.renderer.materials[0].color.r,
                                                        ObjPlay.renderer.materials[0].color.g,
                                                        ObjPlay.renderer.materials[0].color.b,
                                                        Mathf.Clamp01(alpha));
        ObjExit.renderer.materials[0].color = new Color(ObjExit.renderer.materials[0].color.r,
                                                        ObjExit.renderer.materials[0].color.g,
                                                        ObjExit.renderer.materials[0].color.b,
                                                        Mathf.Clamp01(alpha));

        // Back and Intro use 1 - alpha, so they fade in exactly as the menu fades out.
        ObjBack.renderer.materials[0].color = new Color(ObjBack.renderer.materials[0].color.r,
                                                ObjBack.renderer.materials[0].color.g,
                                                ObjBack.renderer.materials[0].color.b,
                                                Mathf.Clamp01(1 - alpha));

        ObjBack.active = true;

        ObjIntro.renderer.materials[0].color = new Color(ObjIntro.renderer.materials[0].color.r,
                                        ObjIntro.renderer.materials[0].color.g,
                                        ObjIntro.renderer.materials[0].color.b,
                                        Mathf.Clamp01(1 - alpha));

        ObjIntro.active = true;

        state = 1;
    }

    /// <summary>
    /// Steps alpha and repaints both groups. For example, at alpha 0.4 the menu shows at 0.4 and
    /// Back and Intro at 0.6.
    /// </summary>
    void DealState1()
    {
        alpha += Shudu * Time.deltaTime;
        ObjLogo.renderer.materials[0].color = new Color(ObjLogo.renderer.materials[0].color.r,
                                                        ObjLogo.renderer.materials[0].color.g,
                                                        ObjLogo.renderer.materials[0].color.b,
                                                        Mathf.Clamp01(alpha));
        ObjShare.renderer.materials[0].color = new Color(ObjShare.renderer.materials[0].color.r,
                                                        ObjShare.renderer.materials[0].color.g,
                                                        ObjShare.renderer.materials[0].color.b,
                                                        Mathf.Clamp01(alpha));
        ObjHelp.renderer.materials[0].color = new Color(ObjHelp.renderer.materials[0].color.r,
                                                        ObjHelp.renderer.materials[0].color.g,
                                                        ObjHelp.renderer.materials[0].color.b,
                                                        Mathf.Clamp01(alpha));
        ObjMusic.renderer.materials[0].color = new Color(ObjMusic.renderer.materials[0].color.r,
                                                        ObjMusic.renderer.materials[0].color.g,
                                                        ObjMusic.renderer.materials[0].color.b,
                                                        Mathf.Clamp01(alpha));
        ObjSound.renderer.materials[0].color = new Color(ObjSound.renderer.materials[0].color.r,
                                                        ObjSound.renderer.materials[0].color.g,
                                                        ObjSound.renderer.materials[0].color.b,
                                                        Mathf.Clamp01(alpha));
        ObjMore.renderer.materials[0].color = new Color(ObjMore.renderer.materials[0].color.r,
                                                        ObjMore.renderer.materials[0].color.g,
                                                        ObjMore.renderer.materials[0].color.b,
                                                        Mathf.Clamp01(alpha));
        ObjPlay.renderer.materials[0].color = new Color(ObjPlay.renderer.materials[0].color.r,
                                                        ObjPlay.renderer.materials[0].color.g,
                                                        ObjPlay.renderer.materials[0].color.b,
                                                        Mathf.Clamp01(alpha));
        ObjExit.renderer.materials[0].color = new Color(ObjExit.renderer.materials[0].color.r,
                                                        ObjExit.renderer.materials[0].color.g,
                                                        ObjExit.renderer.materials[0].color.b,
                                                        Mathf.Clamp01(alpha));

        ObjBack.renderer.materials[0].color = new Color(ObjBack.renderer.materials[0].color.r,
                                                ObjBack.renderer.materials[0].color.g,
                                                ObjBack.renderer.materials[0].color.b,
                                                Mathf.Clamp01(1-alpha));

        ObjIntro.renderer.materials[0].color = new Color(ObjIntro.renderer.materials[0].color.r,
                                        ObjIntro.renderer.materials[0].color.g,
                                        ObjIntro.renderer.materials[0].color.b,
                                        Mathf.Clamp01(1 - alpha));
        // The end test follows the fade direction set by the sign of Shudu. When it passes, every
        // menu object is deactivated, Back stays active, and state 2 stops further updates.
        if (Shudu > 0)
        {
            if (alpha >= EndAlpha)
            {
                ObjShare.active = false;
                ObjHelp.active = false;
                ObjMusic.active = false;
                ObjSound.active = false;
                ObjMore.active = false;
                ObjPlay.active = false;
                ObjExit.active = false;

                ObjLogo.active = false;

                ObjBack.active = true;

                state = 2;
            }
        }
        else
        {
            if (alpha <= EndAlpha)
            {
                ObjShare.active = false;
                ObjHelp.active = false;
                ObjMusic.active = false;
                ObjSound.active = false;
                ObjMore.active = false;
                ObjPlay.active = false;
                ObjExit.active = false;
                
                ObjLogo.active = false;

                ObjBack.active = true;

                state = 2;
            }
        }
    }

    

    /// <summary>
    /// Starts the help-to-menu fade: alpha goes from 0 to 1 with Shudu +1 over one second. The menu
    /// objects are reactivated at alpha 0 so they fade in. Back and Intro stay active until
    /// DealState3 finishes.
    /// </summary>
    public void StartState3()
    {
        StartAlpha = 0.0f;
        EndAlpha = 1.0f;
        UseTime = 1.0f;
        alpha = StartAlpha;
        Shudu = (EndAlpha - StartAlpha) / UseTime;

        ObjLogo.renderer.materials[0].color = new Color(ObjLogo.renderer.materials[0].color.r,
                                                        ObjLogo.renderer.materials[0].color.g,
                                                        ObjLogo.renderer.materials[0].color.b,
                                                        Mathf.Clamp01(alpha));
        ObjShare.renderer.materials[0].color = new Color(ObjShare.renderer.materials[0].color.r,
                                                        ObjShare.renderer.materials[0].color.g,
                                                        ObjShare.renderer.materials[0].color.b,
                                                        Mathf.Clamp01(alpha));
        ObjHelp.renderer.materials[0].color = new Color(ObjHelp.renderer.materials[0].color.r,
                                                        ObjHelp.renderer.materials[0].color.g,
                                                        ObjHelp.renderer.materials[0].color.b,
                                                        Mathf.Clamp01(alpha));
        ObjMusic.renderer.materials[0].color = new Color(ObjMusic.renderer.materials[0].color.r,
                                                        ObjMusic.renderer.materials[0].color.g,
                                                        ObjMusic.renderer.materials[0].color.b,
                                                        Mathf.Clamp01(alpha));
        ObjSound.renderer.materials[0].color = new Color(ObjSound.renderer.materials[0].color.r,
                                                        ObjSound.renderer.materials[0].color.g,
                                                        ObjSound.renderer.materials[0].color.b,
                                                        Mathf.Clamp01(alpha));
        ObjMore.renderer.materials[0].color = new Color(ObjMore.renderer.materials[0].color.r,
                                                        ObjMore.renderer.materials[0].color.g,
                                                        ObjMore.renderer.materials[0].color.b,
                                                        Mathf.Clamp01(alpha));
        ObjPlay.renderer.materials[0].color = new Color(ObjPlay.renderer.materials[0].color.r,
                                                        ObjPlay.renderer.materials[0].color.g,
                                                        ObjPlay.renderer.materials[0].color.b,
                                                        Mathf.Clamp01(alpha));
        ObjExit.renderer.materials[0].color = new Color(ObjExit.renderer.materials[0].color.r,
                                                        ObjExit.renderer.materials[0].color.g,
                                                        ObjExit.renderer.materials[0].color.b,
                                                        Mathf.Clamp01(alpha));

        ObjBack.renderer.materials[0].color = new Color(ObjBack.renderer.materials[0].color.r,
                                                ObjBack.renderer.materials[0].color.g,
                                                ObjBack.renderer.materials[0].color.b,
                                                Mathf.Clamp01(1 - alpha));

        ObjIntro.renderer.materials[0].color = new Color(ObjIntro.renderer.materials[0].color.r,
                                        ObjIntro.renderer.materials[0].color.g,
                                        ObjIntro.renderer.materials[0].color.b,
                                        Mathf.Clamp01(1 - alpha));

        ObjShare.active = true;
        ObjHelp.active = true;
        ObjMusic.active = true;
        ObjSound.active = true;
        ObjMore.active = true;
        ObjPlay.active = true;
        ObjExit.active = true;

        ObjLogo.active = true;

        state = 3;
    }

    /// <summary>
    /// Same stepping as DealState1 in the opposite direction. For example, at alpha 0.75 the menu
    /// shows at 0.75 and Back and Intro at 0.25.
    /// </summary>
    void DealState3()
    {
        alpha += Shudu * Time.deltaTime;
         ObjLogo.renderer.materials[0].color = new Color(ObjLogo.renderer.materials[0].color.r,
                                                        ObjLogo.renderer.materials[0].color.g,
                                                        ObjLogo.renderer.materials[0].color.b,
                                                        Mathf.Clamp01(alpha));
        ObjShare.renderer.materials[0].color = new Color(ObjShare.renderer.materials[0].color.r,
                                                        ObjShare.renderer.materials[0].color.g,
                                                        ObjShare.renderer.materials[0].color.b,
                                                        Mathf.Clamp01(alpha));
        ObjHelp.renderer.materials[0].color = new Color(ObjHelp.renderer.materials[0].color.r,
                                                        ObjHelp.renderer.materials[0].color.g,
                                                        ObjHelp.renderer.materials[0].color.b,
                                                        Mathf.Clamp01(alpha));
        ObjMusic.renderer.materials[0].color = new Color(ObjMusic.renderer.materials[0].color.r,
                                                        ObjMusic.renderer.materials[0].color.g,
                                                        ObjMusic.renderer.materials[0].color.b,
                                                        Mathf.Clamp01(alpha));
        ObjSound.renderer.materials[0].color = new Color(ObjSound.renderer.materials[0].color.r,
                                                        ObjSound.renderer.materials[0].color.g,
                                                        ObjSound.renderer.materials[0].color.b,
                                                        Mathf.Clamp01(alpha));
        ObjMore.renderer.materials[0].color = new Color(ObjMore.renderer.materials[0].color.r,
                                                        ObjMore.renderer.materials[0].color.g,
                                                        ObjMore.renderer.materials[0].color.b,
                                                        Mathf.Clamp01(alpha));
        ObjPlay.renderer.materials[0].color = new Color(ObjPlay.renderer.materials[0].color.r,
                                                        ObjPlay.renderer.materials[0].color.g,
                                                        ObjPlay.renderer.materials[0].color.b,
                                                        Mathf.Clamp01(alpha));
        ObjExit.renderer.materials[0].color = new Color(ObjExit.renderer.materials[0].color.r,
                                                        ObjExit.renderer.materials[0].color.g,
                                                        ObjExit.renderer.materials[0].color.b,
                                                        Mathf.Clamp01(alpha));

        ObjBack.renderer.materials[0].color = new Color(ObjBack.renderer.materials[0].color.r,
                                                ObjBack.renderer.materials[0].color.g,
                                                ObjBack.renderer.materials[0].color.b,
                                                Mathf.Clamp01(1 - alpha));

        ObjIntro.renderer.materials[0].color = new Color(ObjIntro.renderer.materials[0].color.r,
                                        ObjIntro.renderer.materials[0].color.g,
                                        ObjIntro.renderer.materials[0].color.b,
                                        Mathf.Clamp01(1 - alpha));
        // When alpha reaches EndAlpha, Back and Intro are hidden and state 4 leaves the menu fully
        // visible and idle.
        if (Shudu > 0)
        {
            if (alpha >= EndAlpha)
            {
                ObjBack.active = false;
                ObjIntro.active = false;

                state = 4;
            }
        }
        else
        {
            if (alpha <= EndAlpha)
            {
                ObjBack.active = false;
                ObjIntro.active = false;

                state = 4;
            }
        }
    }

    /// <summary>
    /// Asks the Java side to end the ad whenever this component is destroyed, including when the
    /// scene unloads.
    /// </summary>
    void OnDestroy()
    {
        CallAdClose();
    }
}
