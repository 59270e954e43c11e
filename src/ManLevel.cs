/*
 * Drives the level picker: Start lays out level buttons on side-by-side pages one screen wide and
 * shows the saved star total, and Update pans this object between pages by swipe or arrow tap. The
 * field state is the motion mode: 0 idle, 1 moving right, 2 moving left, 3 following a finger.
 * Awake looks up the Android activity through JNI and calls its StartAd method, and OnDestroy
 * calls EndAd on the same references.
 */
using System;
using UnityEngine;

public class ManLevel : MonoBehaviour {
    private IntPtr obj_Activity;
    private IntPtr cls_OurAppNameActivityClass;


    public GameObject mLevelObj;
    /// <summary>
    /// Y positions of the three button rows on a page, top to bottom.
    /// </summary>
    private float[] yArray = new float[3] { 115f,10f,-95f };
    public float mCenter;
    private bool mFirstMove = false;
    /// <summary>
    /// Page width, 480 times the camera aspect; every page offset and snap target is a multiple of
    /// it.
    /// </summary>
    private float mwidth;
    private ManData MD;
    private GameObject LeftObj;
    private GameObject RightObj;
    private float mLeft = 90f;
    /// <summary>
    /// Shift applied to edge objects so they follow the screen sides: half of (page width - 854).
    /// At aspect 4:3 the width is 640, which gives -107.
    /// </summary>
    private float mMenux;
    private bool bMove = false;
    private float Shudu = 2000;
    /// <summary>
    /// mStartPos is never assigned, so it stays 0, the first page; mEndPos is the last page's
    /// offset.
    /// </summary>
    private float mStartPos;
    private float mEndPos;
    public float mCurPos;
    private float mDestPos;
    private int state;
    private GameObject LoadObj;
    private GameObject ParOjb;
    private GameObject LoObj;
    private float mdelaytime;
    private void Awake()
    {
        // The thread must be attached to the Java VM before the JNI lookups below.
        AndroidJNI.AttachCurrentThread();
        InitAndroidCall();
        CallAdDisplay(1);
    }

    private void InitAndroidCall()
    {
        IntPtr obj_class = AndroidJNI.FindClass("com/unity3d/player/UnityPlayer");

        // Reads UnityPlayer's static currentActivity field to get the running activity object.
        IntPtr field_cur = AndroidJNI.GetStaticFieldID(obj_class, "currentActivity", "Landroid/app/Activity;");
        obj_Activity = AndroidJNI.GetStaticObjectField(obj_class, field_cur);
        cls_OurAppNameActivityClass = AndroidJNI.FindClass("com/calritix/collider/jewels/DestroyerBombActivity");
    }

    private void CallAdDisplay(int pos)
    {

        IntPtr methodID = AndroidJNI.GetMethodID(cls_OurAppNameActivityClass, "StartAd", "(I)V");
        // The call is made only when the activity is an instance of the looked-up class.
        if (AndroidJNI.IsInstanceOf(obj_Activity, cls_OurAppNameActivityClass))
        {
            jvalue[] jParams = new jvalue[1];
            jParams[0].i = pos;
            AndroidJNI.CallVoidMethod(obj_Activity, methodID, jParams);
        }
    }
    private void CallAdClose()
    {

        IntPtr methodID = AndroidJNI.GetMethodID(cls_OurAppNameActivityClass, "EndAd", "()V");
        if (AndroidJNI.IsInstanceOf(obj_Activity, cls_OurAppNameActivityClass))
        {

            jvalue[] jParams = new jvalue[1];
            AndroidJNI.CallVoidMethod(obj_Activity, methodID, jParams);

        }
    }
    // Use this for initialization
	void Start () {
        // The first water sound comes a random 5 to 16 seconds from now, and Update reschedules it
        // after each play.
        mdelaytime = UnityEngine.Random.Range(5f, 16f) + Time.fixedTime;
        state = 0;
        Camera cam = (Camera)GameObject.Find("Main Camera").GetComponent(typeof(Camera));
        GameObject datagb = GameObject.FindGameObjectWithTag("data");
       
        datagb.transform.Translate(cam.transform.position.x - datagb.transform.position.x, cam.transform.position.y - datagb.transform.position.y, cam.transform.position.z - datagb.transform.position.z);
        MD = (ManData)datagb.GetComponent(typeof(ManData));

        if (!MD.isPlaying("menubgog"))
        {
            MD.PlaySource("menubgog", true, 2);
        }
        RightObj = GameObject.Find("RightBut");
        LeftObj = GameObject.Find("LeftBut");
        LeftObj.active = false;
        mwidth = 480f * cam.aspect;
        // Pages lie to the left, so page offsets are negative multiples of the page width.
        mEndPos = -mwidth * (MD.MaxLevel / 15);
        mCurPos = 0f;
        mMenux = (mwidth - 854) / 2;
        LeftObj.transform.Translate(-mMenux, 0, 0);
        RightObj.transform.Translate(mMenux, 0, 0);

        GameObject back = GameObject.Find("Back");
        back.transform.Translate(-mMenux, 0, 0);
        GameObject plate = GameObject.Find("plate1");
        plate.transform.Translate(-mMenux, 0, 0);
        plate = GameObject.Find("plate2");
        plate.transform.Translate(mMenux, 0, 0);
        plate = GameObject.Find("Star");
        plate.transform.Translate(mMenux, 0, 0);
        // Page width minus both 90 margins, split into five columns: (640 - 180) / 5 = 92 for a
        // 640-wide page.
        float jwidth = (mwidth - mLeft*2)/5;
        // The level number is page*15 + row*5 + column + 1. Only levels 1 to 50 are created, so
        // the fourth page holds just its top row, levels 46 to 50.
        for (int i = 0; i < 4; i++)
        {
            float startx = mwidth * i - mwidth/2 + mLeft;
            for (int j = 0; j < 3; j++)
            {
                for (int k = 0; k < 5; k++)
                {
                    if (i * 15 + j * 5 + k + 1 < 51)
                    {
                        GameObject levelobj = Instantiate(mLevelObj) as GameObject;
                        // Each button is parented to this object so that it pans with the pages.
                        levelobj.transform.position = new Vector3(startx + jwidth * k + jwidth / 2, yArray[j], 450);
                        levelobj.transform.parent = gameObject.transform;
                        LevelObj lo = (LevelObj)levelobj.GetComponent(typeof(LevelObj));
                        lo.DisplayLevel(i * 15 + j * 5 + k + 1);
                    }
                }
            }

        }
        DisplayGameStar();
	}
	
