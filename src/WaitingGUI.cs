/*
 * Shows a modal waiting image centred on a dimmed screen. It can close itself after a delay. Init
 * sizes the window to the image scaled by Graphic.scaleX, and Draw shows it on top every frame.
 */
using UnityEngine;

public class WaitingGUI:IGUIBase {	//等待界面/**<

	private Texture2D waitingImg;	//等待图片/**<

	private float windowX,windowY;	//窗体坐标/**<
	private float windowW,windowH;	//窗体宽度、高度/**<

	private float time;				//激活时间/**<
	private bool isDelayTime;		//延时激活/**<

	public WaitingGUI(bool _show, bool _islayout, float time):base(_show, _islayout){	
		this.time = time;
		// A time of zero or less leaves the countdown off, so the panel stays until something else
		// closes it.
		if(time > 0){
			isDelayTime = true;
		}
	}
	
	public override void Init(){
		iId = GUIDef.GUI_WAITING;

		waitingImg = (Texture2D)Resources.Load ("Image/Waiting", typeof(Texture2D));

		windowW = waitingImg.width*Graphic.scaleX;
		windowH = waitingImg.height*Graphic.scaleX;
		// Centres the window on screen. A 100-pixel image on an 800-wide screen at scale 1 gives
		// windowX = 350.
		windowX = (Screen.width-windowW)/2;
		windowY = (Screen.height-windowH)/2;
		iWidth = (int)(windowW);
		iHeight = (int)(windowH);
		SetMask (true);
	}

	public override GUIResource LoadLayout(){	//加载布局/**<
		return null;
	}

	public override int LoadRes(int _count){	//加载资源/**<
		return 0;
	}

	public override void Close(){				//关闭界面/**<
		Resources.UnloadAsset (waitingImg);
	}
	
	public override void Action(){
		if(isDelayTime){
			// Subtracts each frame's elapsed seconds. With time = 2 at 60 fps, the panel closes
			// after about 120 frames.
			time -= Time.deltaTime;
			if(time < 0){
				Control.guiManager.CloseGUI();
			}
		}
	}

	public override void Draw(){
		GUI.Window (iId, new Rect (x, y, iWidth, iHeight), Window, string.Empty, GUIStyle.none);
		GUI.BringWindowToFront (iId);
	}

	private void Window(int windowID){
		Graphic.DrawRotateAni (0, 0, waitingImg);
	}
	
	public override void DrawLoad(int _count){

	}
	//画背景界面/**<
	public override void DrawBG(){
	}
	//画遮罩/**<
	public override void DrawMask(){
		
		Graphic.DrawAlpha (new Rect (0, 0, Screen.width, Screen.height), GUIManager.MASK_ALPHA);
	}

	public override void GUIEvent(int _eventType){
		
	}
}
