/** 管理片头漫画动画 */
using UnityEngine;

/// <summary>
/// Runs the intro comic as a per-frame state machine. State -1 starts the sounds, states 0 and 2
/// slide panels, and states 1 and 3 to 9 fade panel alpha. State 10 matches no branch, so Update
/// only waits there while SplashScreen loads the "start" scene. Each InitStateN resets the shared
/// motion or fade fields before the matching DealStateN reads them on the next frame.
/// </summary>
public class ManageMovie : MonoBehaviour {
	/** 各个漫画对应对象的引用 */
	private GameObject comic1 = null;
	private GameObject comic2 = null;
	private GameObject comic3 = null;
	private GameObject comic4 = null;
	private GameObject comic5 = null;
	private GameObject comic6 = null;
	private GameObject comic7 = null;

	/** 黑色纯色和白色纯色背景对象引用 */
	private GameObject black = null;
	private GameObject white = null;

	/** tap对象的引用 */
	GameObject tap = null;

	/** 管理状态的变量 */
	private int state = -1;

	/** 表示是否显示tap字样 */
	private bool bdisplay = true;


	/// <summary>
	/// Sound player found in Start on the object tagged "data". State changes start and stop clips
	/// through it, so Start must find it before the first Update.
	/// </summary>
	private ManData MD;
	
	/** 移动部分动画的参数变量 */
	private float destx = -304.8996f;
	/// <summary>
	/// Slide target x and speed in units per second. State 0 uses these initial values, and
	/// InitState2 overwrites both for comic3.
	/// </summary>
	private float shudu = 200.0f;
	
	/** 透明度动画相关的变量 */
	private float StartAlpha = 0.0f;
	private float EndAlpha = 1.0f;
	private float UseTime = 2.0f;
	/// <summary>
	/// Current fade value, advanced by Shudu each frame. It can overshoot EndAlpha on the last
	/// frame, which is why every write goes through Mathf.Clamp01.
	/// </summary>
	private float alpha;
	/// <summary>
	/// Fade rate per second, computed as (EndAlpha - StartAlpha) / UseTime. Its sign tells the
	/// completion test which way to compare, so StartAlpha must differ from EndAlpha or a fade
	/// state never ends.
	/// </summary>
	private float Shudu;
	
	/** tap字样透明度相关变量 */
	private float TapAlpha = 1.0f;
	/// <summary>
	/// TapAlpha and TapShudu serve only as a blink timer for tap's active flag; TapAlpha is never
	/// written to a material.
	/// </summary>
	private float TapShudu = 2.0f;

	void Start () {
		// 得到各个漫画的对象引用
		comic1 = GameObject.Find("comic1");
		comic2 = GameObject.Find("comic2");
		comic3 = GameObject.Find("comic3");
		comic4 = GameObject.Find("comic4");
		comic5 = GameObject.Find("comic5");
		comic6 = GameObject.Find("comic6");
		comic7 = GameObject.Find("comic7");

		// 得到背景的引用
		black = GameObject.Find("bgblack");
		white = GameObject.Find("bgwhite");

		// 得到tap引用
		tap = GameObject.Find("tap");

		// 初始化漫画显示
		comic2.active = false;
		// Only comic1 and the black background stay visible at start. Each later panel is enabled
		// by the InitStateN that first fades it in.
		comic3.active = false;
		comic4.active = false;
		comic5.active = false;
		comic6.active = false;
		comic7.active = false;
		white.active = false;
		
		// 第一次播放时不显示tap图片，之后播放时可以点击跳过
		if(!PlayerPrefs.HasKey("CollederMapDataTap")){
			// The key is absent only on the first run. That run hides the prompt and disables
			// skipping, and storing the key makes later runs show the blinking tap and accept a
			// skip.
			tap.active = false;
			bdisplay = false;
			PlayerPrefs.SetInt("CollederMapDataTap", 1);
		}

		
		GameObject g;
		g = GameObject.FindGameObjectWithTag("data");
		MD = (ManData)g.GetComponent(typeof(ManData));
	}
	
