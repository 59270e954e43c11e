/** 关卡相机：检测点击，通知按钮，删除被点中的木块 */
using UnityEngine;

/// <summary>
/// Casts the layer-8 ray on press and on release and tells every MouseMes subscriber what was hit.
/// A release over a "PIECE" removes that piece and fades the hint away; a release over "replay"
/// fades to the loaded level again.
/// </summary>
public class CamControl : MonoBehaviour {
	public delegate int MouseDownObj(GameObject src, int Mesid, Vector3 pos);
	public event MouseDownObj MouseMes;

	RaycastHit hitt = new RaycastHit();		/** 选择到的对象 */

	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0)){
			SendMouse(1);
		}else if(Input.GetMouseButtonUp(0)){
			GameObject obj = SendMouse(2);
			if(null == obj){
				return;
			}
			if(obj.tag == "PIECE"){
				Destroy(obj);
				GameObject g = GameObject.Find("HintBut");
				if(g != null){
					HintObj h = (HintObj)g.GetComponent(typeof(HintObj));
					h.AlphaNumDis();
				}
			}else if(obj.name == "replay"){
				SplashScreen s = (SplashScreen)GameObject.Find("Main Camera").GetComponent(typeof(SplashScreen));
				s.levelToLoad = Application.loadedLevelName;
				s.StartFade();
			}
		}
	}

	/** 发送消息：1=按下 2=弹起，返回击中的对象 */
	GameObject SendMouse(int Mesid){
		Camera cam = (Camera)GameObject.Find("Main Camera").GetComponent(typeof(Camera));
		Ray ray = cam.ScreenPointToRay(Input.mousePosition);
		Physics.Raycast(ray, out hitt, Mathf.Infinity, 1 << 8);
		GameObject obj = null;
		if(null != hitt.transform){
			obj = hitt.transform.gameObject;
		}
		if(MouseMes != null){
			MouseMes(obj, Mesid, hitt.point);
		}
		return obj;
	}
}
