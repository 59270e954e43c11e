using UnityEngine;

/// <summary>
/// Result panel: shows Star1, then the next star each time a star's animation ends (OverStar), up
/// to the current level's stars; a release over "menu" fades to the picker, over "replay" to the
/// level again.
/// </summary>
public class OverObj : MonoBehaviour {
	private ManData MD;
	private int mStar;
	private int mShowCount = 0;
	RaycastHit hitt = new RaycastHit();

	// Use this for initialization
	void Start () {
		GameObject g = GameObject.FindGameObjectWithTag("data");
		MD = (ManData)g.GetComponent(typeof(ManData));
		mStar = MD.LD[MD.GetCurrentLevel()].Star;
		OverStar();
	}

	public void OverStar()
	{
		if(mShowCount < mStar)
		{
			mShowCount++;
			transform.FindChild("Star"+mShowCount).gameObject.active = true;
		}
	}

	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonUp(0)){
			Camera cam = (Camera)GameObject.Find("Main Camera").GetComponent(typeof(Camera));
			Ray ray = cam.ScreenPointToRay(Input.mousePosition);
			Physics.Raycast(ray, out hitt, Mathf.Infinity, 1 << 8);
			if(null == hitt.transform){
				return;
			}
			string levelname = null;
			if(hitt.transform.gameObject.name == "menu"){
				levelname = "select";
			}else if(hitt.transform.gameObject.name == "replay"){
				levelname = "Lev"+(MD.GetCurrentLevel()+1);
			}
			if(levelname != null){
				MD.PlaySource("menubutog", false, 1);
				SplashScreen s = (SplashScreen)GameObject.Find("Main Camera").GetComponent(typeof(SplashScreen));
				s.levelToLoad = levelname;
				s.StartFade();
			}
		}
	}
}
