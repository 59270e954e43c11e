/*
 * File helpers for Application.persistentDataPath, each joining that directory and the given name
 * with "//". They test whether a file exists, delete it if present, read all its bytes, and write
 * bytes to it.
 */
using UnityEngine;
using System.IO;


public class ManageAd : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    private bool isExsist(string name)
    {
        FileInfo f = new FileInfo(Application.persistentDataPath + "//" + name);
        if (!f.Exists)
        {

            return false;
        }
        return true;
    }
    private void DeleteFile(string name)
    {
        FileInfo f = new FileInfo(Application.persistentDataPath + "//" + name);
        if (!f.Exists)
        {
            return;
        }
        f.Delete();
    }
    /// <summary>
    /// Returns null when the file is missing, otherwise its whole contents.
    /// </summary>
    private byte[] ReadFile(string name)
    {
        FileInfo f = new FileInfo(Application.persistentDataPath + "//" + name);
        if (!f.Exists)
        {
            return null;
        }

        return File.ReadAllBytes(Application.persistentDataPath + "//" + name);

    }

    private void CreateFile(string name, byte[] content)
    {
        FileInfo f = new FileInfo(Application.persistentDataPath + "//" + name);
        FileStream fs;
        // An existing file is deleted and recreated, so the new content replaces it entirely
        // rather than overwriting only its start.
        if (f.Exists == false)
        {
            fs = f.Create();
        }
        else
        {
            f.Delete();
            fs = f.Create();
        }

        fs.Write(content, 0, content.Length);
        fs.Close();
        fs.Dispose();

    }



}
