/*
 * Holds level progress and settings in memory and mirrors them to PlayerPrefs; it also spawns and
 * manages audio objects as its own children. Awake loads saved data, or creates and saves defaults
 * when the marker key is absent. Start keeps the object alive across scene loads. PlaySource,
 * isPlaying, StopPlay, PausePlay and Update all work on the AudioSources parented under this
 * object, matching them by clip name.
 */
using UnityEngine;
using System.Collections.Generic;

public class ManData : MonoBehaviour
{
    /// <summary>
    /// Pairs a lookup name with a prefab that carries an AudioSource. PlaySource instantiates a
    /// copy of the prefab.
    /// </summary>
    [System.Serializable]
    public class AudioData{
        [SerializeField]
        public string AudioName;
        [SerializeField]
        public GameObject go;
    }
    /// <summary>
    /// FindObByName searches this list in order and returns the first matching name.
    /// </summary>
    public List<AudioData> AudioList = new List<AudioData>();

    public LevlelData[] LD;
    /// <summary>
    /// Only the value 1 enables sound or music; any other value mutes it in PlaySource. These
    /// fields, not the stored prefs, are what PlaySource reads.
    /// </summary>
    public int music = 1;
    public int sound = 1;
    public int RateCount;
    public int bRate = 0;
    /// <summary>
    /// On a fresh save, levels 0 to UnlockCount - 1 start with State 1 and all others with State 0.
    /// </summary>
    public int UnlockCount = 3;
    /// <summary>
    /// Sets the size of LD, the number of levels saved and loaded, and the upper bound of
    /// SetCurrentLevel.
    /// </summary>
    public int MaxLevel = 50;
    int mCurrentLevel=0;

    // Use this for initialization
    void Awake()
    {
        // Loading in Awake means LD is ready before any Start method reads it.
        InitData();
    }

    void Start()
    {
        // Keeps this object and its audio children across scene loads. The tag check in
        // MUIObj.Awake is what prevents a second copy.
        DontDestroyOnLoad(this);
    }

    public int GetCurrentLevel()
    {
        return mCurrentLevel;
    }
    /// <summary>
    /// Out-of-range values are ignored: with MaxLevel 50, 49 is accepted and 50 or -1 leaves the
    /// level unchanged. The new value is not saved until SaveCurrentLevel or SavaAllData runs.
    /// </summary>
    public void SetCurrentLevel(int LevelNum)
    {
        if (LevelNum >= 0 && LevelNum < MaxLevel)
        {
            mCurrentLevel = LevelNum;
        }
    }
    void Update()
    {
        // Scans children from last to first, assuming each has an AudioSource. It destroys at most
        // one finished non-looping source per frame and then stops the scan.
        int count = transform.GetChildCount();
        for (int i = count - 1; i >= 0; --i)
        {
            GameObject obj = transform.GetChild(i).gameObject;
            AudioSource go = (AudioSource)obj.GetComponent(typeof(AudioSource));
            if (!go.isPlaying && !go.loop)
            {
                DestroyObject(obj);
                break;
            }
        }
    }

    void OnColleder()
    {
        SavaAllData();
    }