	void Update () {
		// 动画状态转换
		if(state < 0){
			// State -1 lasts one frame: it starts the background and entry clips, and state 0
			// begins the slide on the next frame.
			MD.PlaySource("scebgog", true, 2);
			MD.PlaySource("StepIn", false, 1);
			state = 0;
		}else if(state == 0){// 漫画1移动进入
			DealState0();
		}else if(state == 1){// 漫画2透明度渐变
			DealState1();
		}else if(state == 2){// 漫画3往左移动
			DealState2();
		}else if(state == 3){// 漫画1、2、3渐变消失
			DealState3();
		}else if(state == 4){// 漫画4出现
			DealState4();
		}else if(state == 5){// 漫画5出现
			DealState5();
		}else if(state == 6){// 漫画6出现
			DealState6();
		}else if(state == 7){// 漫画4、5、6消失
			DealState7();
		}else if(state == 8){// 漫画7出现
			DealState8();
		}else if(state == 9){// 漫画7消失
			DealState9();
		}
		
		// 出现tap字样
		if(bdisplay == true){
			// 显示tap
			DealTap();
			// 检测用户是否点击屏幕
			if(Input.GetMouseButtonUp(0)){
				// A release of mouse button 0 anywhere on screen skips, with no raycast. The same
				// shutdown as the end of DealState9 follows.
				MD.StopPlay("Step");
				MD.StopPlay("scebgog");
				
				// State 10 has no branch in Update, so the animation freezes where it is. Clearing
				// bdisplay keeps this block from starting the fade a second time.
				state = 10;
				
				bdisplay = false;
				
				// 渐变切换到开始场景
        		SplashScreen s = (SplashScreen)GameObject.Find("Main Camera").GetComponent(typeof(SplashScreen));
				s.levelToLoad = "start";
				s.StartFade();
			}
		}
	}
	
	/** 处理状态0，移动到当前图片停下 */
	private void DealState0(){
		// Moves comic1 along its own x axis by speed times frame time; at 200 units/s and 0.02 s
		// per frame that is 4 units.
		comic1.transform.Translate(shudu * Time.deltaTime, 0.0f, 0.0f);
		if(comic1.transform.position.x >= destx){
			// Snaps to destx so an overshoot on the last frame does not leave the panel past its
			// resting place.
			comic1.transform.position = new Vector3(destx, 
					comic1.transform.position.y, 
					comic1.transform.position.z);
			
			InitState1();
			state = 1;
		}
	}
	
	/** 初始化状态1 */
	private void InitState1(){
		// StepIn is cut here even if it is still playing, and GuiYI plays while comic2 fades in.
		MD.StopPlay("StepIn");
		MD.PlaySource("GuiYI", false, 1);
		
		// comic2 gets alpha 0 before it is activated, so it never shows for a frame at its
		// material's previous alpha.
		alpha = StartAlpha;
		comic2.renderer.materials[0].color = new Color(comic2.renderer.materials[0].color.r, 
				comic2.renderer.materials[0].color.g, 
				comic2.renderer.materials[0].color.b, 
				Mathf.Clamp01(alpha));
		comic2.active = true;
		
		// With StartAlpha 0, EndAlpha 1 and UseTime 2, this gives 0.5 per second, so the fade
		// takes about 2 seconds.
		Shudu = (EndAlpha - StartAlpha) / UseTime;
	}
	
	/** 处理状态1，渐变出现 */
	private void DealState1(){
		alpha += Shudu * Time.deltaTime;
		
		comic2.renderer.materials[0].color = new Color(comic2.renderer.materials[0].color.r, 
				comic2.renderer.materials[0].color.g, 
				comic2.renderer.materials[0].color.b, 
				Mathf.Clamp01(alpha));
		// Completion test for either direction: rising fades end at alpha >= EndAlpha and falling
		// ones at alpha <= EndAlpha. The same test recurs in every fade state.
		if((Shudu > 0 && alpha >= EndAlpha) || (Shudu < 0 && alpha <= EndAlpha)){
			// 初始化移动时的数据
			InitState2();
			state = 2;
		}
	}
	
	/** 初始化状态2 */
	private void InitState2(){
		MD.StopPlay("GuiYI");
		MD.PlaySource("Step", true, 2);
		
		// Reuses the slide fields for comic3: the negative speed moves it left at 150 units/s
		// until x reaches 314.1614. Unlike state 0, there is no snap at the end.
		destx = 314.1614f;
		shudu = -150.0f;
		comic3.active = true;
	}
	
