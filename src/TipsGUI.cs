/*
 * Shows a tips panel whose layout is a GUIResource named "TipsGUI". It draws layout image 1 and a
 * start button at layout rect 2, using button textures loaded in Init. Pressing start sets the
 * game manager's running flags and closes the panel. No mask is drawn.
 */
using UnityEngine;

public class TipsGUI : IGUIBase {
	
	private GUIStyle startButtonStyle;
	private Texture2D startButtonUpImg;
	private Texture2D startButtonDownImg;

	public TipsGUI(bool _show, bool _islayout):base(_show, _islayout){

	}
	
	public override void Init(){
		iId = GUIDef.GUI_TIPS;
		startButtonUpImg = (Texture2D)Resources.Load ("Image/TipsStartButtonUp", typeof(Texture2D));
		startButtonDownImg = (Texture2D)Resources.Load ("Image/TipsStartButtonDown", typeof(Texture2D));
		startButtonStyle = new GUIStyle ();
		startButtonStyle.normal.background = startButtonUpImg;
		startButtonStyle.active.background = startButtonDownImg;
		iStatus = STATUS_OPEN;
	}
	
	public override GUIResource LoadLayout(){	//加载布局/**<
		GUIResource _gui = new GUIResource("TipsGUI",true,-1,-1);
		return _gui;
	}

	public override int LoadRes(int _count){	//加载资源/**<
		return 0;
	}

	public override void Close(){				//关闭界面/**<
		Resources.UnloadAsset (startButtonUpImg);
		Resources.UnloadAsset (startButtonDownImg);

		startButtonStyle = null;
	}
	public override void Action(){
		
	}
	
	public override void Draw(){
		GUI.Window (iId, new Rect (x, y, iCurrentWidth, iCurrentHeight), Window, string.Empty, GUIStyle.none);
		GUI.BringWindowToFront (iId);
	}
	
	private void Window(int windowID){
		// guiRes stays null until the layout has loaded, so nothing is drawn before then.
		if(guiRes == null){
			return;
		}
		// Indices 1 and 2 require the layout to hold at least three rects and images. Entry 0 is
		// not used here.
		GUI.DrawTexture (guiRes.rects[1], guiRes.images[1]);
		if(GUI.Button (guiRes.rects[2], string.Empty, startButtonStyle)){
			ProcessEvent(1);
		}
	}
	
	public override void DrawLoad(int _count){
		
	}
	//画背景界面/**<
	public override void DrawBG(){
		
	}
	//画遮罩/**<
	public override void DrawMask(){
		
	}

	public override void GUIEvent(int _eventType){
		if(_eventType == 1){
			Control.audioManager.PlaySound (AudioManager.SOUND_MENU);
			// These flags are set before CloseGUI, so the game is marked running before the panel
			// goes away.
			Control.gameManager.isGameRunning = true;
			Control.gameManager.isShowCubeBaseNumber = true;
			Control.gameManager.tipsGUIShowCount = 1;
			Control.guiManager.CloseGUI();
		}
	}
}
