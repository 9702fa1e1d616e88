/*
 * Shows a modal yes/no dialog whose prompt image is picked by an integer type, and reports the
 * player's choice to an optional IGUIEvent callback. The constructor stores the type and callback,
 * then loads the prompt through SetType. Init loads the window and button textures and lays them
 * out, scaled by Graphic.scaleX. Each frame Draw opens a frameless window whose Window callback
 * draws the art and both buttons; a click passes through ProcessEvent into GUIEvent, which closes
 * the dialog and then calls ProcessCancel or ProcessOK. Close unloads all six loaded textures.
 */
using UnityEngine;

public class QuestionGUI : IGUIBase 
{
	/// <summary>
	/// Values accepted for the type argument; SetType loads a separate prompt image for each, and
	/// any other value loads none.
	/// </summary>
	public static int BREAK_GAME = 1;
	public static int RELIVE = 2;
	public static int BUY_COINS = 3;
	public static int CONTINUE_GAME = 4;
	public static int EXIT_GAME = 0;
	public static int BAIBAOXIANG = 5;
	
	private GUIStyle cancelButtonStyle;
	private GUIStyle okButtonStyle;
	
	private Texture2D windowImg;
	private Texture2D cancelButtonUpImg;
	private Texture2D cancelButtonDownImg;
	private Texture2D okButtonUpImg;
	private Texture2D okButtonDownImg;
	private Texture2D infoImg;
	
	/// <summary>
	/// Optional receiver of the choice; when null the dialog only closes.
	/// </summary>
	private IGUIEvent guiEvent;
	
	private int type;
	
	//窗口和按钮
	private float windowX;
	private float windowY;
	private float windowW;
	private float windowH;
	private float okX;
	private float okY;
	private float cancelX;
	private float cancelY;
	private float buttonW;
	private float buttonH;
	//提示
	private float infoX;
	private float infoY;
	private float infoW;
	private float infoH;
	
	public QuestionGUI(bool _show, bool _islayout, int _type, IGUIEvent _guievent) : base(_show, _islayout)
	{
		type = _type;	
		guiEvent = _guievent;
		SetType ();
	}
	
	//**************************************************************************************
	//---------------------------------以下是覆盖类方法-------------------------------------
	//**************************************************************************************
	//初始化
	public override void Init()
	{
		iId = GUIDef.GUI_QUESTION;
		
		//加载图片
		windowImg = (Texture2D)Resources.Load("Image/QuestionWindow", typeof(Texture2D));
		cancelButtonUpImg = (Texture2D)Resources.Load("Image/CancelButtonUp", typeof(Texture2D));
		cancelButtonDownImg = (Texture2D)Resources.Load("Image/CancelButtonDown", typeof(Texture2D));
		
		cancelButtonStyle = new GUIStyle ();
		cancelButtonStyle.normal.background = cancelButtonUpImg;
		cancelButtonStyle.active.background = cancelButtonDownImg;
		
		okButtonUpImg = (Texture2D)Resources.Load("Image/OKButtonUp", typeof(Texture2D));
		okButtonDownImg = (Texture2D)Resources.Load("Image/OKButtonDown", typeof(Texture2D));
		
		okButtonStyle = new GUIStyle ();
		okButtonStyle.normal.background = okButtonUpImg;
		okButtonStyle.active.background = okButtonDownImg;
		
		// Every size and offset is multiplied by Graphic.scaleX alone, so vertical positions also
		// use the horizontal scale and the art keeps its aspect ratio; with scaleX 2 the OK button
		// sits at (472, 268) inside the window.
		windowW = windowImg.width * Graphic.scaleX;
		windowH = windowImg.height * Graphic.scaleX;
		windowX = 0;
		windowY = 0;
		okX = 236 * Graphic.scaleX;
		okY = 134 * Graphic.scaleX;
		cancelX = 55 * Graphic.scaleX;
		cancelY = 134 * Graphic.scaleX;
		buttonW = okButtonUpImg.width * Graphic.scaleX;
		buttonH = okButtonUpImg.height * Graphic.scaleX;
		
		// The reported size is the scaled background truncated to whole pixels.
		iWidth = (int)windowW;
		iHeight = (int)windowH;
		
		iStatus = IGUIBase.STATUS_OPEN;
	}
	
