/*
 * Runs a 180-second countdown: after a 2-second delay it shrinks this sprite from the top, keeps
 * the "Timecount Fire" object at its top edge, and calls SetGameOver(3) on the main camera's
 * ManageDis once time is up.
 */
using UnityEngine;

public class TimeObj : MonoBehaviour {

	float mMiny = 0;
	float mMaxy = 0f;
	float mMaxtime = 180;
	float mStartTime = 0;
	float mStartExplode = -1;
	GameObject mParticle;
	bool bStart = false;
	// Use this for initialization
	void Start () {
		mParticle = GameObject.Find("Timecount Fire");
		mStartTime = Time.fixedTime;
	}
	
	// Update is called once per frame
	void Update () {
		if(!bStart){
			// Measured on the first Update, before SetPercent ever scales the sprite, so mMiny is
			// the bottom edge and mMaxy the full height.
			mMiny = renderer.bounds.center.y - renderer.bounds.extents.y;
			mMaxy = renderer.bounds.extents.y*2;
			bStart = true;
		}
		if(Time.fixedTime - mStartTime > 2){
			if(Time.fixedTime - mStartTime < mMaxtime){
				SetPercent(1-(Time.fixedTime - mStartTime)/mMaxtime);
			}else {
				GameObject g = GameObject.Find("Main Camera");
				if(null != g){
					ManageDis m= (ManageDis)g.GetComponent(typeof(ManageDis));
					m.SetGameOver(3);
				}
			}
		}
	}
	
	void SetPercent(float per)
	{
		mParticle.transform.position = new Vector3(mParticle.transform.position.x,mMiny+mMaxy*per,mParticle.transform.position.z);
		// Centring at half the shown height keeps the bottom edge fixed: at per 0.5 the sprite is
		// half height with its centre a quarter of the way up.
		transform.position = new Vector3(transform.position.x,mMiny+mMaxy*per/2,transform.position.z);
		exSprite s = (exSprite)GetComponent(typeof(exSprite));
		s.scale = new Vector2(1,per);
	}
	
	/// <summary>
	/// Does not subtract the 2-second delay: more than 0.8 left needs under 36 s elapsed, so 50 s
	/// gives about 0.72 and 2 stars.
	/// </summary>
	public int GetStar()
	{
		float per = 1-(Time.fixedTime - mStartTime)/mMaxtime;
		if(per>0.8f){
			return 3;
		}else if(per>0.6f){
			return 2;
		}else if(per>0.0f){
			return 1;
		}else {
			return 0;
		}
	}
}
