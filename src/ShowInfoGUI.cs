/*
 * Shows a modal message panel made of a background window, one message image chosen by the type
 * code, and a single OK button. The constructor stores the type and the optional callback, then
 * picks the message image. Init loads the window and button textures and derives every size and
 * position from the texture sizes times Graphic.scaleX. Each frame, Draw opens a chrome-less GUI
 * window whose callback paints the panel and polls the button. Event 1 from the button closes the
 * panel through the GUI manager and then calls the callback's ProcessOK. Close unloads the four
 * textures.
 */
using UnityEngine;

public class ShowInfoGUI : IGUIBase {	//信息显示界面/**<

	private GUIStyle okButtonStyle;		//确定按钮风格/**<

	private Texture2D windowImg;			//窗体背景图片/**<
	private Texture2D okButtonUpImg;		//确定按钮抬起图片/**<
	private Texture2D okButtonDownImg;	//确定按钮按下图片/**<

	private Texture2D infoImg;			//信息图片/**<

	private IGUIEvent guiEvent;			//界面事件接口 /**<

	private int type;					//信息类型/**<

	private float okX, okY;				//确定按钮坐标/**<
	private float buttonW, buttonH;		//按钮宽度、高度/**<

	private float infoX, infoY;			//信息坐标/**<
	private float infoW, infoH;			//信息宽度、高度/**<

	public static int PAY_OK = 1;		//支付成功/**<
	public static int PAY_FAIL = 2;		//支付失败/**<
	public static int SHARE_OK = 3;		//分享成功/**<
	public static int SHARE_FAIL = 4;	//分享失败/**<
	public static int NO_INTERNET = 5;	//无网络/**<
	public static int BUY_COINS_OK = 6;	//购买金币成功/**<
	public static int NO_OPEN = 7;		//本功能戒面暂未开通/**<
	public static int REVEICE_OK = 8;		//领取成功/**<
	public static int REVEICE_FAIL = 9;		//领取失败/**<
	public static int REVEICE_REWARD_OK = 10;//领取奖励成功/**<

	/// <summary>
	/// SetType runs here, before Init, so the message image is picked as soon as the panel is
	/// built.
	/// </summary>
	public ShowInfoGUI(bool _show, bool _islayout,int _type, IGUIEvent _guievent):base(_show, _islayout){
		this.type = _type;
		this.guiEvent = _guievent;
		SetType ();
	}
	
	public override void Init(){
		iId = GUIDef.GUI_SHOWINFO;
		windowImg = (Texture2D)Resources.Load ("Image/QuestionWindow", typeof(Texture2D));
		okButtonUpImg = (Texture2D)Resources.Load ("Image/OKButtonUp", typeof(Texture2D));
		okButtonDownImg = (Texture2D)Resources.Load ("Image/OKButtonDown", typeof(Texture2D));
		okButtonStyle = new GUIStyle ();
		okButtonStyle.normal.background = okButtonUpImg;
		okButtonStyle.active.background = okButtonDownImg;
		// Height is scaled by scaleX as well, so scaled textures keep their aspect ratio.
		iWidth = (int)(windowImg.width*Graphic.scaleX);
		iHeight = (int)(windowImg.height*Graphic.scaleX);
		buttonW = okButtonUpImg.width*Graphic.scaleX;
		buttonH = okButtonUpImg.height*Graphic.scaleX;
		// Centers the button horizontally: a 400-wide window and a 120-wide button at scale 1 give
		// okX = 140.
		okX = (iWidth-buttonW)/2;
		okY = 134*Graphic.scaleX;

		// The panel is marked open straight away and turns the full-screen mask on.
		iStatus = STATUS_OPEN;
		SetMask (true);
	}
	
	private void SetType(){
		// Only these type constants choose an image. REVEICE_OK and REVEICE_REWARD_OK share one
		// image.
		if(type == PAY_OK){
			infoImg = (Texture2D)Resources.Load ("Image/PayOKInfo", typeof(Texture2D));
		}else if(type == PAY_FAIL){
			infoImg = (Texture2D)Resources.Load ("Image/PayFailInfo", typeof(Texture2D));
		}else if(type == SHARE_FAIL){
			infoImg = (Texture2D)Resources.Load ("Image/ShareFailInfo", typeof(Texture2D));
		}else if(type == SHARE_OK){
			infoImg = (Texture2D)Resources.Load ("Image/ShareOKInfo", typeof(Texture2D));
		}else if(type == NO_INTERNET){
			infoImg = (Texture2D)Resources.Load ("Image/NoInternetInfo", typeof(Texture2D));
		}else if(type == BUY_COINS_OK){
			infoImg = (Texture2D)Resources.Load ("Image/BuyCoinsOKInfo", typeof(Texture2D));
		}else if(type == NO_OPEN){
			infoImg = (Texture2D)Resources.Load ("Image/ComingSoon", typeof(Texture2D));
		}else if(type == REVEICE_OK || type == REVEICE_REWARD_OK){
			infoImg = (Texture2D)Resources.Load ("Image/ReveiceOKInfo", typeof(Texture2D));
		}else if(type == REVEICE_FAIL){
			infoImg = (Texture2D)Resources.Load ("Image/ReveiceFailInfo", typeof(Texture2D));
		}
		// Centers the message image within iWidth in the same way as the OK button. The image sits
		// 28 scaled units from the top.
		infoX = (iWidth-infoImg.width*Graphic.scaleX)/2;
		infoY = 28*Graphic.scaleX;
		infoW = infoImg.width*Graphic.scaleX;
		infoH = infoImg.height*Graphic.scaleX;
	}

	public override GUIResource LoadLayout(){	//加载布局/**<
		return null;
	}

	public override int LoadRes(int _count){	//加载资源/**<
		return 0;
	}

	public override void Close(){				//关闭界面/**<
		Resources.UnloadAsset (windowImg);
		Resources.UnloadAsset (okButtonUpImg);
		Resources.UnloadAsset (okButtonDownImg);
		Resources.UnloadAsset (infoImg);

		okButtonStyle = null;
	}

	public override void Action(){

	}
	
	public override void Draw(){
		// The window is sized from iCurrentWidth/iCurrentHeight from the base class, while the
		// content is drawn at the full iWidth/iHeight. GUIStyle.none hides the default window
		// frame.
		GUI.Window (iId, new Rect (x, y, iCurrentWidth, iCurrentHeight), Window, string.Empty, GUIStyle.none);
		GUI.BringWindowToFront (iId);
	}
	
	private void Window(int windowID){
        GUI.DrawTexture (new Rect (0, 0, iWidth, iHeight), windowImg);
		GUI.DrawTexture (new Rect (infoX, infoY, infoW, infoH), infoImg);
		// GUI.Button returns true only on the frame the click is released, so event 1 fires once
		// per press.
		if(GUI.Button (new Rect (okX, okY, buttonW, buttonH), string.Empty, okButtonStyle)){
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
		// Dims the whole screen behind the panel with the manager's shared mask alpha.
		Graphic.DrawAlpha (new Rect (0, 0, Screen.width, Screen.height), GUIManager.MASK_ALPHA);
	}

	public override void GUIEvent(int _eventType){
		// The menu sound plays for any event type, but only event 1 has an effect.
		Control.audioManager.PlaySound (AudioManager.SOUND_MENU);
		if(_eventType == 1){
			// The panel closes first and the callback is notified afterwards. With no callback, OK
			// only closes the panel.
			Control.guiManager.CloseGUI();
			if(guiEvent != null){
				guiEvent.ProcessOK();
			}
		}
	}
}
