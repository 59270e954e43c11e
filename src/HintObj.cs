/*
 * Shows a hint, made of number sprites behind a hint button, when the current level's RetryCount
 * has reached 1 as Start runs; Start then adds one to that count. Update steps mState through a
 * cycle. State 0 sets up, 1 waits for a tap on the button, 2 fades the numbers in over 1 s, 3
 * holds 2 s, 4 fades them out over 0.3 s, and 5 waits 0.2 s before restarting the fade-in. The
 * public AlphaNumDis fades the numbers and button out in state 9 and ends in state 10, where the
 * animation stops.
 */
using UnityEngine;
using System.Collections.Generic;

public class HintObj : MonoBehaviour {
	private ManData MD;
	
	private bool bDisplayHint;
	private int mState;
	
	private GameObject HintBut;
	private GameObject HimtNumObj;
	/// <summary>
	/// Children of HintNum in child order, filled by InitNumList.
	/// </summary>
	private List<GameObject> NumList = new List<GameObject>();
	
	private float StartAlpha;
	private float EndAlpha = 1.0f;
	
	private float alpha;
	private float Shudu;
	private float UseTime = 1.0f;
	
	private float mStartTime;
	
	private int WillRetry = 1;
	
	public GameObject ButDis;
	public GameObject Hintbg;
	
	public string downName = string.Empty;
	public string upName = string.Empty;
	
	private RaycastHit hitt;
	
	// Use this for initialization
	void Start () {
		GameObject obj = GameObject.FindGameObjectWithTag("data");
		if(obj!=null)
		{
			MD = (ManData)obj.GetComponent (typeof(ManData));
		}
		// Read before the increment below, so a count of 0 shows no hint.
		if(MD.LD[MD.GetCurrentLevel()].RetryCount >= WillRetry)
		{
			bDisplayHint = true;
		}else
		{
			bDisplayHint = false;
		}
		MD.LD[MD.GetCurrentLevel()].RetryCount++;
		
	}
	
	
	private void InitNumList()
	{
		Camera cam = (Camera)GameObject.Find ("Main Camera").GetComponent(typeof(Camera));
		// Shifts HintBut by half the width difference from 854. An aspect of 4:3 gives width 640
		// and movex -107, so the button moves 107 units right.
		float width = 480 * cam.aspect;
    	float movex = (width-854)/2;
		HintBut = GameObject.Find("HintBut");
		HintBut.transform.Translate(0-movex,0,0);
		HimtNumObj = GameObject.Find ("HintNum");
		// This replaces any Hintbg value assigned to the public field.
		Hintbg = GameObject.Find("hintbg");
		Hintbg.active = false;
		int childCount = HimtNumObj.transform.childCount;
		for(int i=0;i<childCount;i++)
		{
			NumList.Add (HimtNumObj.transform.GetChild(i).gameObject);
		}
		
	}
	private void DisActiveNum()
	{
		int Count = NumList.Count;
		for(int i = 0;i<Count;i++)
		{
			NumList[i].active = false;
		}
	}
	public void AlphaNumDis()
	{
		// States 9 and 10 ignore further calls, so the fade-out and the ButDis copy happen once.
		if(mState >= 9)
			return;
		if(bDisplayHint)
		{
			StartAlpha = 1.0f;
			EndAlpha = 0.0f;
			UseTime = 0.5f;
			alpha = StartAlpha;
			// (0 - 1) / 0.5 = -2 alpha per second, a half-second fade.
			Shudu = (EndAlpha - StartAlpha)/UseTime;
			
			int Count = NumList.Count;
			GameObject loc_obj = null;
			for(int i = 0;i<Count;i++)
			{
				loc_obj = NumList[i];
				// Only visible numbers get the starting alpha here; AlphaNumDisDeal then sets it
				// on every number.
				if(loc_obj.active)
				{
					loc_obj.renderer.materials[0].color = new Color (loc_obj.renderer.materials[0].color.r,loc_obj.renderer.materials[0].color.g,loc_obj.renderer.materials[0].color.b,Mathf.Clamp01(alpha));
				}
			}
			HintBut.renderer.materials[0].color = new Color (HintBut.renderer.materials[0].color.r,HintBut.renderer.materials[0].color.g,HintBut.renderer.materials[0].color.b,Mathf.Clamp01(alpha));
			Instantiate(ButDis,new Vector3(HintBut.transform.position.x,HintBut.transform.position.y,HintBut.transform.position.z-1), Quaternion.identity);
			mState = 9;
		}
	}
	