	private void SetType()
	{
		// The type must match one of the six constants, or infoImg keeps its earlier value and the
		// sizes computed below are read from that.
		if(type == EXIT_GAME)
		{
			infoImg = (Texture2D)Resources.Load("Image/ExitGameInfo", typeof(Texture2D));
		}
		else if(type == BREAK_GAME)
		{
			infoImg = (Texture2D)Resources.Load("Image/BreakGameInfo", typeof(Texture2D));
		}
		else if(type == RELIVE)
		{
			infoImg = (Texture2D)Resources.Load("Image/ReliveInfo", typeof(Texture2D));
		}
		else if(type == BUY_COINS)
		{
			infoImg = (Texture2D)Resources.Load("Image/BuyCoinsInfo", typeof(Texture2D));
		}
		else if(type == CONTINUE_GAME)
		{
			infoImg = (Texture2D)Resources.Load("Image/ContinueGameInfo", typeof(Texture2D));
		}else if( type == BAIBAOXIANG ){
			infoImg = (Texture2D)Resources.Load("Image/BaibaoxiangGameInfo", typeof(Texture2D));
		}
		
		// Centres the prompt in windowW as it stands when this runs; windowW 400 with a 200-wide
		// image at scale 1 gives infoX 100.
		infoX = ( windowW - infoImg.width * Graphic.scaleX ) / 2;
		infoY = 36 * Graphic.scaleX;
		infoW = infoImg.width * Graphic.scaleX;
		infoH = infoImg.height * Graphic.scaleX;
	}
	
	//载入布局文件
	public override GUIResource LoadLayout()
	{
		return null;
	}
	
	//载入资源
	public override int LoadRes(int _count)
	{
		return 0;
	}
	
	//关闭
	public override void Close()
	{
		Resources.UnloadAsset(windowImg);
		Resources.UnloadAsset(cancelButtonUpImg);
		Resources.UnloadAsset(cancelButtonDownImg);		
		Resources.UnloadAsset(okButtonUpImg);
		Resources.UnloadAsset(okButtonDownImg);		
		Resources.UnloadAsset(infoImg);		
		
		cancelButtonStyle = null;
		okButtonStyle = null;
	}
	
	//动作
	public override void Action()
	{
	}
	
	//绘制
	public override void Draw()
	{
		// The empty title and GUIStyle.none leave the window without a frame of its own, and
		// bringing it to the front every frame keeps the dialog above other GUI windows.
		GUI.Window(iId, new Rect(x, y, iCurrentWidth, iCurrentHeight), Window, string.Empty, GUIStyle.none);
		GUI.BringWindowToFront(iId);
	}
	
	//窗口
	private void Window(int windowID)
	{
		GUI.DrawTexture(new Rect(windowX, windowY, windowW, windowH), windowImg);
		GUI.DrawTexture(new Rect(infoX, infoY, infoW, infoH), infoImg);
		
		// Because of the else-if, at most one choice is raised per OnGUI pass, and Cancel is
		// tested first.
		if(GUI.Button(new Rect(cancelX, cancelY, buttonW, buttonH), string.Empty, cancelButtonStyle ))
		{			
			ProcessEvent(GUIDef.EVENT_CANCEL);
		}
		else if(GUI.Button(new Rect(okX, okY, buttonW, buttonH), string.Empty, okButtonStyle ))
		{	
			ProcessEvent(GUIDef.EVENT_OK);
		}
	}
	
	//载入界面
	public override void DrawLoad(int _count)
	{	
	}
	
	//画背景
	public override void DrawBG()
	{	
	}
	
	//画蒙版
	public override void DrawMask()
	{
		// Darkens the whole screen behind the dialog with the shared mask alpha.
		Graphic.DrawAlpha(new Rect(0, 0, Screen.width, Screen.height), GUIManager.MASK_ALPHA);
	}
	
	//事件
	public override void GUIEvent(int _eventType)
	{
		// The menu sound plays for any event, even one that is neither Cancel nor OK.
		Control.audioManager.PlaySound(AudioManager.SOUND_MENU);
		
		if(_eventType == GUIDef.EVENT_CANCEL)
		{
			// The dialog is closed before the callback runs, so the callback acts after this
			// dialog has already been asked to close.
			Control.guiManager.CloseGUI();
			
			if(guiEvent != null)
			{
				guiEvent.ProcessCancel();
			}
		}
		else if(_eventType == GUIDef.EVENT_OK)
		{
			Control.guiManager.CloseGUI();	
			
			if(guiEvent != null)
			{
				guiEvent.ProcessOK();
			}
		}		
	}
}
