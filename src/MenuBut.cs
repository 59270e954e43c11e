/** 处理菜单界面上的按钮 */
using UnityEngine;

/// <summary>
/// Each menu button carries this component, and every instance raycasts on each mouse press and
/// release. Only the button under the pointer reacts, while the others fall back to their up
/// sprite.
/// </summary>
public class MenuBut : MonoBehaviour {
	/// <summary>
	/// Sprite names in the exSprite atlas for the pressed and released looks; an empty name skips
	/// that swap.
	/// </summary>
	public string downName = "";
	public string upName = "";

	RaycastHit hitt = new RaycastHit();		/** 选择到的对象 */
	ManData MD;
	
	// Use this for initialization
	void Start () {
		GameObject g;
		g = GameObject.FindGameObjectWithTag("data");
		MD = (ManData)g.GetComponent(typeof(ManData));
	}
	
	// Update is called once per frame
	void Update () {
		// 检测用户点击
		if(Input.GetMouseButtonDown(0)){
			Camera physicsCameraComponent = (Camera)GameObject.Find("Main Camera").GetComponent(typeof(Camera));
			if(physicsCameraComponent != null){
				Ray physicsRay = physicsCameraComponent.ScreenPointToRay(Input.mousePosition);
				// Only colliders on layer 8 are hit (mask 1 << 8). On a miss hitt.transform is
				// null, so the check below treats it as not this button.
				Physics.Raycast(physicsRay, out hitt, float.PositiveInfinity, (1 << 8));
				
				// 如果击中对象
				if((null != hitt.transform) && (hitt.transform.gameObject == gameObject)){					
					// 执行按钮被按下效果
					MD.PlaySource("menubutog", false, 1);
					exSprite sp = (exSprite)GetComponent(typeof(exSprite));
					if(downName.Length > 0){
						sp.SetSprite(sp.atlas, sp.atlas.GetIndexByName(downName));
					}
				}else{
					// 否则默认状态
					exSprite sp = (exSprite)GetComponent(typeof(exSprite));
					if(upName.Length > 0){
						int index = sp.atlas.GetIndexByName(upName);
						// Comparing with the current index avoids setting a sprite that is already
						// shown.
						if(index != sp.index){
							sp.SetSprite(sp.atlas, index);
						}
					}
				}
			}
		}else if(Input.GetMouseButtonUp(0)){
			Camera physicsCameraComponent = (Camera)GameObject.Find("Main Camera").GetComponent(typeof(Camera));
			if(physicsCameraComponent != null){
				Ray physicsRay = physicsCameraComponent.ScreenPointToRay(Input.mousePosition);
				Physics.Raycast(physicsRay, out hitt, float.PositiveInfinity, (1 << 8));
				
				// 如果击中对象
				if((null != hitt.transform) && (hitt.transform.gameObject == gameObject)){
					// 执行按钮弹起效果
					exSprite sp = (exSprite)GetComponent(typeof(exSprite));
					if(upName.Length > 0){
						int index = sp.atlas.GetIndexByName(upName);
						if(index != sp.index){
							sp.SetSprite(sp.atlas, index);
						}
					}
					// The action is chosen by a substring of the hit object's name, checked in
					// this order, so a name containing more than one key runs only the first
					// match. StartBut fades with whatever levelToLoad the camera's SplashScreen
					// already holds.
					if(hitt.transform.gameObject.name.IndexOf("StartBut") >= 0){
						SplashScreen s = (SplashScreen)(GameObject.Find("Main Camera")
								.GetComponent(typeof(SplashScreen)));
						s.StartFade();
					}else if(hitt.transform.gameObject.name.IndexOf("ExitBut") >= 0){
						GameObject ui_parent = GameObject.Find("UI");
						MUIObj uiobj = (MUIObj)ui_parent.GetComponent(typeof(MUIObj));
						uiobj.CallAdSplash();
					}else if(hitt.transform.gameObject.name.IndexOf("HelpBut") >= 0){
						GameObject ui_parent = GameObject.Find("UI");
						MUIObj uiobj = (MUIObj)ui_parent.GetComponent(typeof(MUIObj));
						uiobj.StartHelp();
					}else if(hitt.transform.gameObject.name.IndexOf("BackBut") >= 0){
						GameObject ui_parent = GameObject.Find("UI");
						MUIObj uiobj = (MUIObj)ui_parent.GetComponent(typeof(MUIObj));
						// BackBut acts only while the UI object's state is 2; in any other state
						// the release only restores the sprite.
						if(uiobj.state == 2)
							uiobj.StartState3();
					}else if(hitt.transform.gameObject.name.IndexOf("ShareBut") >= 0){
						// 调用分享
						GameObject ui_parent = GameObject.Find("UI");
						MUIObj uiobj = (MUIObj)ui_parent.GetComponent(typeof(MUIObj));
						uiobj.CallShareApp();
					}else if(hitt.transform.gameObject.name.IndexOf("MoreBut") >= 0){
						// 调用跳转界面
						GameObject ui_parent = GameObject.Find("UI");
						MUIObj uiobj = (MUIObj)ui_parent.GetComponent(typeof(MUIObj));
						uiobj.CallMoreActivity();
					}
				}else{
					exSprite sp = (exSprite)GetComponent(typeof(exSprite));
					if(upName.Length > 0){
						int index = sp.atlas.GetIndexByName(upName);
						if(index != sp.index){
							sp.SetSprite(sp.atlas, index);
						}
					}
				}
			}
		}
	}
}
