/** 此文件负责处理声音按钮点击事件 */
using UnityEngine;

/// <summary>
/// Toggles sound on or off. The down sprite marks the off state (music 0) and the up sprite the on
/// state. A release over the button flips the flag, applies it to ManData and saves it.
/// </summary>
public class MusicBut : MonoBehaviour {
	RaycastHit hitt = new RaycastHit();		/** 选择到的对象 */
	/// <summary>
	/// 1 means on and 0 means off. Without a "data" object the value comes from the PlayerPrefs key
	/// "CollederData_Music", defaulting to 1.
	/// </summary>
	int music;				/** 播放声音 or 关闭声音 */
	ManData MD;				/** ManData引用 */
	
	public string downName = "";			/** 按钮按下图片名称 */				
	public string upName = "";				/** 按钮弹起图片名称 */
	
	/// <summary>
	/// Same setup as Start. Update calls it again once a tagged "data" object appears, so a toggle
	/// made without one is not undone by the saved preference.
	/// </summary>
	void Init(){ 
		GameObject g = GameObject.FindGameObjectWithTag("data");
		if(g != null){
			MD = (ManData)g.GetComponent(typeof(ManData));
			music = MD.music;
		}else{
			// 直接读取
			music = PlayerPrefs.GetInt("CollederData_Music", 1);
		}
		
		// Only the off state swaps the sprite here; the on state leaves the current sprite as it
		// is.
		if(music == 0){
			exSprite sp = (exSprite)GetComponent(typeof(exSprite));
			sp.SetSprite(sp.atlas, sp.atlas.GetIndexByName(downName));
		}
	}
	
	// Use this for initialization
	void Start () {
		// 是否开启了声音功能
		GameObject g = GameObject.FindGameObjectWithTag("data");
		if(g != null){
			MD = (ManData)g.GetComponent(typeof(ManData));
			music = MD.music;
		}else{
			// 直接读取
			music = PlayerPrefs.GetInt("CollederData_Music", 1);
		}

		// 如果声音关闭，将图片初始状态设置为down状态
		if(music == 0){
			exSprite sp = (exSprite)GetComponent(typeof(exSprite));
			sp.SetSprite(sp.atlas, sp.atlas.GetIndexByName(downName));
		}
	}
	
	// Update is called once per frame
	void Update () {
		// 如果还没有取得ManData，重新初始化
		if(MD == null && GameObject.FindGameObjectWithTag("data") != null){
			// MD stays null until Init finds the data object, so this branch stops running once
			// Init succeeds; Init then replaces music with MD.music.
			Init();
		}
		
		// 检测用户点击
		if(Input.GetMouseButtonDown(0)){
			Camera physicsCameraComponent = (Camera)GameObject.Find("Main Camera").GetComponent(typeof(Camera));
			if(physicsCameraComponent != null){
				Ray physicsRay = physicsCameraComponent.ScreenPointToRay(Input.mousePosition);
				Physics.Raycast(physicsRay, out hitt, float.PositiveInfinity, (1 << 8));
				
				// 如果击中对象
				if((null != hitt.transform) && (hitt.transform.gameObject == gameObject)){					
					// 执行开或者关声音按钮被按下效果
					exSprite sp = (exSprite)GetComponent(typeof(exSprite));
					// While pressed, the button previews the state a release would switch to: up
					// when sound is off, down when it is on.
					if(music == 0){
						sp.SetSprite(sp.atlas, sp.atlas.GetIndexByName(upName));
					}else{
						sp.SetSprite(sp.atlas, sp.atlas.GetIndexByName(downName));
					}
				}else{
					// 否则默认状态
					exSprite sp = (exSprite)GetComponent(typeof(exSprite));
					if(music == 0){
						sp.SetSprite(sp.atlas, sp.atlas.GetIndexByName(downName));
					}else{
						sp.SetSprite(sp.atlas, sp.atlas.GetIndexByName(upName));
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
					// This up swap is replaced right below whenever music becomes 0, so the final
					// sprite always follows the new flag.
					if(upName.Length > 0){
						int index = sp.atlas.GetIndexByName(upName);
						if(index != sp.index){
							sp.SetSprite(sp.atlas, index);
						}
					}
					
					// 设置不同状态的音乐按钮
					if(music == 0){ // 开启声音
						music = 1;
						sp.SetSprite(sp.atlas, sp.atlas.GetIndexByName(upName));
					}else{ 						// 关闭声音
						music = 0;
						sp.SetSprite(sp.atlas, sp.atlas.GetIndexByName(downName));
					}
					
					// 修改ManData里的music值并即刻生效，开启或关闭背景音乐，同时保存状态
					if(MD == null){
						// 获取ManData
						GameObject g = GameObject.FindGameObjectWithTag("data");
						if(g != null){
							MD = (ManData)g.GetComponent(typeof(ManData));
						}
					}
					
					// With no data object yet, only the local flag and sprite change; nothing is
					// played, stopped or saved.
					if(MD != null){
						MD.music = music;
						if(music == 1){
							// 开启背景音乐
							MD.PlaySource("menubgog", true, 2);
						}else{
							// 关闭背景音乐
							MD.StopPlay("menubgog");
						}
						// 保存
						MD.SaveMusic(music);
						// The click sound plays after saving, in both directions.
						MD.PlaySource("menubutog", false, 1);
					}
				}else{
					exSprite sp = (exSprite)GetComponent(typeof(exSprite));
					// A release off the button resets an enlarged sprite scale to 1, 1 and redraws
					// the sprite for the current flag.
					if(sp.scale.x > 1.0f){
						sp.scale = new Vector2(1.0f, 1.0f);
					}
					if(music == 0){
						sp.SetSprite(sp.atlas, sp.atlas.GetIndexByName(downName));
					}else{
						sp.SetSprite(sp.atlas, sp.atlas.GetIndexByName(upName));
					}
				}
			}
		}
	}
}