    public class LevlelData
    {
        public int State;//0:无法打开 1:可以打开 2:录过像
        public int BestScore;
        public int CurrentScore;
        public int Star;
        public int Index;
        public int RetryCount;
    }
    void InitData()
    {
        LD = new LevlelData[MaxLevel];
        // The CollederMapData marker is written by SavaAllData, so it exists after the first
        // launch. Later launches load the saved values instead of rebuilding defaults.
        if (PlayerPrefs.HasKey("CollederMapData"))
        {
            for (int i = 0; i < MaxLevel; ++i)
            {
                LD[i] = new LevlelData();
                // PlayerPrefs.GetInt returns 0 for a missing key. CurrentScore is neither loaded
                // nor saved, so it starts at 0 on every launch.
                LD[i].Star = PlayerPrefs.GetInt("CollederData_LD_" + i + "_Star");
                LD[i].BestScore = PlayerPrefs.GetInt("CollederpData_LD_" + i + "_BestScore");
                LD[i].State = PlayerPrefs.GetInt("CollederData_LD_" + i + "_State");
                LD[i].Index = PlayerPrefs.GetInt("CollederData_LD_" + i + "_Index");
                LD[i].RetryCount = PlayerPrefs.GetInt("CollederData_LD_" + i + "_RetryCount");
            }
            mCurrentLevel = PlayerPrefs.GetInt("CollederData_CurrentLevel");
            music = PlayerPrefs.GetInt("CollederData_Music",1);
            sound = PlayerPrefs.GetInt("CollederData_Sound",1);
            RateCount = PlayerPrefs.GetInt("CollederData_RateCount", 0);
            bRate = PlayerPrefs.GetInt("CollederData_bRate", 0);
        }
        else
        {
            for (int i = 0; i < MaxLevel; ++i)
            {
                LD[i] = new LevlelData();
                LD[i].Star = 0;//当前星星数目
                LD[i].BestScore = 0;//最好记录
                LD[i].CurrentScore = 0;//当前分数
                LD[i].RetryCount = 0;//当前重试数
                // With UnlockCount 3, levels 0, 1 and 2 get State 1 and levels 3 to 49 get State
                // 0.
                if (i < UnlockCount)
                {
                    LD[i].State = 1;
                }
                else
                {
                    LD[i].State = 0;
                }
                LD[i].Index = i;//地图编号
            }
            mCurrentLevel = 0;
            // Saving here writes the marker key, so the next launch takes the load branch.
            SavaAllData();
        }
    }

    /// <summary>
    /// IndexTemp must be between 0 and MaxLevel - 1, or indexing LD throws. Each call writes the
    /// five stored fields of one level.
    /// </summary>
    public void SaveData(int IndexTemp)
    {
        PlayerPrefs.SetInt("CollederData_LD_" + IndexTemp + "_Star", LD[IndexTemp].Star);
        PlayerPrefs.SetInt("CollederpData_LD_" + IndexTemp + "_BestScore", LD[IndexTemp].BestScore);
        PlayerPrefs.SetInt("CollederData_LD_" + IndexTemp + "_State", LD[IndexTemp].State);
        PlayerPrefs.SetInt("CollederData_LD_" + IndexTemp + "_Index", LD[IndexTemp].Index);
        PlayerPrefs.SetInt("CollederData_LD_" + IndexTemp + "_RetryCount", LD[IndexTemp].RetryCount);
    }

    public void SaveCurrentLevel(int cur)
    {
        PlayerPrefs.SetInt("CollederData_CurrentLevel", cur);
    }

    /// <summary>
    /// Writes only the preference. The caller must also set music itself for PlaySource to follow
    /// the change.
    /// </summary>
    public void SaveMusic(int tmusic)
    {
        PlayerPrefs.SetInt("CollederData_Music", tmusic);
    }
    public void SaveSound(int tsound)
    {
        PlayerPrefs.SetInt("CollederData_Sound", tsound);
    }

    public void SaveRate()
    {
        PlayerPrefs.SetInt("CollederData_RateCount", RateCount);
        PlayerPrefs.SetInt("CollederData_bRate", bRate);
    }

    /// <summary>
    /// Writes the marker, then every level, then the music and sound flags, the rating fields and
    /// the current level.
    /// </summary>
    public void SavaAllData()
    {
        PlayerPrefs.SetInt("CollederMapData", 1);
        for (int i = 0; i < MaxLevel; ++i)
        {
            SaveData(i);
        }
        PlayerPrefs.SetInt("CollederData_Music", music);
        PlayerPrefs.SetInt("CollederData_Sound", sound);
        SaveRate();
        SaveCurrentLevel(mCurrentLevel);
    }

