/*
 * Shows and toggles a sound on/off button drawn with an exSprite: sound 0 shows the downName
 * sprite and any other value shows upName. The setting comes from ManData on the object tagged
 * "data", or from PlayerPrefs while no such object exists, and Update re-reads it through Init
 * once that object appears. A left press over the button previews the opposite sprite, and
 * releasing over it flips the setting, plays a click and stores the value through ManData.
 */
using UnityEngine;

public class SoundObj : MonoBehaviour {
	
	public string downName = "";
	public string upName = "";
	/// <summary>
	/// 0 means sound off; the PlayerPrefs fallback default of 1 means on.
	/// </summary>
	int sound;
	ManData  MD;
	RaycastHit hitt = new RaycastHit();
	// Use this for initialization
	void Start () {
	
		GameObject g = GameObject.FindGameObjectWithTag("data");
		if(g!=null){
			MD = (ManData)g.GetComponent(typeof(ManData));
			sound = MD.sound;
		}else {
			// Used only while no data object exists.
			sound = PlayerPrefs.GetInt("CollederData_Sound",1);
		}
		// Only the off state is drawn here; for any other value the sprite already set on the
		// object is kept.
		if(sound==0){
			exSprite s = (exSprite)GetComponent(typeof(exSprite));
			s.SetSprite(s.atlas,s.atlas.GetIndexByName(downName),false);
		}
		
	}
	/// <summary>
	/// Same as Start; Update calls it once a data object created later appears, so it is picked
	/// up and a toggle made without one is not undone by the saved preference.
	/// </summary>
	void Init () {
		GameObject g = GameObject.FindGameObjectWithTag("data");
		if(g!=null){
			MD = (ManData)g.GetComponent(typeof(ManData));
			sound = MD.sound;
		}else {
			sound =  PlayerPrefs.GetInt("CollederData_Sound",1);
		}
		// Init also replaces the local sound value with MD.sound, so the value held in ManData
		// wins over one toggled before it was found.
		if(sound==0){
			exSprite s = (exSprite)GetComponent(typeof(exSprite));
			s.SetSprite(s.atlas,s.atlas.GetIndexByName(downName),false);
		}
	}
	// Update is called once per frame
	void Update () {
		// MD stays null until a data object is found, so this check repeats every frame until
		// then.
		if(null == MD && GameObject.FindGameObjectWithTag("data") != null){
			Init();
		}
		if(Input.GetMouseButtonDown(0)){
			Camera c = (Camera)GameObject.Find("Main Camera").GetComponent(typeof(Camera));
			if(c != null){
				Ray r = c.ScreenPointToRay(Input.mousePosition);
            	// Mask 1<<8 lets the ray hit only colliders on layer 8, so the button needs a
            	// collider on that layer.
            	Physics.Raycast (r,out hitt,Mathf.Infinity,1<<8);
				if(null!=hitt.transform && hitt.transform.gameObject==gameObject){
					exSprite s1 = (exSprite)GetComponent(typeof(exSprite));
					
					// Pressed on the button: show the state a release would switch to, so sound 0
					// previews upName.
					if(sound==0){
						s1.SetSprite(s1.atlas,s1.atlas.GetIndexByName(upName),false);
					}else {
						s1.SetSprite(s1.atlas,s1.atlas.GetIndexByName(downName),false);
					}
				}else {
					exSprite s1 = (exSprite)GetComponent(typeof(exSprite));
					if(sound==0){
						s1.SetSprite(s1.atlas,s1.atlas.GetIndexByName(downName),false);
					}else {
						s1.SetSprite(s1.atlas,s1.atlas.GetIndexByName(upName),false);
					}
				}
			}
			
		}else if(Input.GetMouseButtonUp(0)){
			Camera c = (Camera)GameObject.Find("Main Camera").GetComponent(typeof(Camera));
			if(c != null){
				Ray r = c.ScreenPointToRay(Input.mousePosition);
            	Physics.Raycast (r,out hitt,Mathf.Infinity,1<<8);
				if(null!=hitt.transform && hitt.transform.gameObject==gameObject){
					exSprite s1 = (exSprite)GetComponent(typeof(exSprite));
					if(upName.Length>0){
						int i = s1.atlas.GetIndexByName(upName);
						if(i!=s1.index){
							s1.SetSprite(s1.atlas,i,false);
						}
					}
					// Any nonzero value becomes 0, and 0 becomes 1.
					if(sound==0){
						sound = 1;
						s1.SetSprite(s1.atlas,s1.atlas.GetIndexByName(upName),false);
					}else {
						sound = 0;
						s1.SetSprite(s1.atlas,s1.atlas.GetIndexByName(downName),false);	
					}
					// The data object may have appeared since this frame's earlier check, so look
					// once more before saving.
					if(null == MD){
						GameObject go = GameObject.FindGameObjectWithTag("data");
						if(go!=null){
							MD = (ManData)go.GetComponent(typeof(ManData));
						}
					}
					// Without a ManData the toggle stays local: no click is played and nothing is
					// saved.
					if(null != MD){
						MD.PlaySource("menubutog",false,1);
						MD.sound = sound;
						MD.SaveSound(sound);
					}
				}else {
					// Released off the button: replace the press preview with the sprite for the
					// current state.
					exSprite s1 = (exSprite)GetComponent(typeof(exSprite));
					if(sound==0){
						s1.SetSprite(s1.atlas,s1.atlas.GetIndexByName(downName),false);
					}else {
						s1.SetSprite(s1.atlas,s1.atlas.GetIndexByName(upName),false);
					}
				}
			}
		}
	}
}
