/*
 * Shows the ranking window with a score tab, a lines tab, a world button and a close button. Init
 * loads the textures, places the window just off the left edge and selects the score tab. Update
 * slides the window to the centre and keeps exactly one tab selected, pointing tempRank at either
 * gameDataManager.scoreRank or lineRank. OnGUI draws the window, buttons and toggles, then lists
 * tempRank as right-aligned numbers. The world button checks the connection and passes
 * currentIndex to DeviceInterface.ShowRank. Closing returns the game to the main menu.
 */
using UnityEngine;

//排行GUI
public class RankGUIScript : MonoBehaviour {
	
	//窗口图片
	private Texture2D rankWindowImg;
	
	//关闭按钮
	private GUIStyle closeButtonStyle;
	private Texture2D closeButtonUpImg;
	private Texture2D closeButtonDownImg;
	
	//得分榜按钮
	private GUIStyle scoreButtonStyle;
	private Texture2D scoreButtonUpImg;
	private Texture2D scoreButtonDownImg;
	
	//消行榜按钮
	private GUIStyle lineButtonStyle;
	private Texture2D lineButtonUpImg;
	private Texture2D lineButtonDownImg;
	
	//世界榜按钮
	private GUIStyle worldButtonStyle;
	private Texture2D worldButtonUpImg;
	private Texture2D worldButtonDownImg;
	
	//状态
	private int status;
	
	//选项卡标识方式
	private bool isLocalRank;
	private bool isFriendRank;
	private bool isWorldRank;
	
	//选项卡是否按下
	private bool[] selectIndex = new bool[2];
	//目标x坐标
	private float windowTargetX;
	
	//当前显示的排行数据
	private long[] tempRank;
	
	//坐标
	private float windowX;
	private float windowY;
	private float windowW;
	private float windowH;
	
	//当前选项卡下标
	private int currentIndex;
	
	//关闭按钮坐标
	private float closeButtonX;
	private float closeButtonY;
	private float closeButtonW;
	private float closeButtonH;
	
	//一号按钮坐标(只是宽高，位置确定后修改)
	private float scoreButtonX;
	private float scoreButtonY;
	private float scoreButtonW;
	private float scoreButtonH;
	
	//二号按钮坐标(只是宽高，位置确定后修改)
	private float lineButtonX;
	private float lineButtonY;
	private float lineButtonW;
	private float lineButtonH;
	
	//三号按钮坐标(只是宽高，位置确定后修改)
	private float worldButtonX;
	private float worldButtonY;
	private float worldButtonW;
	private float worldButtonH;
	
	//排名信息坐标
	private float rankInfoX;
	private float rankInfoY;
	
