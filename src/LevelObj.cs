/*
 * Drives one level tile on a level-select screen. DisplayLevel assigns the level, and Update
 * handles presses and releases on the tile. It swaps sprites and, on a release over an unlocked
 * level, asks the parent's ManLevel to load that level. A horizontal drag of touch 0 sets bMove,
 * which blocks tapping until that touch ends. Nothing happens until DisplayLevel replaces
 * LevelNum's starting -1.
 */
using UnityEngine;

public class LevelObj : MonoBehaviour {
	/// <summary>
	/// Zero-based index into MD.LD; DisplayLevel stores level - 1.
	/// </summary>
	private int LevelNum = -1;
    private ManData MD;

    private bool bchange = false;
	public string unlockname;
	public string clickdownname;
	
	public bool bMove = false;
	
	// Use this for initialization
	void Start () {
		GameObject obj = GameObject.FindGameObjectWithTag("data");
		if(obj!=null)
		{
			MD = (ManData)obj.GetComponent (typeof(ManData));
		}
	}
	
	private RaycastHit hitt;
	// Update is called once per frame
	void Update () {
		
		if(Input.touchCount>0)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Moved)
			{
				// Movement of more than 5 pixels in x within one frame counts as a drag, not a
				// tap.
				if(Mathf.Abs(Input.GetTouch(0).deltaPosition.x) > 5)
				{
					bMove = true;
				}
			}
		}
		if(LevelNum >=0 && !bMove)
		{
			// Only levels whose LD entry has State 1 react to presses; others keep their look.
			if(Input.GetMouseButtonDown(0) && MD.LD[LevelNum].State == 1)
			{
				Camera cam = (Camera)GameObject.Find ("Main Camera").GetComponent(typeof(Camera));
				if(cam!=null)
				{
					Ray ray = cam.ScreenPointToRay(Input.mousePosition);
					// Mask 1 << 8 limits the ray to layer 8.
					Physics.Raycast(ray,out hitt,Mathf.Infinity, 1 << 8);
					
					exSprite SP = (exSprite)this.GetComponent(typeof(exSprite));
					if( null != hitt.transform && hitt.transform.gameObject == this.gameObject)
					{
						int index = SP.atlas.GetIndexByName(clickdownname);
						// The sprite is set only when the index actually differs.
						if(index!=SP.index)
						{
							SP.SetSprite (SP.atlas,index,false);
						}
						
					}else
					{
						int index = SP.atlas.GetIndexByName(unlockname);
						if(index!=SP.index)
						{
							SP.SetSprite (SP.atlas,index,false);
						}
					}
						
				}
			}else if(Input.GetMouseButtonUp(0) && MD.LD[LevelNum].State == 1)
			{
				Camera cam = (Camera)GameObject.Find ("Main Camera").GetComponent(typeof(Camera));
				if(cam!=null)
				{
					Ray ray = cam.ScreenPointToRay(Input.mousePosition);
					Physics.Raycast(ray,out hitt,Mathf.Infinity, 1 << 8);
					if( null != hitt.transform && hitt.transform.gameObject == this.gameObject)
					{
						if(MD.LD[LevelNum].State == 1)
						{
							// Loading goes through ManLevel on the parent, so the tile must be a
							// child of that object.
							GameObject obj = transform.parent.gameObject;
							ManLevel ML = (ManLevel)obj.GetComponent(typeof(ManLevel));
							// Scene names are one-based: LevelNum 4 loads "Lev5".
							ML.ChangeToLoading("Lev"+(LevelNum+1));
							MD.SetCurrentLevel(LevelNum);
							MD.SaveCurrentLevel(LevelNum);
							MD.PlaySource("selectog",false,1);
						}
						
					}
					// Runs whether or not the release hit the tile, restoring the unlocked look.
					exSprite SP = (exSprite)this.GetComponent(typeof(exSprite));
					int index = SP.atlas.GetIndexByName(unlockname);
					if(index!=SP.index)
					{
						SP.SetSprite (SP.atlas,index,false);
					}
				}
			}
		}
		
		if(Input.touchCount>0)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				// bMove clears only when touch 0 ends, after this frame's input has already been
				// skipped; the unlocked look below is applied again, so a drag leaves no pressed tile.
				bMove = false;
				bchange = false;
			}
		}
		// Applies the unlocked look once, and again after each touch ends, for indices 0 to 49;
		// bchange is set only when the data object is found.
		if(!bchange && LevelNum>=0 && LevelNum < 50)
		{
			{
				GameObject obj = GameObject.FindGameObjectWithTag("data");
				if(obj!=null)
				{
					// A local that hides the MD field and is looked up again on each pass.
					ManData MD = (ManData)obj.GetComponent (typeof(ManData));
					if(MD.LD[LevelNum].State == 1)
					{
						exSprite SP = (exSprite)this.GetComponent(typeof(exSprite));
						SP.SetSprite (SP.atlas,SP.atlas.GetIndexByName(unlockname),false);
						// At least two digits: LevelNum 6 gives "07", so Num1 shows nums3_0 and
						// Num2 shows nums3_7.
						string strNum = string.Format("{0:D2}",LevelNum+1);
						
						for(int i = 0;i<strNum.Length;i++)
						{
							GameObject obj_num = (this.transform.FindChild("Num"+(i+1))).gameObject;
							exSprite SP_num = (exSprite)obj_num.GetComponent (typeof(exSprite));
							SP_num.SetSprite (SP_num.atlas,SP_num.atlas.GetIndexByName("nums3_"+strNum.Substring(i,1)),false);
						}
					}
					bchange = true;
				}
			}
		}
	}
	
	public void DisplayLevel(int level)
	{
		this.LevelNum = level - 1;
		// Level 7 gives "07". The digits use the nums4_ sprites here, and Update switches them to
		// nums3_ for unlocked levels.
		string strNum = string.Format("{0:D2}",LevelNum+1);
		
		for(int i = 0;i<strNum.Length;i++)
		{
			GameObject obj_num = (this.transform.FindChild("Num"+(i+1))).gameObject;
			exSprite SP_num = (exSprite)obj_num.GetComponent (typeof(exSprite));
			SP_num.SetSprite (SP_num.atlas,SP_num.atlas.GetIndexByName("nums4_"+strNum.Substring(i,1)),false);
		}
	}
	
	public int GetLevelStar()
	{
		// Returns 0 until DisplayLevel has assigned a level.
		if(LevelNum>=0)
		{
			GameObject obj = GameObject.FindGameObjectWithTag("data");
			ManData MD = (ManData)obj.GetComponent (typeof(ManData));
			
			return MD.LD[LevelNum].Star;
		}
		return 0;
	}
}
