/*
 * Animates two help markers while the object named "NDisRec" can be found, then fades them out and
 * hides them. In state 0, Help1 bobs between y 80 and 93. Once "progress" is found, Help2 is kept
 * 100 units left of it and bobs between y 15 and 31. When NDisRec is gone, the fade is set up and
 * state 1 lowers both alphas each frame until state 2, which does nothing.
 */
using UnityEngine;

public class HelpSce : MonoBehaviour {
	private GameObject Help1;
	private GameObject Help2;
	private GameObject Progress;
	
	private int state = 0;
	
	/// <summary>
	/// Never assigned, so it stays 0 and the fade runs from 1 down to 0.
	/// </summary>
	private float EndAlpha;
	
	private float alpha;
	private float Shudu;
	private float StartAlpha = 1.0f;
	private float UseTime = 1.0f;
	
	private float Shudu1 = 10;
	private float Shudu2 = -10;
	
	// Use this for initialization
	void Start () {
		Help1 = GameObject.Find ("Help1");
		Help2 = GameObject.Find ("Help2");
	}
	
	// Update is called once per frame
	void Update () {
		if(state == 0)
		{
			GameObject Go = GameObject.Find ("NDisRec");
			
			if(Go == null)
			{
				// The bobbing below still runs once more in this frame before state 1 takes over.
				InitState1 ();
				state = 1;
			}
			if(Shudu1 > 0)
			{
				Help1.transform.Translate(0,Shudu1*Time.deltaTime,0);
				if(Help1.transform.position.y > 93)
					Shudu1 = 0 - Shudu1;
			}else if(Shudu1 < 0)
			{
				Help1.transform.Translate(0,Shudu1*Time.deltaTime,0);
				if(Help1.transform.position.y < 80)
					Shudu1 = 0 - Shudu1;
			}
			// "progress" is looked up until found; Help2 is placed beside it once it exists.
			if(Progress == null)
			{
				Progress = GameObject.Find ("progress");
				if(Progress != null)
					Help2.transform.position = new Vector3(Progress.transform.position.x - 100,15,Help2.transform.position.z);
			}
			if(Progress != null)
			{
				// If progress moves left, Help2 follows it and its y is reset to 15.
				if(Help2.transform.position.x > Progress.transform.position.x -100)
				{
					Help2.transform.position = new Vector3(Progress.transform.position.x - 100,15,Help2.transform.position.z);
				}
				if(Shudu2 > 0)
				{
					Help2.transform.Translate(0,Shudu2*Time.deltaTime,0);
					if(Help2.transform.position.y > 31)
						Shudu2 = 0 - Shudu2;
				}else if(Shudu2 < 0)
				{
					Help2.transform.Translate(0,Shudu2*Time.deltaTime,0);
					if(Help2.transform.position.y < 15)
						Shudu2 = 0 - Shudu2;
				}
			}
		}else if(state == 1)
		{
			DealState1 ();
		}
	}
	private void InitState1()
	{
		alpha = StartAlpha;
		Help2.renderer.materials[0].color = new Color (Help2.renderer.materials[0].color.r,Help2.renderer.materials[0].color.g,Help2.renderer.materials[0].color.b,Mathf.Clamp01(alpha));
		Help1.renderer.materials[0].color = new Color (Help1.renderer.materials[0].color.r,Help1.renderer.materials[0].color.g,Help1.renderer.materials[0].color.b,Mathf.Clamp01(alpha));
		// (0 - 1) / 1 = -1 alpha per second, so the fade takes one second.
		Shudu = (EndAlpha - StartAlpha)/UseTime;
	}
	private void DealState1()
	{
		alpha += Shudu*Time.deltaTime;
		Help2.renderer.materials[0].color = new Color (Help2.renderer.materials[0].color.r,Help2.renderer.materials[0].color.g,Help2.renderer.materials[0].color.b,Mathf.Clamp01(alpha));
		Help1.renderer.materials[0].color = new Color (Help1.renderer.materials[0].color.r,Help1.renderer.materials[0].color.g,Help1.renderer.materials[0].color.b,Mathf.Clamp01(alpha));
		// With Shudu negative this ends once alpha reaches 0 or below; state 2 then leaves Update
		// idle.
		if((Shudu > 0 && alpha >= EndAlpha)||(Shudu < 0 && alpha <= EndAlpha))
		{
			Help1.active = false;
			Help2.active = false;
			state = 2;
		}
	}
}