	//坐标变化速度
	private float speed;
	//排行坐标
	private float rankX;
	private float rankY;
	//步进y坐标
	private float rankStepY;
	//排行数字x坐标
	private float rankNumberX;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Control.gameStatus != Control.GAME_STATUS_RANK)
		{//排行界面
			return;
		}
		// Example: the score tab is current and the user clicks the lines tab, giving {true,
		// true}. For i=1, index 1 differs from current, so selectIndex[0] becomes false,
		// currentIndex becomes 1 and tempRank becomes lineRank. Clicking the active tab turns it
		// off, and the else branch turns it back on.
		for(int i=0; i<selectIndex.Length; ++i)
		{//遍历按钮，只能一个按钮按下
			if(selectIndex[i])
			{//按钮按下
				if(i != currentIndex)
				{//确认按钮选择改变，才进行切换
					selectIndex[currentIndex] = false;
					currentIndex = i;
					// Tab 0 is the score board; any other index is the lines board.
					if(i == 0)
					{
						tempRank = Control.gameDataManager.scoreRank;
					}
					else
					{
						tempRank = Control.gameDataManager.lineRank;
					}

					Control.audioManager.PlaySound(AudioManager.SOUND_BUTTON);
				}
			}
			else
			{//当前界面的选择按钮被代码强制为灰色，强制变回去
				if(i == currentIndex)
				{
					selectIndex[i] = true;
				}
			}
		}
		
		// Moves the window only while it is appearing.
		if(status == GUIStatus.STATUS_APPEND)
		{//gui出现
			HandlerAction();
		}
	}
	
	//渲染
	void OnGUI()
	{
		if(Control.gameStatus != Control.GAME_STATUS_RANK)
		{//排行界面
			return;
		}
		//窗口
		GUI.DrawTexture(new Rect(windowX, windowY, windowW, windowH), rankWindowImg);
		//关闭按钮
		if(GUI.Button(new Rect(windowX+closeButtonX, windowY+closeButtonY, closeButtonW, closeButtonH), string.Empty, closeButtonStyle))
		{
			ProcessEvent(ClickAction.RANK_CLOSE);
		}
		//世界榜按钮
		if(GUI.Button(new Rect(windowX+worldButtonX, windowY+worldButtonY, worldButtonW, worldButtonH), string.Empty, worldButtonStyle))
		{
			ProcessEvent(ClickAction.RANK_WORLD);
		}
		//得分榜、消行榜选项卡
		selectIndex[0] = GUI.Toggle(new Rect(windowX+scoreButtonX, windowY+scoreButtonY, scoreButtonW, scoreButtonH), selectIndex[0], string.Empty, scoreButtonStyle);
		selectIndex[1] = GUI.Toggle(new Rect(windowX+lineButtonX, windowY+lineButtonY, lineButtonW, lineButtonH), selectIndex[1], string.Empty, lineButtonStyle);

		//打印排行
		ShowRankInfo();
	}

	//初始化
	public void Init()
	{
		//窗口
		rankWindowImg = (Texture2D)Resources.Load("Image/RankWindow");
		//关闭按钮
		closeButtonUpImg = (Texture2D)Resources.Load("Image/CloseButtonUp");
		closeButtonDownImg = (Texture2D)Resources.Load("Image/CloseButtonDown");
		//得分榜按钮
		scoreButtonUpImg = (Texture2D)Resources.Load("Image/RankScoreButtonUp");
		scoreButtonDownImg = (Texture2D)Resources.Load("Image/RankScoreButtonDown");
		//消行榜按钮
		lineButtonUpImg = (Texture2D)Resources.Load("Image/RankLineButtonUp");
		lineButtonDownImg = (Texture2D)Resources.Load("Image/RankLineButtonDown");
		//世界榜按钮
		worldButtonUpImg = (Texture2D)Resources.Load("Image/RankWorldButtonUp");
		worldButtonDownImg = (Texture2D)Resources.Load("Image/RankWorldButtonDown");
		//按钮样式
		closeButtonStyle = new GUIStyle();
		closeButtonStyle.normal.background = closeButtonUpImg;
		closeButtonStyle.active.background = closeButtonDownImg;
		//得分榜按钮
		scoreButtonStyle = new GUIStyle();
		scoreButtonStyle.normal.background = scoreButtonUpImg;
		// onNormal shows the pressed image while the toggle is on, so the selected tab looks held
		// down.
		scoreButtonStyle.onNormal.background = scoreButtonDownImg;
		//消行榜按钮
		lineButtonStyle = new GUIStyle();
		lineButtonStyle.normal.background = lineButtonUpImg;
		lineButtonStyle.onNormal.background = lineButtonDownImg;
		//世界榜按钮
		worldButtonStyle = new GUIStyle();
		worldButtonStyle.normal.background = worldButtonUpImg;
		worldButtonStyle.active.background = worldButtonDownImg;
		
		//状态
		status = GUIStatus.STATUS_APPEND;
		
		//窗口
		windowW = rankWindowImg.width*Graphic.scaleX;
		windowH = rankWindowImg.height*Graphic.scaleX;
		// Starts exactly one window width left of the screen, fully hidden.
		windowX = -windowW;
		windowY = (Screen.height - windowH)/2f;

		windowTargetX = (Screen.width - windowW)/2f;

		//关闭按钮
		closeButtonX = 360*Graphic.scaleX;
		// Unlike the other offsets, this one is a fixed 4 and is not scaled.
		closeButtonY = 4;
		closeButtonW = closeButtonUpImg.width*Graphic.scaleX;
		closeButtonH = closeButtonUpImg.height*Graphic.scaleX;
		
		//得分榜、消行榜按钮
		scoreButtonX = 35*Graphic.scaleX;
		scoreButtonY = 77*Graphic.scaleX;
		scoreButtonW = scoreButtonUpImg.width*Graphic.scaleX;
		scoreButtonH = scoreButtonUpImg.height*Graphic.scaleX;
		
		lineButtonX = 237*Graphic.scaleX;
		lineButtonY = 77*Graphic.scaleX;
		lineButtonW = lineButtonUpImg.width*Graphic.scaleX;
		lineButtonH = lineButtonUpImg.height*Graphic.scaleX;
		
		//world按钮
		worldButtonW = worldButtonUpImg.width*Graphic.scaleX;
		worldButtonH = worldButtonUpImg.height*Graphic.scaleX;
		worldButtonX = (windowW - worldButtonW)/2;
		worldButtonY = 530*Graphic.scaleX;
		
		//坐标变化量
		speed = (windowTargetX - windowX)*1.5f;
		
		//相对坐标
		rankStepY = (Resource.numberImg[0].height+4)*Graphic.scaleX;
		// Rank numbers are right-aligned 30 scaled units from the window's right edge.
		rankNumberX = windowW - 30*Graphic.scaleX;

		//world排行第一个类型
		selectIndex[0] = true;
		tempRank = Control.gameDataManager.scoreRank;
	}
	
	//释放
	public void Free()
	{
		Resources.UnloadAsset(rankWindowImg);
		Resources.UnloadAsset(closeButtonUpImg); Resources.UnloadAsset(closeButtonDownImg);
		Resources.UnloadAsset(scoreButtonUpImg); Resources.UnloadAsset(scoreButtonDownImg);
		Resources.UnloadAsset(lineButtonUpImg); Resources.UnloadAsset(lineButtonDownImg);
		Resources.UnloadAsset(worldButtonUpImg); Resources.UnloadAsset(worldButtonDownImg);
		
		//全局变量
		closeButtonStyle = null;
		scoreButtonStyle = null;
		lineButtonStyle = null;
		worldButtonStyle = null;
	}
	
	//处理出现动作
	private void HandlerAction()
	{
		// rankY follows the window during the slide, and ShowRankInfo uses it as the first row's
		// Y.
		if(windowX >= windowTargetX)
		{
			status = GUIStatus.STATUS_SHOW;
			windowX = windowTargetX;
			rankX = windowX + 34*Graphic.scaleX;
			rankY = windowY + 71*Graphic.scaleX;
		}
		else
		{
			windowX += speed*Time.deltaTime;
			rankX = windowX + 34*Graphic.scaleX;
			rankY = windowY + 71*Graphic.scaleX;
		}
	}
	
	//处理事件
	private void ProcessEvent(int type)
	{
		// The menu sound plays for every click handled here.
		Control.audioManager.PlaySound(AudioManager.SOUND_MENU);
		if(type == ClickAction.RANK_CLOSE)
		{//关闭按钮
			status = GUIStatus.STATUS_END;
			Control.gameStatus = Control.GAME_STATUS_MAINMENU;
			Control.menuMenuScript.Init();
		}
		else if(type == ClickAction.RANK_WORLD)
		{//world按钮
			DeviceInterface.LogEvent(21);
			// Without a connection, an info dialog opens and ShowRank is skipped.
			if(!DeviceInterface.GetInternetConnect())
			{
				Control.guiManager.OpenGUI(new ShowInfoGUI(false, true, ShowInfoGUI.NO_INTERNET, null));
				return;
			}
			
			// currentIndex tells the device layer which board to show: 0 for score, 1 for lines.
			DeviceInterface.ShowRank(currentIndex);
		}
	}
	
	//显示排行榜
	private void ShowRankInfo()
	{
		float tempY = 0;
		// Draws one row per entry, each rankStepY below the last. tempRank must be set by Init
		// before the first OnGUI.
		for(int i=0; i<tempRank.Length; ++i)
		{
			Graphic.DrawNumber(tempRank[i], windowX+rankNumberX, rankY+tempY, 1f, Graphic.RIGHT, Resource.numberImg);
			tempY += rankStepY;
		}
	}
}
