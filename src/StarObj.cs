/*
 * Shows a 0–3 star rating for the LevelObj on the parent object by switching this exSprite to one
 * of four named sprites.
 */
using UnityEngine;

public class StarObj : MonoBehaviour {
	
	public string zeroname;
	public string onename;
	public string twoname;
	public string threename;
	// Use this for initialization
	void Start () {
		
		// Needs a parent carrying a LevelObj.
		GameObject g =transform.parent.gameObject;
		LevelObj s = (LevelObj )g.GetComponent(typeof(LevelObj));
		DisplayStar(s.GetLevelStar());
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Counts 1, 2 and 3 each pick their own sprite; 0 and any other value, such as -1 or 4, fall
	/// back to zeroname.
	/// </summary>
	public void DisplayStar(int count)
	{
		exSprite b = (exSprite)GetComponent(typeof(exSprite));
		if(1 == count){
			b.SetSprite(b.atlas,b.atlas.GetIndexByName(onename),false);
		}else if(2 == count){
			b.SetSprite(b.atlas,b.atlas.GetIndexByName(twoname),false);
		}else if(3 == count){
			b.SetSprite(b.atlas,b.atlas.GetIndexByName(threename),false);
		}else if(0 == count){
			b.SetSprite(b.atlas,b.atlas.GetIndexByName(zeroname),false);
		}else{
			b.SetSprite(b.atlas,b.atlas.GetIndexByName(zeroname),false);
		}
	}
}
