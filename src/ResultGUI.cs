/*
 * Shows the end-of-round result screen, revealing the top score and then the player's score in
 * timed steps; on dismissal it records new bests and coins and returns to the main menu. Init
 * loads the textures and updates the rank tables with this round's score and line count.
 * LoadLayout takes its size from the "ResultGUI" layout resource and centres each number row by
 * its digit count. Action advances the shared reveal step every half second while the screen is
 * shown, Window draws according to that step, and GUIEvent ignores clicks until the player's score
 * is visible. A share click hides the share button and starts a screen capture; a click anywhere
 * else closes the screen and runs Process.
 */
using UnityEngine;

public class ResultGUI : IGUIBase 
{
	private GUIStyle shareButtonStyle;
	
	private Texture2D shareButtonUpImg;
	private Texture2D shareButtonDownImg;
	private Texture2D newImg;
	private Texture2D titleImg;
	private Texture2D alphaFlowerImg;
	
	private float topScoreX;
	private float scoreX;
	private float topLineX;
	private float lineX;
	
	private float topScoreY;
	private float scoreY;
	private float topLineY;
	private float lineY;
	//金币
	private float coinsX;
	private float coinsY;
	private float coinsW;
	private float coinsH;
	private float coinsNumX;
	private float coinsNumY;
	//new
	private float scoreNewX;
	private float scoreNewY;
	private float lineNewX;
	private float lineNewY;
	private float newW;
	private float newH;
	//title
	private float titleX;
	private float titleY;
	private float titleW;
	private float titleH;
	//花
	private float flowerX;
	private float flowerY;
	//按钮
	private float shareX;
	private float shareY;
	private float shareW;
	private float shareH;
	
	/// <summary>
	/// Reveal step from 1 to 4: above 1 shows the top score, above 2 the player's score, and above
	/// 3 the share button.
	/// </summary>
	private int status = 1;  
	/// <summary>
	/// Seconds left until the next reveal step; reset to 0.5 after each step.
	/// </summary>
	private float aniTime = 0.5f;
	//是否显示按钮
	public bool isShowButton;
	
	//是否开启截图
	private bool isStartCap = false;
	//是否开启等待
	private float waitTime = 0;
	
	public ResultGUI(bool _show, bool _islayout) : base(_show, _islayout)
	{
		
	}
	
	//**************************************************************************************
	//---------------------------------以下是覆盖类方法-------------------------------------
	//**************************************************************************************
	//初始化
	public override void Init()
	{
		Debug.Log("ResultGUI------Init()");
		iId = GUIDef.GUI_RESULT;
		
		//加载图片
		shareButtonUpImg = (Texture2D)Resources.Load("Image/ShareButtonUp", typeof(Texture2D));
		shareButtonDownImg = (Texture2D)Resources.Load("Image/ShareButtonDown", typeof(Texture2D));
		newImg = (Texture2D)Resources.Load("Image/New", typeof(Texture2D));
		alphaFlowerImg = (Texture2D)Resources.Load("Image/AlphaFlower", typeof(Texture2D));
		
		shareButtonStyle = new GUIStyle ();
		shareButtonStyle.normal.background = shareButtonUpImg;
		shareButtonStyle.active.background = shareButtonDownImg;
		
		iStatus = IGUIBase.STATUS_OPEN;
		
		isShowButton = true;
		
		// Ranks are sorted when the screen opens, before Process stores any new best.
		SetRankInfo();
	}
	
	//载入布局文件
	public override GUIResource LoadLayout()
	{
		GUIResource resource = new GUIResource("ResultGUI", true, -1, -1);
		
		iWidth = resource.width;
		iHeight = resource.height;

		
		//金币
		coinsNumX = (iWidth - Utils.GetNumberCount(Control.gameManager.coinsNumber) * Resource.number2Img[0].width * Graphic.scaleX)/2;
		coinsNumY = 358 * Graphic.scaleX;
		// The coin icon sits left of the number with a 4-pixel gap before scaling, and is shifted
		// down by half the height difference so both share a centre line.
		coinsX = coinsNumX - (Resource.coinsImg.width + 4) * Graphic.scaleX;
		coinsY = (358 +(Resource.number2Img[0].height - Resource.coinsImg.height)/2) * Graphic.scaleX;
		coinsW = Resource.coinsImg.width * Graphic.scaleX;
		coinsH = Resource.coinsImg.height * Graphic.scaleX;
		//最高分
		topScoreX = (resource.width - Utils.GetNumberCount(Control.gameDataManager.topScore) * Resource.numberImg[0].width * Graphic.scaleX) / 2.0f;
		topScoreY = 128 * Graphic.scaleX;
		//玩家分
		scoreX = (resource.width - Utils.GetNumberCount(Control.gameManager.gameScore) * Resource.numberImg[0].width * Graphic.scaleX) / 2;
		scoreY = 246 * Graphic.scaleX;
		//最高线
		topLineX = (resource.width - Utils.GetNumberCount(Control.gameDataManager.topLine) * Resource.number2Img[0].width * Graphic.scaleX) / 2;
		topLineY = 238 * Graphic.scaleX;
		//玩家线
		lineX = (resource.width - Utils.GetNumberCount(Control.gameManager.lineNumber) * Resource.number2Img[0].width * Graphic.scaleX) / 2;
		lineY = 296 * Graphic.scaleX;
		
		newW = newImg.width * Graphic.scaleX;
		newH = newImg.height * Graphic.scaleX;
		//分数new
		scoreNewX = (iWidth - newW) / 2;
		scoreNewY = 290 * Graphic.scaleX;
		//线new
		lineNewX = 228 * Graphic.scaleX;
		lineNewY = 252 * Graphic.scaleX;
		
		//title
		titleX = 0;
		titleY = 0;
		
		//精灵
		flowerX = (Screen.width - alphaFlowerImg.width * Graphic.scaleX)/2;
		flowerY = (Screen.height - alphaFlowerImg.height * Graphic.scaleX)/2;
		
		//按钮
		shareW = shareButtonUpImg.width * Graphic.scaleX;
		shareH = shareButtonUpImg.height * Graphic.scaleX;
		shareX = x + (iWidth - shareW)/2;
		shareY = y + 340 * Graphic.scaleX;		
		
		return resource;
	}
	
