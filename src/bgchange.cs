using UnityEngine;

public class bgchange : MonoBehaviour {
	
public Texture2D bg1;
public Texture2D bg2;

	ManData  MD;
	// Use this for initialization
	void Start () {
		GameObject g = GameObject.FindGameObjectWithTag("data");
		if(g!= null){
			MD = (ManData)g.GetComponent(typeof(ManData));
			// Backgrounds switch every 5 levels: 0-4 use bg1, 5-9 bg2, 10-14 bg1.
			if(MD.GetCurrentLevel()/5%2==0){
				renderer.material.mainTexture = bg1;
			}else {
				renderer.material.mainTexture = bg2;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
