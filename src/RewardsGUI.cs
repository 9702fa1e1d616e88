/*
 * Shows a rewards window with a close button and three reward buttons, each of which closes the
 * window and calls DeviceInterface.ShowOffer with its own argument. Init loads up and down
 * textures for the four buttons plus the background, builds one style per button, and lays the
 * reward buttons out in a centred column scaled by Graphic.scaleX. Window draws them every frame;
 * the weibo and friend-circle buttons can be clicked only while their gameDataManager flag is true
 * and are otherwise drawn as plain images. Close unloads all nine loaded textures.
 */
using UnityEngine;

public class RewardsGUI : IGUIBase 
{
	
	/// <summary>
	/// Each style shows its up image normally and its down image while pressed.
	/// </summary>
	private GUIStyle closeButtonStyle;
	private GUIStyle diamondButtonStyle;
	private GUIStyle weiboButtonStyle;	
	private GUIStyle friendCircleButtonStyle;
	
	private Texture2D windowImg;
	private Texture2D closeButtonUpImg;
	private Texture2D closeButtonDownImg;
	private Texture2D fcButtonUpImg;
	private Texture2D fcButtonDownImg;
	private Texture2D weiboButtonUpImg;
	private Texture2D weiboButtonDownImg;
	private Texture2D diamondButtonUpImg;
	private Texture2D diamondButtonDownImg;
	
	
	//窗口和按钮
	private float windowX;
	private float windowY;
	private float windowW;
	private float windowH;
	private float closeButtonX;
	private float closeButtonY;
	private float closeButtonW;
	private float closeButtonH;
	private float diamondButtonX;
	private float diamondButtonY;
	private float weiboButtonX;
	private float weiboButtonY;
	private float fcButtonX;
	private float fcButtonY;
	private float buttonW;
	private float buttonH;

	
	public RewardsGUI(bool _show, bool _islayout) : base(_show, _islayout)
	{
	}
	
	//**************************************************************************************
	//---------------------------------以下是覆盖类方法-------------------------------------
	//**************************************************************************************
	//初始化
	public override void Init()
	{
		iId = GUIDef.GUI_REWARDS;
		
		//加载图片
		windowImg = (Texture2D)Resources.Load("Image/RewardWindow", typeof(Texture2D));
		closeButtonUpImg = (Texture2D)Resources.Load("Image/CloseButtonUp", typeof(Texture2D));
		closeButtonDownImg = (Texture2D)Resources.Load("Image/CloseButtonDown", typeof(Texture2D));
		diamondButtonUpImg = (Texture2D)Resources.Load("Image/DiamondRewardsButtonUp", typeof(Texture2D));
		diamondButtonDownImg = (Texture2D)Resources.Load("Image/DiamondRewardsButtonDown", typeof(Texture2D));
		weiboButtonUpImg = (Texture2D)Resources.Load("Image/WeiboButtonUp", typeof(Texture2D));
		weiboButtonDownImg = (Texture2D)Resources.Load("Image/WeiboButtonDown", typeof(Texture2D));
		fcButtonUpImg = (Texture2D)Resources.Load("Image/FriendCircleButtonUp", typeof(Texture2D));
		fcButtonDownImg = (Texture2D)Resources.Load("Image/FriendCircleButtonDown", typeof(Texture2D));
		
		closeButtonStyle = new GUIStyle ();
		closeButtonStyle.normal.background = closeButtonUpImg;
		closeButtonStyle.active.background = closeButtonDownImg;
		
		diamondButtonStyle = new GUIStyle ();
		diamondButtonStyle.normal.background = diamondButtonUpImg;
		diamondButtonStyle.active.background = diamondButtonDownImg;
		
		weiboButtonStyle = new GUIStyle ();
		weiboButtonStyle.normal.background = weiboButtonUpImg;
		weiboButtonStyle.active.background = weiboButtonDownImg;
		
		friendCircleButtonStyle = new GUIStyle ();
		friendCircleButtonStyle.normal.background = fcButtonUpImg;
		friendCircleButtonStyle.active.background = fcButtonDownImg;
		
		windowW = windowImg.width * Graphic.scaleX;
		windowH = windowImg.height * Graphic.scaleX;
		windowX = 0;
		windowY = 0;
		// The close button sits flush in the top-right corner: its x is the scaled window width
		// minus its own width.
		closeButtonW = closeButtonUpImg.width * Graphic.scaleX;
		closeButtonH = closeButtonUpImg.height * Graphic.scaleX;
		closeButtonX = windowW - closeButtonW;
		closeButtonY = 0;
		// All three reward buttons share one size, taken from the friend-circle images.
		buttonW = fcButtonUpImg.width * Graphic.scaleX;
		buttonH = fcButtonDownImg.height * Graphic.scaleX;
		// The column is centred horizontally, with tops 110 unscaled pixels apart at 72, 182 and
		// 292; with scaleX 1.5 these become 108, 273 and 438.
		diamondButtonX = (windowW - buttonW) / 2;
		diamondButtonY = 72 * Graphic.scaleX;
		weiboButtonX = diamondButtonX;
		weiboButtonY = 182 * Graphic.scaleX;
		fcButtonX = diamondButtonX;
		fcButtonY = 292 * Graphic.scaleX;
		
		// The size reported to the GUI system is the scaled background truncated to whole pixels.
		iWidth = (int)windowW;
		iHeight = (int)windowH;
		
		iStatus = IGUIBase.STATUS_OPEN;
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
		Resources.UnloadAsset(closeButtonUpImg);
		Resources.UnloadAsset(closeButtonDownImg);		
		Resources.UnloadAsset(diamondButtonUpImg);
		Resources.UnloadAsset(diamondButtonDownImg);		
		Resources.UnloadAsset(weiboButtonUpImg);
		Resources.UnloadAsset(weiboButtonDownImg);		
		Resources.UnloadAsset(fcButtonUpImg);
		Resources.UnloadAsset(fcButtonDownImg);		
	}
	