	/** 处理状态2，移动到目标位置 */
	private void DealState2(){
		comic3.transform.Translate(shudu * Time.deltaTime, 0.0f, 0.0f);
		if(comic3.transform.position.x <= destx){
			InitState3();
			state = 3;
		}
	}
	
	/** 初始化状态3 */
	private void InitState3(){
		// Reverses the fade: (0 - 1) / 2 = -0.5 per second, so comic1 to comic3 go from opaque to
		// transparent in about 2 seconds.
		StartAlpha = 1.0f;
		EndAlpha = 0.0f;
		UseTime = 2.0f;
		
		// All three panels are set to alpha 1 first, so the shared fade starts from the same value
		// for each, whatever their materials held.
		alpha = StartAlpha;
		Shudu = (EndAlpha - StartAlpha) / UseTime;
		
		comic1.renderer.materials[0].color = new Color(comic1.renderer.materials[0].color.r, 
				comic1.renderer.materials[0].color.g, 
				comic1.renderer.materials[0].color.b, 
				Mathf.Clamp01(alpha));
		comic2.renderer.materials[0].color = new Color(comic2.renderer.materials[0].color.r, 
				comic2.renderer.materials[0].color.g, 
				comic2.renderer.materials[0].color.b, 
				Mathf.Clamp01(alpha));
		comic3.renderer.materials[0].color = new Color(comic3.renderer.materials[0].color.r, 
				comic3.renderer.materials[0].color.g, 
				comic3.renderer.materials[0].color.b, 
				Mathf.Clamp01(alpha));
	}
	
	/** 处理状态3 */
	private void DealState3(){
		alpha += Shudu * Time.deltaTime;
		
		comic1.renderer.materials[0].color = new Color(comic1.renderer.materials[0].color.r, 
				comic1.renderer.materials[0].color.g, 
				comic1.renderer.materials[0].color.b, 
				Mathf.Clamp01(alpha));
		comic2.renderer.materials[0].color = new Color(comic2.renderer.materials[0].color.r, 
				comic2.renderer.materials[0].color.g, 
				comic2.renderer.materials[0].color.b, 
				Mathf.Clamp01(alpha));
		comic3.renderer.materials[0].color = new Color(comic3.renderer.materials[0].color.r, 
				comic3.renderer.materials[0].color.g, 
				comic3.renderer.materials[0].color.b, 
				Mathf.Clamp01(alpha));
		if((Shudu > 0 && alpha >= EndAlpha) || (Shudu < 0 && alpha <= EndAlpha)){
			// Panels are deactivated once transparent, so they no longer render under the next
			// group.
			comic1.active = false;
			comic2.active = false;
			comic3.active = false;
			
			// 初始化状态4
			InitState4();
			state = 4;
		}
	}
	
	/** 初始化状态4 */
	private void InitState4(){
		// The Step loop started in InitState2 ends here, and the door clip accompanies comic4.
		MD.StopPlay("Step");
		MD.PlaySource("Door", false, 1);
		
		StartAlpha = 0.0f;
		EndAlpha = 1.0f;
		UseTime = 2.0f;
		
		alpha = StartAlpha;
		Shudu = (EndAlpha - StartAlpha) / UseTime;
		
		comic4.renderer.materials[0].color = new Color(comic4.renderer.materials[0].color.r, 
				comic4.renderer.materials[0].color.g, 
				comic4.renderer.materials[0].color.b, 
				Mathf.Clamp01(alpha));
		comic4.active = true;
	}
	
	/** 处理状态4 */
	private void DealState4(){
		alpha += Shudu * Time.deltaTime;
		
		comic4.renderer.materials[0].color = new Color(comic4.renderer.materials[0].color.r, 
				comic4.renderer.materials[0].color.g, 
				comic4.renderer.materials[0].color.b, 
				Mathf.Clamp01(alpha));
		if((Shudu > 0 && alpha >= EndAlpha) || (Shudu < 0 && alpha <= EndAlpha)){
			// 初始化状态5
			InitState5();
			state = 5;
		}
	}
	