	private void AlphaNumStart()
	{
		// Acts only while waiting for a tap or during the 0.2 s pause, so taps during a fade or
		// hold do nothing.
		if(mState == 1 || mState == 5)
		{
			StartAlpha = 0.0f;
			EndAlpha = 1.0f;
			UseTime = 1;
			
			alpha = StartAlpha;
			Shudu = (EndAlpha - StartAlpha)/UseTime;
			
			int Count = NumList.Count;
			GameObject loc_obj = null;
			for(int i = 0;i<Count;i++)
			{
				loc_obj = NumList[i];
				loc_obj.renderer.materials[0].color = new Color (loc_obj.renderer.materials[0].color.r,loc_obj.renderer.materials[0].color.g,loc_obj.renderer.materials[0].color.b,Mathf.Clamp01(alpha));
				loc_obj.active = true;
			}
			Hintbg.active = true;
			mState = 2;
		}
	}
	private void NumDispearStart()
	{
		StartAlpha = 1.0f;
		EndAlpha = 0.0f;
		UseTime = 0.3f;
		
		alpha = StartAlpha;
		Shudu = (EndAlpha - StartAlpha)/UseTime;
		
		int Count = NumList.Count;
		GameObject loc_obj = null;
		for(int i = 0;i<Count;i++)
		{
			loc_obj = NumList[i];
			loc_obj.renderer.materials[0].color = new Color (loc_obj.renderer.materials[0].color.r,loc_obj.renderer.materials[0].color.g,loc_obj.renderer.materials[0].color.b,Mathf.Clamp01(alpha));
			loc_obj.active = true;
		}
		mState = 4;
	}
	private void NumDispearDeal()
	{
		alpha += Shudu*Time.deltaTime;
		
		GameObject loc_obj = null;
		int Count = NumList.Count;
		for(int i = 0;i<Count;i++)
		{
			loc_obj = NumList[i];
			loc_obj.renderer.materials[0].color = new Color (loc_obj.renderer.materials[0].color.r,loc_obj.renderer.materials[0].color.g,loc_obj.renderer.materials[0].color.b,Mathf.Clamp01(alpha));
		}
		if((Shudu > 0 && alpha >= EndAlpha)||(Shudu < 0 && alpha <= EndAlpha))
		{
			mState = 5;
			// Time.fixedTime stamps the start of the 0.2 s pause checked in state 5.
			mStartTime = Time.fixedTime;
		}
	}
	
	private void AlphaNumDisDeal()
	{
		alpha += Shudu*Time.deltaTime;
		
		GameObject loc_obj = null;
		int Count = NumList.Count;
		for(int i = 0;i<Count;i++)
		{
			loc_obj = NumList[i];
			loc_obj.renderer.materials[0].color = new Color (loc_obj.renderer.materials[0].color.r,loc_obj.renderer.materials[0].color.g,loc_obj.renderer.materials[0].color.b,Mathf.Clamp01(alpha));
		}
		HintBut.renderer.materials[0].color = new Color (HintBut.renderer.materials[0].color.r,HintBut.renderer.materials[0].color.g,HintBut.renderer.materials[0].color.b,Mathf.Clamp01(alpha));
		
		// The background keeps its current alpha until the fade drops below 0.5, then follows it
		// down.
		if(alpha<0.5)
		{
			Hintbg.renderer.materials[0].color = new Color (Hintbg.renderer.materials[0].color.r,Hintbg.renderer.materials[0].color.g,Hintbg.renderer.materials[0].color.b,Mathf.Clamp01(alpha));
		}
		if((Shudu > 0 && alpha >= EndAlpha)||(Shudu < 0 && alpha <= EndAlpha))
		{
			// State 10 has no branch in Update, so the numbers stay hidden; taps still swap the
			// button sprite but start nothing.
			mState = 10;
			for(int i = 0;i<Count;i++)
			{
				NumList[i].active = false;
			}
			Hintbg.active = false;
		}
	}
	
