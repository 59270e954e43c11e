/*
 * Shows a banner ad through JNI calls into the Android activity while this object exists, and fits
 * the level HUD to the screen width. Awake caches the current activity and a class reference, then
 * requests position 3 on screens narrower than 1.5:1 and position 1 otherwise; OnDestroy asks the
 * activity to close the ad. Start shifts the HUD groups, hides "menu" on narrow screens and draws
 * the current level number with digit sprites.
 */
using UnityEngine;
using System;

public class UiObj : MonoBehaviour {

	System.IntPtr obj_Activity;
	System.IntPtr cls_OurAppNameActivityClass;
	
	void Awake()
	{
		AndroidJNI.AttachCurrentThread();
		InitAndroidCall();
		Camera c  = (Camera)GameObject.Find("Main Camera").GetComponent(typeof(Camera));
		if(c.aspect<1.5f){
			CallAdDisplay(3);
		}else {
			CallAdDisplay(1);
		}
	}
	void InitAndroidCall()
	{
		System.IntPtr cls_UnityPlayer = AndroidJNI.FindClass("com/unity3d/player/UnityPlayer");
		System.IntPtr fid_Activity = AndroidJNI.GetStaticFieldID(cls_UnityPlayer, "currentActivity", "Landroid/app/Activity;");
		obj_Activity = AndroidJNI.GetStaticObjectField(cls_UnityPlayer, fid_Activity);
		cls_OurAppNameActivityClass = AndroidJNI.FindClass("com/calritix/collider/jewels/DestroyerBombActivity");
	}
	
	void CallAdDisplay(int pos)
	{
		System.IntPtr methodId = AndroidJNI.GetMethodID(cls_OurAppNameActivityClass, "StartAd", "(I)V");
        // The call is made only when the current activity is an instance of that class; otherwise
        // nothing happens.
        if (AndroidJNI.IsInstanceOf(obj_Activity, cls_OurAppNameActivityClass))
        {
				 jvalue[] jValArray = new jvalue[1];
        		jValArray[0] = new jvalue();
        		jValArray[0].i = pos;
        		AndroidJNI.CallVoidMethod(obj_Activity, methodId, jValArray);
        }
	}
	
	void CallAdClose()
	{
		System.IntPtr methodId = AndroidJNI.GetMethodID(cls_OurAppNameActivityClass, "EndAd", "()V");
        if (AndroidJNI.IsInstanceOf(obj_Activity, cls_OurAppNameActivityClass))
        {
				 jvalue[] jValArray = new jvalue[1];
        		AndroidJNI.CallVoidMethod(obj_Activity, methodId, jValArray);
        }
	}
	
	// Use this for initialization
	void Start () {
		Camera c  = (Camera)GameObject.Find("Main Camera").GetComponent(typeof(Camera));
		float width = 480*c.aspect ;
		// Width is 480 times the aspect, so aspect 1.5 gives 720 and movex -67: the left group
		// moves 67 right and the right group 67 left, toward the middle.
		float movex = (width-854.0f)/2;
		MoveObj(movex);
		GameObject g = GameObject.FindGameObjectWithTag("data");
		if(g != null){
			MD = (ManData)g.GetComponent(typeof(ManData));
			DisplayLevelNum();
		}
		// Done after MoveObj because GameObject.Find does not return inactive objects, so MoveObj
		// could not find "menu" once it is hidden.
		if(c.aspect<1.5f){
			GameObject obj = GameObject.Find("menu");
			obj.SetActive(false);
		}
	}
	
	void MoveObj(float movex)
	{
		GameObject obj = GameObject.Find("replay");
		obj.transform.Translate(-movex,0,0);
		obj = GameObject.Find("Level");
		obj.transform.Translate(-movex,0,0);
		obj = GameObject.Find("pocket");
		obj.transform.Translate(-movex,0,0);
		obj = GameObject.Find("menu");
		obj.transform.Translate(movex,0,0);
		obj = GameObject.Find("progress");
		obj.transform.Translate(movex,0,0);
	}
	// Update is called once per frame
	void Update () {
	
	}
	ManData  MD;
	void DisplayLevelNum()
	{
		// The level index is zero-based; index 6 formats as "07", so Num1 shows nums1_0 and Num2
		// shows nums1_7.
		string str = string.Format("{0:D2}",MD.GetCurrentLevel()+1);
		for(int i = 0;i<str.Length;i++)
		{
			GameObject obj = GameObject.Find("Num"+(i+1));
			exSprite  s = (exSprite)obj.GetComponent(typeof(exSprite));
			s.SetSprite(s.atlas,s.atlas.GetIndexByName("nums1_"+str.Substring(i,1)),false);
		}
	}
	
	void OnDestroy()
	{
		CallAdClose();
	}
}
