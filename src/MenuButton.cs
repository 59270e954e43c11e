/** 处理菜单按钮：按下和弹起时切换图片，弹起时结束游戏 */
 
using UnityEngine;

/// <summary>
/// Unlike MenuBut, this button does no raycast of its own. CamControl on the main camera reports
/// pointer events through its MouseMes delegate, and Start subscribes MouseMessage to it.
/// </summary>
public class MenuButton : MonoBehaviour {
	CamControl camcontrol;
	RaycastHit hitt = new RaycastHit();		/** 选择到的对象 */
	Camera camera;							/** 主摄像头 */
	public string DownName;					/** 按下后图片名称 */				
	public string UpName;					/** 弹起后图片名称 */

	// Use this for initialization
	void Start () {
		GameObject g = GameObject.Find("Main Camera");
		camcontrol = (CamControl)g.GetComponent(typeof(CamControl));
		camcontrol.MouseMes += new CamControl.MouseDownObj(MouseMessage);
	}
	
	/** 与相机类沟通，接收相机类的消息 */
	public int MouseMessage(GameObject src, int Mesid, Vector3 pos){
		// Events about any other object reset this button to its up sprite, whatever the message
		// id.
		if(src == gameObject){
			if(Mesid == 1){			// 按下
				exSprite sp = (exSprite)GetComponent(typeof(exSprite));
				if(DownName.Length > 0){
					int index = sp.atlas.GetIndexByName(DownName);
					if(index != sp.index){
						sp.SetSprite(sp.atlas, index);
					}
				}
			}else if(Mesid == 2){	// 弹起
				exSprite sp = (exSprite)GetComponent(typeof(exSprite));
				if(UpName.Length > 0){
					int index = sp.atlas.GetIndexByName(UpName);
					if(index != sp.index){
						sp.SetSprite(sp.atlas, index);
					}
				}
				
				// 获取ManageDis类，调用函数，范围值会决定游戏状态
				GameObject g1;
				g1 = GameObject.Find("Main Camera");
				if(g1 != null){
					// The sound plays before SetGameOver(1) is called, and both steps are skipped
					// if no object named "Main Camera" exists.
					ManageDis mandis = (ManageDis)g1.GetComponent(typeof(ManageDis));
					
					// 播放按钮声音
					GameObject g2 = GameObject.FindGameObjectWithTag("data");
					if(g2 != null){
						ManData MD = (ManData)g2.GetComponent(typeof(ManData));
						// 因为声音在关闭前，所以如果音乐不能关闭，退出的就无声音了
						// 所以退出就固定有声音退出了
						MD.PlaySource("menubutog", false, 1);
					}
					
					mandis.SetGameOver(1);
				}
			}
		}else{
			exSprite sp = (exSprite)GetComponent(typeof(exSprite));
			if(UpName.Length > 0){
				int index = sp.atlas.GetIndexByName(UpName);
				if(index != sp.index){
					sp.SetSprite(sp.atlas, index);
				}
			}
		}
		// The return value is always 0, as required by the delegate's int signature.
		return 0;
	}
	
	// Update is called once per frame
	void Update () {

	}
}
