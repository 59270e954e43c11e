/*
 * Loads a help image into this sprite, reading a cached copy from Application.persistentDataPath
 * when one exists and otherwise downloading it from url and caching the bytes. The sprite's width
 * and height are then set to the image's pixel size.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class help : MonoBehaviour {
	
	public string url = "http://img.example/unity/img/bomb_expert.png";
	// Use this for initialization
	IEnumerator Start ()
	{
		print(Application.persistentDataPath);
		WWW www = null;
		Texture2D tex = null;
		if(isExsist("bomb_expert.png")){
			// LoadImage resizes this 1x1 placeholder to the decoded image's size.
			tex = new Texture2D(1, 1, TextureFormat.ARGB32, false);
			tex.LoadImage(ReadFile("bomb_expert.png"));
		}else {
			www = new WWW(url);
			yield return www;
			// Bytes are cached only when the download succeeds; the downloaded texture is used
			// either way.
			if(www.isDone && www.error == null){
				CreateFile("bomb_expert.png",www.bytes);
			}
			tex = www.texture;
		}
		exSprite s = (exSprite)GetComponent(typeof(exSprite));
		s.width = tex.width;
	 	s.height = tex.height;
		renderer.material.mainTexture = tex;
	}
	
	bool isExsist(string name)
	{
		FileInfo f = new FileInfo(Application.persistentDataPath +"//" +name);
		if(!f.Exists)
		{
			return false;
		}else {
			return true;
		}
		
	}
	void DeleteFile(string name)
	{
		FileInfo f = new FileInfo(Application.persistentDataPath +"//" +name);
		if(!f.Exists){
			return ;
		}
		f.Delete();
	}
	byte[] ReadFile(string name){
		FileInfo f = new FileInfo(Application.persistentDataPath +"//" +name);
		if(!f.Exists){
			return null;
		}
		return File.ReadAllBytes(Application.persistentDataPath +"//" +name);
		
	}
	/// <summary>
	/// An existing file is deleted and recreated, so the new content fully replaces the old.
	/// </summary>
	void CreateFile(string name, byte[] content)
	{
		FileStream fs;
		FileInfo f = new FileInfo(Application.persistentDataPath +"//" +name);
		if(!f.Exists)
		{
			fs = f.Create();
		}else {
			f.Delete();
			fs = f.Create();
		}
		fs.Write(content,0,content.Length);
		fs.Close();
		fs.Dispose();
	}
	// Update is called once per frame
	void Update () {
	
	}
}