    //根据名称得出音频物体
    public GameObject FindObByName(string name)
    {
        foreach(AudioData ad in AudioList)
        {
            if(ad.AudioName==name)
            {
                return ad.go;
            }
        }
        return null;
    }

    //1=声音 2=背景音乐
    public void PlaySource(string audioname,bool loop=false,int type=1)
    {
        // Type 1 is gated by sound; every other type, including 2, is gated by music. If the flag
        // is off or the name is not in AudioList, nothing plays.
        bool cPlay = false;
        if (type == 1)
        {
            if (sound == 1)
            {
                cPlay = true;
            }
        }
        else
        {
            if (music == 1)
            {
                cPlay = true;
            }
        }
        if (cPlay)
        {
            GameObject obj = FindObByName(audioname);
            if(obj==null)
            {
                return;
            }

            GameObject objinst = null;
            // Background music reuses an existing child whose clip name equals audioname, so this
            // only works when the clip is named like its AudioList entry. Scanning downward, the
            // lowest-index match wins.
            if (type == 2)//如果是BGM
            {
                int count = transform.GetChildCount();
                for (int i = count - 1; i >= 0; --i)
                {
                    GameObject objTemp = transform.GetChild(i).gameObject;
                    AudioSource go = (AudioSource)objTemp.GetComponent(typeof(AudioSource));
                    if (go.clip.name == audioname)
                    {
                        objinst = objTemp;
                    }
                }
            }

            if (objinst == null)
            {
                objinst = Instantiate(obj) as GameObject;
            }
            AudioSource goinst = (AudioSource)objinst.GetComponent(typeof(AudioSource));
            goinst.loop = loop;
            goinst.Play();
            GameObject CaObj = GameObject.Find("Main Camera");
            if (CaObj != null)
            {
                objinst.transform.position=new Vector3(CaObj.transform.position.x,CaObj.transform.position.y,CaObj.transform.position.z);
            }
            // Parenting under this object lets Update, isPlaying, StopPlay and PausePlay find the
            // source, and it moves with this object across scenes.
            objinst.transform.parent = gameObject.transform;
        }
    }
    //判断指定音频资源是不是正在播放
    public bool isPlaying(string audioname)
    {
        // Returns the playing state of the first child, from the highest index down, whose clip
        // name matches. Returns false when no child matches.
        int count = transform.GetChildCount();
        for (int i = count - 1; i >= 0; --i)
        {
            GameObject obj = transform.GetChild(i).gameObject;
            AudioSource go = (AudioSource)obj.GetComponent(typeof(AudioSource));
            if (go.clip.name == audioname)
            {
                return go.isPlaying;
            }
        }
        return false;
    }
    //停止指定音频
    public void StopPlay(string audioname)
    {
        // Stops every playing child with this clip name, from the last child down. A looping match
        // is destroyed and ends the scan. Stopped non-looping matches stay as children until
        // Update removes them.
        int count = transform.GetChildCount();
        for (int i = count - 1; i >= 0; --i)
        {
            GameObject obj = transform.GetChild(i).gameObject;
            AudioSource go = (AudioSource)obj.GetComponent(typeof(AudioSource));
            if (go.isPlaying)
            {
                if (go.clip.name == audioname)
                {
                    go.Stop();
                    if (go.loop)
                    {
                        DestroyObject(obj);
                        break;
                    }
                }
            }
        }
    }
    
    public void PausePlay(string audioname)
    {
        // Pauses every currently playing child whose clip name matches; it keeps them as children
        // and destroys none.
        int count = transform.GetChildCount();
        for (int i = count - 1; i >= 0; --i)
        {
            GameObject obj = transform.GetChild(i).gameObject;
            AudioSource go = (AudioSource)obj.GetComponent(typeof(AudioSource));
            if (go.isPlaying)
            {
                if (go.clip.name == audioname)
                {
                    go.Pause();
                }
            }
        }
    }
}
