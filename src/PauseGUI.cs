/*
 * Shows the pause window, with resume, sound toggle and home buttons, over a dimmed screen. The
 * sound setting is copied from the audio manager at construction, edited by the toggle in Window,
 * and written back in Action whenever it differs. Resume closes the window. Home closes it and
 * opens a break-game question. Init must run before Draw, and Close unloads the textures and drops
 * the styles.
 */
using UnityEngine;

public class PauseGUI : IGUIBase {

	private GUIStyle					resumeButtonStyle;
	private GUIStyle					soundButtonStyle;
	private GUIStyle					homeButtonStyle;
	
	private Texture2D					windowImg;
	private Texture2D					resumeButtonUpImg;
	private Texture2D					resumeButtonDownImg;
	private Texture2D					soundButtonUpImg;
	private Texture2D					soundButtonDownImg;
	private Texture2D					homeButtonUpImg;
	private Texture2D					homeButtonDownImg;
	
	private bool						isSoundEnable;
	
	private float						windowX;
	private float						windowY;
	private float						windowW;
	private float						windowH;
	
	private float						resumeButtonX;
	private float						resumeButtonY;
	
	private float						soundButtonX;
	private float						soundButtonY;

	private float						homeButtonX;
	private float						homeButtonY;

	private float						buttonW;
	private float						buttonH;

	public PauseGUI(bool _show, bool _islayout):base(_show, _islayout) {
		isSoundEnable = Control.audioManager.isSoundEnable;
	}
	
	public override void Init() {
		iId		= GUIDef.GUI_PAUSE;
		windowImg				= Resources.Load("Image/PauseWindow", typeof(Texture2D)) as Texture2D;
		resumeButtonUpImg		= Resources.Load("Image/ResumeButtonUp", typeof(Texture2D)) as Texture2D;
		resumeButtonDownImg		= Resources.Load("Image/ResumeButtonDown", typeof(Texture2D)) as Texture2D;
		
		resumeButtonStyle = new GUIStyle();
		resumeButtonStyle.normal.background = resumeButtonUpImg;
		resumeButtonStyle.active.background = resumeButtonDownImg;
		
		soundButtonUpImg		= Resources.Load("Image/SoundButtonUp", typeof(Texture2D)) as Texture2D;
		soundButtonDownImg		= Resources.Load("Image/SoundButtonDown", typeof(Texture2D)) as Texture2D;
		soundButtonStyle = new GUIStyle();
		// As a toggle, this style shows the Down image while sound is off (normal) and the Up
		// image while it is on (onNormal).
		soundButtonStyle.normal.background = soundButtonDownImg;
		soundButtonStyle.onNormal.background = soundButtonUpImg;
		
		homeButtonUpImg			= Resources.Load("Image/HomeButtonUp", typeof(Texture2D)) as Texture2D;
		homeButtonDownImg		= Resources.Load("Image/HomeButtonDown", typeof(Texture2D)) as Texture2D;
		homeButtonStyle = new GUIStyle();
		homeButtonStyle.normal.background = homeButtonUpImg;
		homeButtonStyle.active.background = homeButtonDownImg;
		
		windowW				= windowImg.width * Graphic.scaleX;
		windowH				= windowImg.height * Graphic.scaleX;
		windowX				= 0;
		windowY				= 0;
		
		// The three buttons share one row 106 units down and step 112 units across. All three are
		// sized from the resume image.
		resumeButtonX		= windowX + 38 * Graphic.scaleX;
		resumeButtonY		= windowY + 106 * Graphic.scaleX;
		
		soundButtonX		= windowX + 150 * Graphic.scaleX;
		soundButtonY		= windowY + 106 * Graphic.scaleX;
		
		homeButtonX			= windowX + 262 * Graphic.scaleX;
		homeButtonY			= windowY + 106 * Graphic.scaleX;
		
		buttonW				= resumeButtonUpImg.width * Graphic.scaleX;
		buttonH				= resumeButtonUpImg.height * Graphic.scaleX;
		
		// The base class uses these to size the GUI.Window rectangle in Draw.
		iWidth				= (int) windowW;
		iHeight				= (int) windowH;
		
		iStatus				= STATUS_OPEN;
	}
	
	public override GUIResource LoadLayout() {
		return null;
	}
	
	public override int LoadRes(int _count) {
		return 0;
	}
	
	public override void Close() {
		Resources.UnloadAsset(windowImg);
		Resources.UnloadAsset(resumeButtonUpImg);
		Resources.UnloadAsset(resumeButtonDownImg);
		Resources.UnloadAsset(soundButtonUpImg);
		Resources.UnloadAsset(soundButtonDownImg);
		Resources.UnloadAsset(homeButtonUpImg);
		Resources.UnloadAsset(homeButtonDownImg);
		
		resumeButtonStyle = null;
		soundButtonStyle = null;
		homeButtonStyle = null;
	}
	
	public override void Action() {
		// Only a changed value is pushed, so SoundEnable is not called on passes where the toggle
		// was left alone.
		if(Control.audioManager.isSoundEnable != isSoundEnable) {
			Control.audioManager.SoundEnable(isSoundEnable);
		}
	}
	
	public override void Draw() {
		// GUIStyle.none leaves the frame undrawn. Bringing the window to the front each call keeps
		// it above the others.
		GUI.Window(iId, new Rect(x, y, iCurrentWidth, iCurrentHeight), Window, string.Empty, GUIStyle.none);
		GUI.BringWindowToFront(iId);
	}
	
	void Window(int windowID) {
		GUI.DrawTexture(new Rect(windowX, windowY, windowW, windowH), windowImg);
		// Returning here skips the toggle and home button for the rest of this pass once resume is
		// pressed.
		if(GUI.Button(new Rect(resumeButtonX, resumeButtonY, buttonW, buttonH), string.Empty, resumeButtonStyle)) {
			ProcessEvent(1);
			return;
		}
		// GUI.Toggle returns the new state rather than changing its argument, so the result must
		// be stored back to survive to the next frame and to Action.
		isSoundEnable = GUI.Toggle(new Rect(soundButtonX, soundButtonY, buttonW, buttonH), isSoundEnable, string.Empty, soundButtonStyle);
		if(GUI.Button(new Rect(homeButtonX, homeButtonY, buttonW, buttonH), string.Empty, homeButtonStyle)) {
			ProcessEvent(2);
		}
	}
	
	public override void DrawLoad(int _count) {
	}
	
	public override void DrawBG() {
	}

	public override void DrawMask() {
		// The whole screen behind the window is dimmed with GUIManager.MASK_ALPHA.
		Graphic.DrawAlpha(new Rect(0, 0, Screen.width, Screen.height), GUIManager.MASK_ALPHA);
	}
	
	public override void GUIEvent(int _eventType) {
		Debug.Log("PauseGUI _eventType="+_eventType);
		Control.audioManager.PlaySound(AudioManager.SOUND_MENU);
		// Code 1 is resume and code 2 is home. The menu sound plays first for any code.
		if(_eventType == 1) {
			Control.guiManager.CloseGUI();
		}
		else if(_eventType == 2) {
			// This window is closed before the question window is opened in its place.
			Control.guiManager.CloseGUI();
			Control.guiManager.OpenGUI(new QuestionGUI(false, false, QuestionGUI.BREAK_GAME, new BreakGameQuestionEvent()));
		}
	}
}