	//动作
	public override void Action()
	{
	}
	
	//绘制
	public override void Draw()
	{
		// The empty title and GUIStyle.none leave only the drawn background as the window's look,
		// and it is brought to the front every frame.
		GUI.Window(iId, new Rect(x, y, iCurrentWidth, iCurrentHeight), Window, string.Empty, GUIStyle.none);
		GUI.BringWindowToFront(iId);
	}
	
	//窗口
	private void Window(int windowID)
	{
		GUI.DrawTexture(new Rect(windowX, windowY, windowW, windowH), windowImg);
		
		//钻石按钮
		if(GUI.Button(new Rect(diamondButtonX, diamondButtonY, buttonW, buttonH), string.Empty, diamondButtonStyle ))
		{			
			ProcessEvent(GUIDef.EVENT_DIAMOND);
		}
		//微博按钮
		if(Control.gameDataManager.isWeiboShared)
		{
			if(GUI.Button(new Rect(weiboButtonX, weiboButtonY, buttonW, buttonH), string.Empty, weiboButtonStyle ))
			{			
				ProcessEvent(GUIDef.EVENT_WEIBO);
			}
		}
		else
		{
			GUI.DrawTexture(new Rect(weiboButtonX, weiboButtonY, buttonW, buttonH), weiboButtonUpImg);
		}
		//朋友圈按钮
		if(Control.gameDataManager.isFriendCircleShared)
		{
			if(GUI.Button(new Rect(fcButtonX, fcButtonY, buttonW, buttonH), string.Empty, friendCircleButtonStyle ))
			{			
				ProcessEvent(GUIDef.EVENT_FRIENDCIRCLE);
			}
		}
		else
		{
			GUI.DrawTexture(new Rect(fcButtonX, fcButtonY, buttonW, buttonH), fcButtonUpImg);
		}
		//关闭按钮
		if(GUI.Button(new Rect(closeButtonX, closeButtonY, closeButtonW, closeButtonH), string.Empty, closeButtonStyle ))
		{			
			ProcessEvent(GUIDef.EVENT_CANCEL);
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
	}
	
	//事件
	public override void GUIEvent(int _eventType)
	{
		// Every event plays the menu sound; each recognised event then closes the window before
		// any offer is requested.
		Control.audioManager.PlaySound(AudioManager.SOUND_MENU);
		
		if(_eventType == GUIDef.EVENT_CANCEL)
		{
			Control.guiManager.CloseGUI();
		}
		else if(_eventType == GUIDef.EVENT_DIAMOND)
		{
			Control.guiManager.CloseGUI();	
			
			// Diamond, weibo and friend-circle pass 1, 2 and 3; an unrecognised event plays the
			// sound and does nothing more.
			DeviceInterface.ShowOffer(1);
		}
		else if(_eventType == GUIDef.EVENT_WEIBO)
		{
			Control.guiManager.CloseGUI();	
			
			DeviceInterface.ShowOffer(2);
		}
		else if(_eventType == GUIDef.EVENT_FRIENDCIRCLE)
		{
			Control.guiManager.CloseGUI();	
			
			DeviceInterface.ShowOffer(3);
		}
	}
}