	private void AlphaNum()
	{
		alpha += Shudu*Time.deltaTime;
		
		GameObject loc_obj = null;
		int Count = NumList.Count;
		for(int i = 0;i<Count;i++)
		{
			loc_obj = NumList[i];
			loc_obj.renderer.materials[0].color = new Color (loc_obj.renderer.materials[0].color.r,loc_obj.renderer.materials[0].color.g,loc_obj.renderer.materials[0].color.b,Mathf.Clamp01(alpha));
		}
		if((Shudu > 0 && alpha >= EndAlpha)||(Shudu < 0 && alpha <= EndAlpha))
		{
			mState = 3;
			mStartTime = Time.fixedTime;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(mState == 0)
		{
			InitNumList ();
			if(!bDisplayHint)
			{
				HintBut.active = false;
				// Without a hint, the button is hidden and state 10 leaves the animation idle;
				// bDisplayHint false also skips the input handling below.
				mState = 10;
			}else
			{
				mState = 1;
			}
			// Numbers start hidden; AlphaNumStart shows them again.
			DisActiveNum ();
		}else if(mState == 2)
		{
			AlphaNum ();
		}else if(mState == 3)
		{//等一定时间后执行消失
			// mStartTime was set by AlphaNum when the fade-in ended.
			if(mStartTime + 2.0f < Time.fixedTime)
			{
				NumDispearStart ();
			}
		}else if(mState == 4)
		{
			NumDispearDeal ();
		}else if(mState == 5)
		{
			if(mStartTime + 0.2f < Time.fixedTime)
			{
				AlphaNumStart ();
			}
		}else if(mState == 9)
		{
			AlphaNumDisDeal ();
		}
		
		if(bDisplayHint)
		{
			if(Input.GetMouseButtonDown(0))
			{
				Camera cam = (Camera)GameObject.Find ("Main Camera").GetComponent(typeof(Camera));
				if(cam!=null)
				{
					Ray ray = cam.ScreenPointToRay(Input.mousePosition);
					// Mask 1 << 8 limits the ray to layer 8.
					Physics.Raycast(ray,out hitt,Mathf.Infinity, 1 << 8);
					
					if( null != hitt.transform && hitt.transform.gameObject == HintBut)
					{
						exSprite SP = (exSprite)HintBut.GetComponent(typeof(exSprite));
						// Pressed look while the press is on the button; upName otherwise.
						SP.SetSprite (SP.atlas,SP.atlas.GetIndexByName(downName),false);
					}else
					{
						exSprite SP = (exSprite)HintBut.GetComponent(typeof(exSprite));
						SP.SetSprite (SP.atlas,SP.atlas.GetIndexByName(upName),false);
					}
				}
			}else if(Input.GetMouseButtonUp(0))
			{
				Camera cam = (Camera)GameObject.Find ("Main Camera").GetComponent(typeof(Camera));
				if(cam!=null)
				{
					Ray ray = cam.ScreenPointToRay(Input.mousePosition);
					Physics.Raycast(ray,out hitt,Mathf.Infinity, 1 << 8);
					exSprite SP = (exSprite)HintBut.GetComponent(typeof(exSprite));
					SP.SetSprite (SP.atlas,SP.atlas.GetIndexByName(upName),false);
					if( null != hitt.transform && hitt.transform.gameObject == HintBut)
					{
						MD.PlaySource("menubutog",false,1);
						// The tap sound plays on every release over the button, but AlphaNumStart
						// only acts in states 1 and 5.
						AlphaNumStart();
					}
						
				}
			}
		}
	}
}
