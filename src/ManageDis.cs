/*
 * Runs one level's play session. It pairs collision reports between jewels into single hit effects
 * and watches the jewels in ColliderList for leaving the screen. It ends the level when neither a
 * collider nor a PIECE-tagged object remains. SetGameOver records the outcome in ManData's level
 * table, saves it and starts a SplashScreen fade, and FadeOut then stops Update from acting again.
 */
using UnityEngine;
using System.Collections.Generic;

public class ManageDis : MonoBehaviour
{
    
    public GameObject UI;
    public GameObject PieceGemObj;
    public GameObject FlyObj;

    /// <summary>
    /// Collisions reported by one object that are waiting for the other object's report.
    /// </summary>
    private List<CollidData> ColidList = new List<CollidData>();
    public List<GameObject> ColliderList = new List<GameObject>();
    public List<GameObject> RigibodyList = new List<GameObject>();
	private ManData MD;
	private bool FadeOut = false;
	private float nowaspect;
	// Use this for initialization
	void Start()
	{
        GameObject obj = GameObject.FindGameObjectWithTag("data");
        MD = (ManData)obj.GetComponent(typeof(ManData));
        Camera cam = (Camera)GameObject.Find("Main Camera").GetComponent(typeof(Camera));
        nowaspect = cam.aspect;
		if(!MD.isPlaying("menubgog"))
		{
			MD.PlaySource("menubgog", true, 2);
		}

        Instantiate(UI);
        

	}

	// Update is called once per frame
	void Update()
	{
		// After a game over Update does nothing, so it triggers SetGameOver only once.
		if(FadeOut) 
            return;

        if (Application.platform == RuntimePlatform.WindowsPlayer && Input.GetKeyDown(KeyCode.Escape))
        {
            Application.LoadLevel("select");
            return;
        }
        CheckJewelOut();
        
        // The level is won when ColliderList is empty and no PIECE-tagged objects are left in the
        // scene.
        if (ColliderList.Count == 0)
        {
            GameObject[] gemarray = GameObject.FindGameObjectsWithTag("PIECE");
            if (gemarray.Length == 0)
                SetGameOver(0);
        }
    } 
    public void ClearObj(GameObject obj, GameObject obj1, Vector3 pos)
    {
        // The loop breaks right after Remove, because continuing a foreach over a changed list
        // would throw.
        foreach (GameObject tmp in ColliderList)
        {
            if (tmp == obj)
            {
                ColliderList.Remove(tmp);
                break;
            }
        }
        // The first report of a pair is stored. The matching report, with the objects in either
        // order, consumes it, plays the sounds and spawns the piece and fly effects at the stored
        // spot, so a pair reported twice yields one effect.
        int index = FindCollidObj(obj, obj1);
        if (index >= 0)
        {
            MD.PlaySource("jewelscollidog", false, 1);
            MD.PlaySource("jewelsflyog", false, 1);
            CollidData collidobj = ColidList.ToArray()[index];
            GameObject gpobj = Instantiate(PieceGemObj) as GameObject;
            gpobj.transform.position = new Vector3(collidobj.pos.x, collidobj.pos.y, collidobj.pos.z - 1);
            Instantiate(FlyObj, collidobj.pos, Quaternion.identity);
            ColidList.RemoveAt(index);
          
        }
        else
        {
            CollidData co = new CollidData();
            co.CollidObj1 = obj;
            co.CollidObj2 = obj1;
            co.pos = new Vector3(pos.x,pos.y,obj.transform.position.z - 50);
            ColidList.Add(co);
        }
    }

    private int FindCollidObj(GameObject obj, GameObject obj1)
    {
        int index = 0;

        foreach (CollidData co in ColidList)
        {
            if ((obj == co.CollidObj1 && obj1 == co.CollidObj2) || (obj == co.CollidObj2 && obj1 == co.CollidObj1))
            {
                return index;
            }
            index++;
        }
        return -1;
    }