	/** 初始化状态5 */
	private void InitState5(){
		MD.PlaySource("mousedown", false, 1);
		
		StartAlpha = 0.0f;
		EndAlpha = 1.0f;
		// Shorter duration gives a rate of 1 per second, so comic5 appears in about 1 second;
		// InitState6 uses the same timing for comic6.
		UseTime = 1.0f;
		
		alpha = StartAlpha;
		Shudu = (EndAlpha - StartAlpha) / UseTime;
		
		comic5.renderer.materials[0].color = new Color(comic5.renderer.materials[0].color.r, 
				comic5.renderer.materials[0].color.g, 
				comic5.renderer.materials[0].color.b, 
				Mathf.Clamp01(alpha));
		comic5.active = true;
	}
	
	/** 处理状态5 */
	private void DealState5(){
		alpha += Shudu * Time.deltaTime;
		
		comic5.renderer.materials[0].color = new Color(comic5.renderer.materials[0].color.r, 
				comic5.renderer.materials[0].color.g, 
				comic5.renderer.materials[0].color.b, 
				Mathf.Clamp01(alpha));
		if((Shudu > 0 && alpha >= EndAlpha) || (Shudu < 0 && alpha <= EndAlpha)){
			// 初始化状态6
			InitState6();
			state = 6;
		}
	}
	
	/** 初始化状态6 */
	private void InitState6(){
		MD.PlaySource("DoorOpenL", false, 1);
		
		StartAlpha = 0.0f;
		EndAlpha = 1.0f;
		UseTime = 1.0f;
		
		alpha = StartAlpha;
		Shudu = (EndAlpha - StartAlpha) / UseTime;
		
		comic6.renderer.materials[0].color = new Color(comic6.renderer.materials[0].color.r, 
				comic6.renderer.materials[0].color.g, 
				comic6.renderer.materials[0].color.b, 
				Mathf.Clamp01(alpha));
		comic6.active = true;
	}
	
	/** 处理状态6 */
	private void DealState6(){
		alpha += Shudu * Time.deltaTime;
		
		comic6.renderer.materials[0].color = new Color(comic6.renderer.materials[0].color.r, 
				comic6.renderer.materials[0].color.g, 
				comic6.renderer.materials[0].color.b, 
				Mathf.Clamp01(alpha));
		if((Shudu > 0 && alpha >= EndAlpha) || (Shudu < 0 && alpha <= EndAlpha)){
			// 初始化状态7
			InitState7();
			state = 7;
		}
	}
	
	/** 初始化状态7 */
	private void InitState7(){
		// comic4 to comic6 fade out together over 2 seconds, in the same way InitState3 handles
		// comic1 to comic3.
		StartAlpha = 1.0f;
		EndAlpha = 0.0f;
		UseTime = 2.0f;
		
		alpha = StartAlpha;
		Shudu = (EndAlpha - StartAlpha) / UseTime;
		
		comic4.renderer.materials[0].color = new Color(comic4.renderer.materials[0].color.r, 
				comic4.renderer.materials[0].color.g, 
				comic4.renderer.materials[0].color.b, 
				Mathf.Clamp01(alpha));
		comic5.renderer.materials[0].color = new Color(comic5.renderer.materials[0].color.r, 
				comic5.renderer.materials[0].color.g, 
				comic5.renderer.materials[0].color.b, 
				Mathf.Clamp01(alpha));
		comic6.renderer.materials[0].color = new Color(comic6.renderer.materials[0].color.r, 
				comic6.renderer.materials[0].color.g, 
				comic6.renderer.materials[0].color.b, 
				Mathf.Clamp01(alpha));
	}
	
	/** 处理状态7 */
	private void DealState7(){
		alpha += Shudu * Time.deltaTime;
		
		comic4.renderer.materials[0].color = new Color(comic4.renderer.materials[0].color.r, 
				comic4.renderer.materials[0].color.g, 
				comic4.renderer.materials[0].color.b, 
				Mathf.Clamp01(alpha));
		comic5.renderer.materials[0].color = new Color(comic5.renderer.materials[0].color.r, 
				comic5.renderer.materials[0].color.g, 
				comic5.renderer.materials[0].color.b, 
				Mathf.Clamp01(alpha));
		comic6.renderer.materials[0].color = new Color(comic6.renderer.materials[0].color.r, 
				comic6.renderer.materials[0].color.g, 
				comic6.renderer.materials[0].color.b, 
				Mathf.Clamp01(alpha));
		if((Shudu > 0 && alpha >= EndAlpha) || (Shudu < 0 && alpha <= EndAlpha)){
			comic4.active = false;
			comic5.active = false;
			comic6.active = false;
			
			// 初始化状态8
			InitState8();
			state = 8;
		}
	}
	
