using UnityEngine;

public class SplashScreen : MonoBehaviour {
	
	public enum LogoPositioning {  // Two values for the positioning of the logo.
		Centered,
		Stretched
	}
	
	public enum SplashType {   // Two possible types of splash screen.
		LoadNextLevelThenFadeOut,    // Starts loading the next level once the splash screen has faded in.
		FadeOutThenLoadNextLevel     // Plays a standalone splash screen and loads the next level once it's finished fading out.
	}
	
	private enum FadeStatus {  // Use an enumerator to track the state of the SplashScreen.
		FadeIn,
		FadeWaiting,
		FadeOut,
		FadeIdle 
	}
	
	public Texture2D splashLogo;   // A texture displaying the splash screen - works well with just your logo designed for a transparent background.
	public string levelToLoad = "";   // The name of the level that needs to be loaded, just remember to match case!
	private float fadeSpeed = 2.5f;   // How fast the splash screen will fade in and out.
	private float waitTime = 0.0f;   // How much time to wait between fading in and fading out.
	public bool waitForInput = false;  // Waits for input if you want it.
	float timeFadingInFinished;   // The time at which the image finished fading in.
	public SplashType splashType;  // Our splash type as set in the editor using the enumerator above.
	private float alpha = 0.0f;    // The alpha layer we start with.  We're fading from a full transparent to opaque image using this.
	Camera oldCam;   // Allows us to delete all old cameras when we load the next level if we need to.
	GameObject oldCamGO;   // A pointer to the camera object so we can blow it away when we're finished with it.
	FadeStatus status = FadeStatus.FadeIdle;   // Keeps track of the Enum FadeStatus above.
	private LogoPositioning logoPositioning;   // Assigns the EnumLogoPositioning to a private variable.
	Rect splashLogoPos = new Rect();    // This is where our splash screen appears on the screen.  IE - full screen, centered, etc.
	bool loadingNextLevel = false;   // At the start we're not loading the next level.  Keeps track of that.

	void Start() {
		oldCam = Camera.main;     // Grab the main camera.
		oldCamGO = Camera.main.gameObject;      // Again, make another copy so we can dispose of it later.
		// The logo is drawn at its own size only when it is wider than the screen; otherwise it
		// fills the screen.
		if (logoPositioning == LogoPositioning.Centered) {
			if (splashLogo.width > Screen.width) {
				splashLogoPos.x = (Screen.width * 0.5f) - (splashLogo.width * 0.5f);
				splashLogoPos.y = (Screen.height * 0.5f) - (splashLogo.height * 0.5f);
				splashLogoPos.width = splashLogo.width;
				splashLogoPos.height = splashLogo.height;
			} else {
				splashLogoPos.x = 0.0f;
				splashLogoPos.y = 0.0f;
				splashLogoPos.width = Screen.width;
				splashLogoPos.height = Screen.height;
			}
			// If we're stretching, then we're pretty much in the top left corner and have to hit the other two points.  We'll make this big!
		} else {
			splashLogoPos.x = 0.0f;
			splashLogoPos.y = 0.0f;
			splashLogoPos.width = Screen.width;
			splashLogoPos.height = Screen.height;			
		}
		

		// This check makes sure that there is more than one level in the build settings and a level name is set.
		if (Application.levelCount <= 1 || levelToLoad == string.Empty) {
		    Debug.Log("I need to have a level to load or the value of level To load is wrong!");
			return;
		}
	}
	
	void Update() {
		switch (status) {
		case FadeStatus.FadeIn:
			alpha += Time.deltaTime * fadeSpeed;   // Fade in the image.
			break;
		
		// With waitForInput, time is ignored and any key ends the wait; otherwise it waits
		// waitTime seconds after fade-in.
		case FadeStatus.FadeWaiting:  // Waits anywhere from zero wait time to a little forever.
			if ((!waitForInput && Time.time >= (timeFadingInFinished + waitTime)) || (waitForInput && Input.anyKey)) {
				status = FadeStatus.FadeOut;
			}
			break;
		
		case FadeStatus.FadeOut:
			// At fadeSpeed 2.5 a full fade in or out takes about 0.4 seconds.
			alpha += (-Time.deltaTime * fadeSpeed);  // Yes, this is how we fade...  :)
			break;
		
		case FadeStatus.FadeIdle: // Means we're done or nothing has been called yet.
			break;
		}
	}
	
	public void StartFade() {
		if (status == FadeStatus.FadeIdle) {   // Only start when nothing is in progress.
			// In this mode the level loads while the logo is still shown, so the script and camera
			// must outlive the load.
			if (splashType == SplashType.LoadNextLevelThenFadeOut) {  // The splash screen has to survive loading the next level.
				DontDestroyOnLoad(this);    // Keeps our splash screen from getting destroyed when the next level is loaded.
				DontDestroyOnLoad(Camera.main);   // Keeps our splash screen camera intact.
			}
			status = FadeStatus.FadeIn;   // Start fading in.
		}
	}
	
	void OnGUI() {
		if (splashLogo != null && status != FadeStatus.FadeIdle) {   // Sanity check to see if we have a splash screen...
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, Mathf.Clamp01(alpha));   // Company logo fade by assigning the alpha to the assumed color.
			GUI.DrawTexture(splashLogoPos, splashLogo);  // Draws the actual texture as previously set.
			// Phase changes happen here in OnGUI rather than Update; alpha passes 1 and is clamped
			// so waiting starts from fully opaque.
			if (alpha > 1.0f) {   // Start our loading business...
				status = FadeStatus.FadeWaiting;   // Fully faded in, now wait.
				timeFadingInFinished = Time.time;  // Remember when fading in finished.
				alpha = 1.0f;  // Clamp alpha to fully opaque.
					if (splashType == SplashType.LoadNextLevelThenFadeOut) {  // If it's not singular splash type...
						// The kept camera is pushed below the new level's cameras so the level
						// renders normally beneath the GUI logo.
						oldCam.depth = -1000;   // Reset the camera depth so it's the only one being used now and going forward...
						loadingNextLevel = true;  // We're loading the next level.
						Application.LoadLevel (levelToLoad);   // The big load...
					}
			}
			// After fading out, the other mode loads now; the carried-over mode instead removes
			// its camera and this script.
			if (alpha < 0.0f) {     // Fully faded out, so we can stop.
				if (splashType == SplashType.FadeOutThenLoadNextLevel) {   // Singular splash screen loads the next level now.
					Application.LoadLevel (levelToLoad);
				} else {
					Destroy(oldCamGO);   // Use the old camera stored and destroy it!
					Destroy(this);   // Use "this" SplashScreen code object and destroy it too.
				}
			}
		}
	}
	
	void OnLevelWasLoaded(int lvlIdx) {   // Gets called every time a new level is loaded.
		if (loadingNextLevel) {
			// Only in the carried-over mode does the old camera coexist with the new level's
			// camera, whose audio listener would otherwise be duplicated.
			Destroy(oldCam.GetComponent<AudioListener>());    // Destroying the old audio listener or else we have two of them.
			Destroy(oldCam.GetComponent<GUILayer>());    // This is here just in case you use a GUILayer.
		}
	}
	
	void OnDrawGizmos() {   // Shows it in the editor so we know something is there.
		Gizmos.color = new Color(1, 0, 0, 0.5F);
		Gizmos.DrawCube(transform.position, new Vector3(1, 1, 1));
	}
	
}