	//载入资源
	public override int LoadRes(int _count)
	{
		return 0;
	}
	
	//关闭
	public override void Close()
	{
		Resources.UnloadAsset(newImg);
		Resources.UnloadAsset(titleImg);
		Resources.UnloadAsset(alphaFlowerImg);
		Resources.UnloadAsset(shareButtonUpImg);
		Resources.UnloadAsset(shareButtonDownImg);
	}
	
	//动作
	public override void Action()
	{
		// At 0.5 s per step, the player's score (step 3) appears about one second after the screen
		// reaches STATUS_SHOW and step 4 half a second later; each step plays a sound.
		if(iStatus == IGUIBase.STATUS_SHOW && status < 4)
		{
			aniTime -= Time.deltaTime;
			if(aniTime < 0)
			{
				aniTime = 0.5f;
				status++;
				
				Control.audioManager.PlaySound(AudioManager.SOUND_BUTTON);
			}
		}
	}
	
	//绘制
	public override void Draw()
	{
		if(iStatus == IGUIBase.STATUS_SHOW)
		{
			Graphic.DrawRotateAni(flowerX, flowerY, alphaFlowerImg);
		}
		
		GUI.Window(iId, new Rect(x, y, iCurrentWidth, iCurrentHeight), Window, string.Empty, GUIStyle.none);
		GUI.BringWindowToFront(iId);
	}
	
	//窗口
	private void Window(int windowID)
	{
		// Nothing is drawn until the layout resource exists; its entry 1 supplies the panel
		// background.
		if(guiRes == null)
		{
			return;
		}
		
		GUI.DrawTexture(guiRes.rects[1], guiRes.images[1]);
		
		//最高分
		if(status > 1)
		{
			Graphic.DrawNumber(Control.gameDataManager.topScore, topScoreX, topScoreY, 1, Graphic.LEFT, Resource.numberImg); 
		}
		//自己分数
		if(status > 2)
		{
			Graphic.DrawNumber(Control.gameManager.gameScore, scoreX, scoreY, 1, Graphic.LEFT, Resource.numberImg);
			// Compares against the stored best, which Process updates only after this screen
			// closes, so the marker stays up for the whole display.
			if(Control.gameManager.gameScore > Control.gameDataManager.topScore)
			{
				
				GUI.DrawTexture(new Rect(scoreNewX, scoreNewY, newW, newH), newImg);
			}
		}
		if(status > 3 && isShowButton)
		{
			// Reaching the share step also clears the game's item flag, once per drawn frame.
			Control.gameManager.isShowItem = false;
			if(GUI.Button(new Rect(shareX, shareY, shareW, shareH), string.Empty, shareButtonStyle ))
			{	
				ProcessEvent(GUIDef.EVENT_OK);
			}
		}
		
		//按钮
		if(GUI.Button(new Rect(0,0, iWidth, iHeight), string.Empty, GUIStyle.none ))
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
		//点击关闭按钮
		if(_eventType == GUIDef.EVENT_CANCEL)
		{
			// Both events are ignored until step 3, so the result can be neither dismissed nor
			// shared before the player's score appears.
			if(status > 2)
			{
				Control.audioManager.PlaySound(AudioManager.SOUND_BUTTON);
				
				Control.guiManager.CloseGUI();
				
				//回到主菜单
				Control.gameStatus = Control.GAME_STATUS_MAINMENU;
				Control.gameManager.ClearAllCube();
				Process();
			}
		}		
		//点击确定按钮
		else if(_eventType == GUIDef.EVENT_OK)
		{
			if(status > 2)
			{
				Control.audioManager.PlaySound(AudioManager.SOUND_BUTTON);
				
				DeviceInterface.LogEvent(41);
				
				// Hides the share button before the capture starts, so it is gone from the
				// following frames.
				isShowButton = false;
		
				Control.menuMenuScript.StartCaptureScreen();
			}
		}		
	}
	
	//处理
	private void Process()
	{
		// A best is stored only when strictly greater than the saved one; the data is then saved,
		// and this round's coins are added afterwards.
		if(Control.gameManager.gameScore > Control.gameDataManager.topScore)
		{
			Control.gameDataManager.SetTopScore(Control.gameManager.gameScore);	
		}
		if(Control.gameManager.lineNumber > Control.gameDataManager.topLine)
		{
			Control.gameDataManager.SetTopLine(Control.gameManager.lineNumber);
		}
		Control.gameDataManager.SaveData(false);
		
		Control.menuMenuScript.Init();
		Control.lightBallScript.SetVisable(false);
		
		Control.gameDataManager.AddCoins(Control.gameManager.coinsNumber);
	}

	//设置排名
	private void SetRankInfo()
	{
		Control.gameDataManager.SortScoreRank(Control.gameManager.gameScore);
		Control.gameDataManager.SortLineRank(Control.gameManager.lineNumber);
	}
}