	/** 初始化状态8 */
	private void InitState8(){
		MD.PlaySource("DoorOpen", false, 1);
		
		StartAlpha = 0.0f;
		EndAlpha = 1.0f;
		UseTime = 2.0f;
		
		alpha = StartAlpha;
		Shudu = (EndAlpha - StartAlpha) / UseTime;
		
		comic7.renderer.materials[0].color = new Color(comic7.renderer.materials[0].color.r, 
				comic7.renderer.materials[0].color.g, 
				comic7.renderer.materials[0].color.b, 
				Mathf.Clamp01(alpha));
		comic7.active = true;
	}
	
	/** 处理状态8 */
	private void DealState8(){
		alpha += Shudu * Time.deltaTime;
		
		comic7.renderer.materials[0].color = new Color(comic7.renderer.materials[0].color.r, 
				comic7.renderer.materials[0].color.g, 
				comic7.renderer.materials[0].color.b, 
				Mathf.Clamp01(alpha));
		if((Shudu > 0 && alpha >= EndAlpha) || (Shudu < 0 && alpha <= EndAlpha)){
			InitState9();
			state = 9;
		}
	}
	
	/** 初始化状态9 */
	private void InitState9(){
		StartAlpha = 1.0f;
		EndAlpha = 0.0f;
		UseTime = 2.0f;
		
		alpha = StartAlpha;
		Shudu = (EndAlpha - StartAlpha) / UseTime;
		
		// Swapping the black background for the white one makes comic7 fade out toward white
		// instead of black.
		black.active = false;
		white.active = true;
		
		comic7.renderer.materials[0].color = new Color(comic7.renderer.materials[0].color.r, 
				comic7.renderer.materials[0].color.g, 
				comic7.renderer.materials[0].color.b, 
				Mathf.Clamp01(alpha));
	}
	
	/** 处理状态9 */
	private void DealState9(){
		alpha += Shudu * Time.deltaTime;
		
		comic7.renderer.materials[0].color = new Color(comic7.renderer.materials[0].color.r, 
				comic7.renderer.materials[0].color.g, 
				comic7.renderer.materials[0].color.b, 
				Mathf.Clamp01(alpha));
		// End of the comic: the same shutdown as a tap skip, after which no state branch runs
		// again.
		if((Shudu > 0 && alpha >= EndAlpha) || (Shudu < 0 && alpha <= EndAlpha)){
			MD.StopPlay("Step");
			MD.StopPlay("scebgog");
			
			state = 10;
			
			bdisplay = false;
			
			// 渐变切换到开始场景
       		SplashScreen s1 = (SplashScreen)GameObject.Find("Main Camera").GetComponent(typeof(SplashScreen));
			// Scene name handed to SplashScreen; its StartFade then performs the scene change.
			s1.levelToLoad = "start";
			s1.StartFade();
		}
	}
	
	/** 处理tap字样 */
	private void DealTap(){
		// Blink cycle: TapAlpha starts at 1 with rate 2, so the first frame pushes it past 1. The
		// rate then becomes -4 and tap hides. About 0.25 s later TapAlpha drops below 0, the rate
		// returns to 2, and tap shows for about 0.5 s until TapAlpha passes 1 again.
		if(TapShudu > 0){
			TapAlpha += TapShudu * Time.deltaTime;
			if(TapAlpha > 1.0f){
				// -2 × 2 = -4, so the hidden phase runs twice as fast as the visible one.
				TapShudu = -2.0f * TapShudu;
				tap.active = false;
			}
		}else if(TapShudu < 0){
			TapAlpha += TapShudu * Time.deltaTime;
			if(TapAlpha < 0.0f){
				// -(-4) / 2 = 2 restores the original rate, so each cycle repeats with the same
				// timing.
				TapShudu = -TapShudu / 2;
				tap.active = true;
			}
		}
	}
}