	// Update is called once per frame
	void Update () {
        if (MD == null)
        {
            GameObject datagb = GameObject.FindGameObjectWithTag("data");
            if (datagb != null)
            {
                MD = (ManData)datagb.GetComponent(typeof(ManData));
            }
        }
        if (Time.fixedTime > mdelaytime)
        {
            MD.PlaySource("waterog", false, 1);
            mdelaytime = UnityEngine.Random.Range(5f, 16f) + Time.fixedTime;
        }
        if (MD != null)
        {
            if (!mFirstMove)
            {
                // Jumps once to the current level's page, at 15 levels per page. With integer
                // division, level 20 is page 1, an offset of -640 for a 640-wide page. On page 0
                // nothing moves and this check repeats every frame.
                float destpos = -(MD.GetCurrentLevel() / 15) * mwidth;
                if (destpos != 0)
                {
                    gameObject.transform.position = new Vector3(destpos, gameObject.transform.position.y, gameObject.transform.position.z);
                    mFirstMove = true;
                    mCenter = destpos;
                    mCurPos = mCenter;
                    LeftObj.active = true;
                    if ((MD.GetCurrentLevel() / 15) == 3)
                    {
                        RightObj.active = false;
                    }
                }
            }
        }
        // The arrows page one screen and Back leaves the picker, but not while a swipe is under way.
        if (!bMove && Input.GetMouseButtonUp(0))
        {
            Camera cam = (Camera)GameObject.Find("Main Camera").GetComponent(typeof(Camera));
            RaycastHit hitt;
            // Only objects on layer 8 are hit-tested.
            Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hitt, Mathf.Infinity, 1 << 8);
            if (null != hitt.transform && hitt.transform.gameObject == RightObj)
                MoveTo(mCurPos - mwidth);
            else if (null != hitt.transform && hitt.transform.gameObject == LeftObj)
                MoveTo(mCurPos + mwidth);
            else if (null != hitt.transform && hitt.transform.gameObject.name == "Back")
                ChangeToLoading("start");
        }
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            // A drag starts only after a single frame moves the touch more than 20 pixels
            // horizontally, so taps fall through to the button check above.
            if (touch.phase == TouchPhase.Moved)
            {
                if (!bMove)
                {
                    
                    if (Mathf.Abs(Input.GetTouch(0).deltaPosition.x) < 20f)
                        return;
                }
                bMove = true;
                state = 3;
                // On the first page the strip follows only leftward drags, and on the last page
                // only rightward ones, so it cannot be pulled past either end.
                if (mCurPos == mStartPos)
                {
                    if (Input.GetTouch(0).deltaPosition.x < 0)
                        gameObject.transform.Translate(Input.GetTouch(0).deltaPosition.x, 0, 0);
                }
                else if (mCurPos == mEndPos)
                {
                    if (Input.GetTouch(0).deltaPosition.x > 0)
                        gameObject.transform.Translate(Input.GetTouch(0).deltaPosition.x, 0, 0);
                }
                else
                {
                    gameObject.transform.Translate(Input.GetTouch(0).deltaPosition.x, 0, 0);
                }

            }
            else if (touch.phase == TouchPhase.Ended)
            {
                if (!bMove)
                    return;
                // Any release away from the rest position commits one page in the drag direction.
                // State 2 keeps moving left if the strip is short of the next page, and state 1
                // comes back right if it is past it; the right side mirrors this. Example: width
                // 640, rest 0, release at -100 gives target -640.
                if (gameObject.transform.position.x < mCurPos)
                {
                    if (gameObject.transform.position.x >= (mCurPos - mwidth))
                    {
                        state = 2;
                        mDestPos = mCurPos - mwidth;
                    }
                    else if (gameObject.transform.position.x < (mCurPos - mwidth))
                    {
                        state = 1;
                        mDestPos = mCurPos - mwidth;
                    }
                }
                else if (gameObject.transform.position.x > mCurPos)
                {
                    if (gameObject.transform.position.x <= (mCurPos + mwidth))
                    {
                        state = 1;
                        mDestPos = mCurPos + mwidth;
                    }
                    else if (gameObject.transform.position.x > (mCurPos + mwidth))
                    {
                        state = 2;
                        mDestPos = mCurPos + mwidth;
                    }
                }
                else
                {
                    state = 0;
                    bMove = false;
                }
            }
        }
        // Steps at Shudu units per second and snaps exactly to the target once it is reached or
        // passed, then updates the arrows and re-enables input.
        if (state == 1)
        {
            gameObject.transform.Translate(Shudu * Time.deltaTime, 0, 0);
            if (gameObject.transform.position.x >= mDestPos)
            {
                gameObject.transform.position = new Vector3(mDestPos, gameObject.transform.position.y, gameObject.transform.position.z);
                mCurPos = mDestPos;
                state = 0;
                ChangeArrow();
                bMove = false;
            }

        }
        else if (state == 2)
        {
            gameObject.transform.Translate(-Shudu * Time.deltaTime, 0, 0);
            if (gameObject.transform.position.x <= mDestPos)
            {
                gameObject.transform.position = new Vector3(mDestPos, gameObject.transform.position.y, gameObject.transform.position.z);
                mCurPos = mDestPos;
                state = 0;
                ChangeArrow();
                bMove = false;
            }
        }
	}

    /// <summary>
    /// Hides the left arrow at or right of 0, and the right arrow at or beyond -3 widths, which is
    /// the fourth page.
    /// </summary>
    private void ChangeArrow()
    {
        if (mCurPos >= 0)
        {
            LeftObj.active = false;
            RightObj.active = true;
        }
        else if (mCurPos <= -3 * mwidth)
        {
            LeftObj.active = true;
            RightObj.active = false;
        }
        else
        {
            LeftObj.active = true;
            RightObj.active = true;
        }
    }
    /// <summary>
    /// Picks the direction by comparing x with tempcenter; if x already equals it, state is left
    /// unchanged.
    /// </summary>
    public void MoveTo(float tempcenter)
    {
        if (gameObject.transform.position.x != tempcenter)
        {
            if (gameObject.transform.position.x > tempcenter)
            {
                state = 2;
                mDestPos = tempcenter;
            }
            else
            {
                state = 1;
                mDestPos = tempcenter;
            }
        }
    }

    /// <summary>
    /// The camera's SplashScreen loads scename and then fades out.
    /// </summary>
    public void ChangeToLoading(string scename)
    {

        SplashScreen splach = (SplashScreen)GameObject.Find("Main Camera").GetComponent(typeof(SplashScreen));
        splach.levelToLoad = scename;
        splach.splashType = SplashScreen.SplashType.LoadNextLevelThenFadeOut;
        splach.StartFade();

    }

    /// <summary>
    /// Sums the stars of all levels and shows the total on the digit sprites LNum1 to LNum3. For
    /// example, 7 stars format as 007, giving nums2_0, nums2_0 and nums2_7. D3 pads but does not
    /// cut, so above 999 only the first three digits show.
    /// </summary>
    private void DisplayGameStar()
    {
        var nowstar = 0;
        for (int i = 0; i < MD.MaxLevel; i++)
        {
            nowstar = nowstar + MD.LD[i].Star;
        }
        string strtemp = String.Format("{0:D3}", nowstar);

        for (int i = 0; i < 3; i++)
        {
            GameObject nums = GameObject.Find("LNum" + (i + 1).ToString());
            exSprite spr = (exSprite)nums.GetComponent(typeof(exSprite));
            spr.SetSprite(spr.atlas, spr.atlas.GetIndexByName("nums2_" + strtemp.Substring(i, 1)), false);
        }


    }
    /// <summary>
    /// Pairs with the StartAd call made in Awake.
    /// </summary>
    private void OnDestroy()
    {
        CallAdClose();

    }
}
