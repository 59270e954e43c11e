/*
 * Flies the object along a circular arc from where it stands, then plays a sound, spawns LightObj
 * beside the "pocket" object and destroys itself. The first Update calls Init, which offsets a
 * target from the pocket, solves for the arc's center and start angle and sets type to 1. Each
 * later Update advances the angle and moves the object along that circle until the angle passes
 * mDestAngle.
 */
using UnityEngine;

public class GemFly : MonoBehaviour {
	public GameObject LightObj;
	private Vector3 DestPos;
	private float mCirclex;
	private float mCircley;
	private float mCurAngle;
	private float mDestAngle;	
	private float fradio ;
	/// <summary>
	/// Sweep in degrees. Because the radius is chord/√2, the chord from start to target spans
	/// exactly 90° of the circle.
	/// </summary>
	private float constangle = 90;
	
	private int type = -2;
	/// <summary>
	/// Degrees per second, so the 90° sweep lasts about one second.
	/// </summary>
	private int angelshudu = 90;
	
	// Use this for initialization
	void Start () {
	
	}
	private void Init ()
	{
		GameObject pocket = GameObject.Find("pocket");
		DestPos = new Vector3(pocket.transform.position.x+50,pocket.transform.position.y+40,pocket.transform.position.z);
		type = 1;
		
		float l = Vector2.Distance(DestPos , transform.position);
		fradio = l/Mathf.Sqrt(2);
		
		float x0 = transform.position.x;
		float y0 = transform.position.y;
		
		float x1 = DestPos.x;
		float y1 = DestPos.y;
		
		// a and n write the perpendicular bisector of start and target as x = a + n*y; every
		// circle center through both points lies on that line.
		float a = (Mathf.Pow(x1 , 2) - Mathf.Pow(x0 , 2) + Mathf.Pow(y1 , 2) - Mathf.Pow(y0 , 2) )/(2*(x1 - x0));
		float n = (y0 - y1)/(x1- x0);
		float d = x0 - a;
		
		// Putting x = a + n*y into the circle around the start gives e*y² + f*y + g = 0. For start
		// (0,0) and target (100,0): n = 0, a = 50, radius ≈ 70.71, roots y = ±50.
		float e = Mathf.Pow(n,2)+1;//ax
		float f = 0-2*(d*n + y0);//bx
		float g = Mathf.Pow(d , 2) + Mathf.Pow(y0 , 2) - Mathf.Pow(fradio , 2);//cx
		float z = Mathf.Pow(f,2) - 4 * e * g;
		if(z < 0)
		{
			// Both angles then stay 0, so Update neither moves nor removes the object.
			type = -1;
			return;
		}else if(z > 0)
		{
			float mCircleY1 = (-f + Mathf.Sqrt(z))/(2*e);
			float mCircleY2 = (-f - Mathf.Sqrt(z))/(2*e);
			if(type == 0)
			{
				if(mCircleY1 > mCircleY2)
					mCircley = mCircleY1;
				else
					mCircley = mCircleY2;
			}else if(type == 1)
			{
				// type is 1 here, so the lower root is taken; in the example above the center
				// becomes (50,-50).
				if(mCircleY1 > mCircleY2)
					mCircley = mCircleY2;
				else
					mCircley = mCircleY1;
			}
		}else if(z == 0)
		{
			mCircley = (-f + Mathf.Sqrt(z))/(2*e);
		}
		
		mCirclex = a+n*(mCircley);
		
		if(type == 1)
		{
			// Atan2 returns -180..180 degrees, so a negative result is shifted into 0..360.
			mCurAngle = Mathf.Atan2(y0-mCircley, x0-mCirclex)*Mathf.Rad2Deg;
			if(mCurAngle < 0)
			{
				mCurAngle = 360 + mCurAngle;
			}
			mDestAngle = mCurAngle + constangle;
		}else
		{
			mCurAngle = Mathf.Atan2(mCircley-y0, x0-mCirclex)*Mathf.Rad2Deg;
			mDestAngle = mCurAngle + constangle;
		}
	}
	// Update is called once per frame
	void Update () {
		
		if(type == -2)
		{
			Init ();
		}
		if(type == 0)
		{
			mCurAngle = mCurAngle + angelshudu*Time.deltaTime;
			float xx = fradio * Mathf.Cos(mCurAngle*Mathf.Deg2Rad);
			float yy = 0-fradio * Mathf.Sin(mCurAngle*Mathf.Deg2Rad);
			float x = mCirclex+xx;
			float y = mCircley+yy;
			transform.position = new Vector3(x,y,transform.position.z);
		}
		else if(type == 1)
		{
			mCurAngle = mCurAngle + angelshudu*Time.deltaTime;
			float xx = fradio * Mathf.Cos(mCurAngle*Mathf.Deg2Rad);
			float yy = fradio * Mathf.Sin(mCurAngle*Mathf.Deg2Rad);
			float x = mCirclex+xx;
			float y = mCircley+yy;
			transform.position = new Vector3(x,y,transform.position.z);
		}
		if(mCurAngle>mDestAngle)
		{
			GameObject obj = GameObject.FindGameObjectWithTag("data");
			ManData data = (ManData)obj.GetComponent(typeof(ManData));
			data.PlaySource("flypocketog",false,1);
			GameObject pocket = GameObject.Find("pocket");
			Instantiate(LightObj,new Vector3(pocket.transform.position.x+73,pocket.transform.position.y+49,pocket.transform.position.z-2), Quaternion.identity);
			DestroyObject(gameObject);
		}
	}
}