    private void CheckJewelOut()
    {
       
        // The bounds follow the screen: half of 480 times the aspect plus 30 horizontally, and 340
        // vertically. At aspect 1.5 a jewel is out once |x| > 390.
        float tempwidth = 480 * camera.aspect;
        foreach (GameObject obj in ColliderList)
        {
            if (Mathf.Abs(obj.transform.position.x) > (tempwidth/2 + 30) || Mathf.Abs(obj.transform.position.y)>340)
            {
                SetGameOver(2);
                break;
            }
        }
    }

    /// <summary>
    /// Keeps at most Md.UnlockCount levels open but unstarred. It counts the open levels with no
    /// star, then opens locked levels from index iCurrentLevel upward, saving each, until that
    /// count is reached. Example: with UnlockCount 3 and one open unplayed level, up to two more
    /// are opened.
    /// </summary>
    public void UnlockLevel(ManData Md,int iCurrentLevel)
    {
        int unlockCount = 0;
        
        for (var j = 0; j < Md.MaxLevel; j++)
        {
            if (Md.LD[j].Star == 0 && Md.LD[j].State == 1)
            {
                unlockCount++;
            }
        }
        
        
       
        for (int i = iCurrentLevel; i < Md.MaxLevel; i++)
        {
            if (unlockCount < Md.UnlockCount)
            {
                if (Md.LD[i].State == 0)
                {
                    Md.LD[i].State = 1;
                    unlockCount++;
                    Md.SaveData(i);
                }
            }
            else
                break;
        }
    }
    public void SetGameOver(int Reason)
    {
       
        print("Game over Reason is"+Reason);
        // Reason 1 leaves the menu music running; every other reason pauses it.
        if(Reason!=1)
            MD.PausePlay("menubgog");
        
        SplashScreen splach = (SplashScreen)GameObject.Find("Main Camera").GetComponent(typeof(SplashScreen));
        FadeOut = true;

        // Reason 0 is a win, and its stars come from the level timer.
        if(Reason == 0)
        {
            GameObject FillGB = GameObject.Find("fill");
            TimeObj temptimefill = (TimeObj)FillGB.GetComponent(typeof(TimeObj));
            int getgrade = temptimefill.GetStar();
            string strlevelname = Application.loadedLevelName;
            // The level index is the scene name after its first three characters, minus one; a
            // name like abc12 gives 11.
            int nActivation = int.Parse(strlevelname.Substring(3)) - 1;
            MD.LD[nActivation].Star = getgrade;
            MD.SaveData(nActivation);
            UnlockLevel(MD, MD.GetCurrentLevel());
            splach.levelToLoad = "over";
            splach.StartFade();
           
        }
        else if(Reason == 1)
        {
            // Reason 1 returns to Select without touching level data.
            splach.levelToLoad = "Select";
            splach.StartFade();
        }
        else if(Reason == 2)
        {
            // Reasons 2 and 3 record zero stars and go to over. Any other value only pauses the
            // music and sets FadeOut.
            string strlevelname = Application.loadedLevelName;
            int nActivation = int.Parse(strlevelname.Substring(3)) - 1;
            MD.LD[nActivation].Star = 0;
            MD.SaveData(nActivation);
            splach.levelToLoad = "over";
            splach.StartFade();
        }
		else if(Reason == 3) 
		{
            string strlevelname = Application.loadedLevelName;
            int nActivation = int.Parse(strlevelname.Substring(3)) - 1;
            MD.LD[nActivation].Star = 0;
            MD.SaveData(nActivation);
			splach.levelToLoad = "over";
			
			splach.StartFade();
		}
    }

    /// <summary>
    /// One pending collision: the two objects and the spot where the hit effect should appear.
    /// </summary>
    private class CollidData
    {
        public GameObject CollidObj1;
        public GameObject CollidObj2;
        public Vector3 pos;
    }
}
