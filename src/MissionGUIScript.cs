/*
 * Shows the daily mission window and keeps mission progress up to date. Init loads the textures
 * and computes every position relative to the window. While the game status is the mission screen,
 * Update slides the window in from the left and OnGUI draws it. Progress lives in three arrays on
 * Control.gameDataManager (missionCount, missionCountSet, missionReceive), indexed 0..4 in step
 * with coinsNumber, targetNumber and bitNumber. MissionCount updates these arrays after a game,
 * ResetMission clears them when the day changes, and Process pays out every completed mission not
 * yet claimed. Closing or claiming calls Free, so Init must run again before the window is shown
 * next time.
 */
using UnityEngine;

//任务GUI
public class MissionGUIScript : MonoBehaviour {
	
	//任务窗口图片
	private Texture2D missionWindowImg;
	
	//状态
	private int status;
	//关闭按钮
	private GUIStyle closeButtonStyle;
	private Texture2D closeButtonUpImg;
	private Texture2D closeButtonDownImg;
	
	//领取按钮
	private GUIStyle receiveButtonStyle;
	private Texture2D receiveButtonUpImg;
	private Texture2D receiveButtonDownImg;
	
	//分隔线img
	private Texture2D lineImg;
	
	//任务信息栏
	//框架img
	private Texture2D[] missionInfoBarImg;
	//金币数量
	private int[] coinsNumber = {3000, 5000, 5000, 5000, 5000};
	//目标数量
	private int[] targetNumber = {1, 10, 10, 60, 4};
	/// <summary>
	/// Digit count of each target in targetNumber, e.g. 10 has 2 digits. OnGUI uses it to shift the
	/// separator line left past the right-aligned target.
	/// </summary>
	private int[] bitNumber = {1, 2, 2, 2, 1};
	//任务领取完成按钮灰色状态
	private Texture2D receiveButtonGrayImg;
	
	//坐标
	//任务窗口坐标
	private float missionWindowX;
	private float missionWindowY;
	/// <summary>
	/// Centred X where the slide-in stops. missionWindowX starts left of the screen and moves
	/// toward this value.
	/// </summary>
	private float missionWindowTargetX;
	private float missionWindowW;
	private float missionWindowH;
	
	//关闭按钮坐标
	private float closeButtonX;
	private float closeButtonY;
	private float closeButtonW;
	private float closeButtonH;
	
	//领取按钮坐标
	private float receiveButtonX;
	private float receiveButtonY;
	private float receiveButtonW;
	private float receiveButtonH;
	
	//任务信息栏坐标
	private float missionInfoBarX;
	private float missionInfoBarY;
	private float missionInfoBarW;
	private float missionInfoBarH;
	//分割线坐标
	private float lineX;
	private float lineY;
	private float lineW;
	private float lineH;
	private float offsetHeight;
	//坐标变化速度
	private float speed;
	//金币数量坐标
	private float coinsNumberX;
	private float coinsNumberY;
	//完成数量坐标
	private float finishNumberX;
	private float finishNumberY;
	//目标数量坐标
	private float targetNumberX;
	private float targetNumberY;
	
	/// <summary>
	/// True when at least one mission is completed but not claimed. It decides whether OnGUI shows
	/// the live receive button or the gray image. It is computed once in Init and cleared in
	/// Process.
	/// </summary>
	private bool isHaveRewardReceive;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Update and OnGUI run every frame on this component, so this check keeps the window idle
		// on every other screen.
		if(Control.gameStatus != Control.GAME_STATUS_MISSION)
		{//任务
			return;
		}
		// Only the appearing state animates. STATUS_SHOW and STATUS_END do nothing here.
		if(status == GUIStatus.STATUS_APPEND)
		{//出现
			HandlerAction();
		}
		else if(status == GUIStatus.STATUS_EXIT)
		{
		}
	}
	
	void OnGUI()
	{
		if(Control.gameStatus != Control.GAME_STATUS_MISSION)
		{//任务
			return;
		}
		//任务窗口背景
		GUI.DrawTexture(new Rect(missionWindowX, missionWindowY, missionWindowW, missionWindowH), missionWindowImg);
		
		for(int i=0; i<missionInfoBarImg.Length; ++i)
		{
			float tempX = missionWindowX + missionInfoBarX;
			// Rows are stacked by the bar height, so row i starts i*missionInfoBarH below the
			// first bar.
			float tempY = missionWindowY + missionInfoBarY + i*missionInfoBarH;
			//任务信息框
			GUI.DrawTexture(new Rect(tempX, tempY, missionInfoBarW, missionInfoBarH), missionInfoBarImg[i]);
			//数量
			Graphic.DrawNumber(coinsNumber[i], tempX + coinsNumberX, tempY + coinsNumberY, 1f, Graphic.RIGHT, Resource.number2Img);
			
			// A claimed mission shows only its coin amount. An unclaimed one also shows "done /
			// target" progress.
			if(Control.gameDataManager.missionReceive[i] == false)
			{//奖励没有领取
				Graphic.DrawNumber(targetNumber[i], tempX + targetNumberX, tempY + targetNumberY, 1f, Graphic.RIGHT, Resource.number2Img);
				float numberW = Resource.number2Img[0].width*Graphic.scaleX;
				// numberW is the width of one scaled digit, and the line sits left of the target's
				// digits. Example with scaleX 1, digit width 20, line width 10 and row 1 (2
				// digits): 410 - 2*20 - 10 = 360, so the line spans 360..370.
				float tempLineX = targetNumberX - bitNumber[i]*numberW - lineW;
				GUI.DrawTexture(new Rect(tempX + tempLineX, tempY + lineY, lineW, lineH), lineImg);
				// The done count is right-aligned against the separator's left edge, at the same X
				// the line uses.
				Graphic.DrawNumber(Control.gameDataManager.missionCount[i], tempX + tempLineX, tempY + finishNumberY, 1f, Graphic.RIGHT, Resource.number2Img);
			}
		}
		//关闭按钮
		if(GUI.Button(new Rect(missionWindowX + closeButtonX, missionWindowY + closeButtonY, closeButtonW, closeButtonH), string.Empty, closeButtonStyle))
		{
			ProcessEvent(ClickAction.CLOSE_BUTTON);
		}
		// receiveButtonGrayImg exists only when Init found nothing to claim, which is the only
		// case that reaches the else branch.
		if(isHaveRewardReceive)
		{
			//领取按钮
			if(GUI.Button(new Rect(missionWindowX + receiveButtonX, missionWindowY + receiveButtonY, receiveButtonW, receiveButtonH), string.Empty, receiveButtonStyle))
			{
				ProcessEvent(ClickAction.RECEIVE_BUTTON);
			}
		}
		else
		{//没有奖励可以领取
			GUI.DrawTexture(new Rect(missionWindowX + receiveButtonX, missionWindowY + receiveButtonY, receiveButtonW, receiveButtonH), receiveButtonGrayImg);
		}
	}

	//初始化
	public void Init()
	{
		// All sizes and offsets below are scaled by Graphic.scaleX, including vertical ones, so
		// the layout keeps its proportions.
		missionWindowImg = Resources.Load("Image/QuestWindow", typeof(Texture2D)) as Texture2D;
		missionWindowW = missionWindowImg.width*Graphic.scaleX;
		missionWindowH = missionWindowImg.height*Graphic.scaleX;
		missionWindowX = -missionWindowW*Graphic.scaleX;
		// Centres the window vertically.
		missionWindowY = (Screen.height - missionWindowH)/2f;
		missionWindowTargetX = (Screen.width - missionWindowW)/2f;
		
		missionInfoBarX = 7*Graphic.scaleX;
		missionInfoBarY = 77*Graphic.scaleX;
		coinsNumberX = 374*Graphic.scaleX;
		coinsNumberY = 10*Graphic.scaleX;
		
		finishNumberX = 312*Graphic.scaleX;
		finishNumberY = 42*Graphic.scaleX;
		
		targetNumberX = 410*Graphic.scaleX;
		targetNumberY = 42*Graphic.scaleX;
		
		offsetHeight = 81*Graphic.scaleX;
		
		//关闭按钮
		closeButtonUpImg = (Texture2D)Resources.Load("Image/CloseButtonUp");
		closeButtonDownImg = (Texture2D)Resources.Load("Image/CloseButtonDown");
		//关闭按钮样式
		closeButtonStyle = new GUIStyle();
		closeButtonStyle.normal.background = closeButtonUpImg;
		closeButtonStyle.active.background = closeButtonDownImg;
		closeButtonX = 376*Graphic.scaleX;
		closeButtonY = 10*Graphic.scaleX;
		closeButtonW = closeButtonUpImg.width*Graphic.scaleX;
		closeButtonH = closeButtonUpImg.width*Graphic.scaleX;
		
		//领取按钮
		receiveButtonUpImg = (Texture2D)Resources.Load("Image/RewardReceiveButtonUp");
		receiveButtonDownImg = (Texture2D)Resources.Load("Image/RewardReceiveButtonDown");
		//领取按钮样式
		receiveButtonStyle = new GUIStyle();
		receiveButtonStyle.normal.background = receiveButtonUpImg;
		receiveButtonStyle.active.background = receiveButtonDownImg;
		receiveButtonW = receiveButtonUpImg.width*Graphic.scaleX;
		receiveButtonH = receiveButtonUpImg.height*Graphic.scaleX;
		// Centres the receive button horizontally inside the window.
		receiveButtonX = (missionWindowW - receiveButtonW)/2;
		receiveButtonY = 505*Graphic.scaleX;
		
		//任务信息框
		missionInfoBarImg = new Texture2D[5];
		missionInfoBarImg[0] = (Texture2D)Resources.Load("Image/QuestInfoBar1");
		missionInfoBarImg[1] = (Texture2D)Resources.Load("Image/QuestInfoBar2");
		missionInfoBarImg[2] = (Texture2D)Resources.Load("Image/QuestInfoBar3");
		missionInfoBarImg[3] = (Texture2D)Resources.Load("Image/QuestInfoBar4");
		missionInfoBarImg[4] = (Texture2D)Resources.Load("Image/QuestInfoBar5");
		missionInfoBarW = missionInfoBarImg[0].width*Graphic.scaleX;
		missionInfoBarH = missionInfoBarImg[0].height*Graphic.scaleX;
		
		lineImg = (Texture2D)Resources.Load("Image/Line");
		lineW = lineImg.width*Graphic.scaleX;
		lineH = lineImg.height*Graphic.scaleX;
		lineY = 42*Graphic.scaleX;
		
		//坐标变化量
		speed = (missionWindowTargetX - missionWindowX)*1.5f;

		//状态
		status = GUIStatus.STATUS_APPEND;
		// Must run after the receive textures load, because the result decides whether the gray
		// copy is built.
		CheckHaveRewardReceive();
		if(!isHaveRewardReceive)
		{//灰色图片准备
			receiveButtonGrayImg = Graphic.Color2Gray(receiveButtonUpImg);
		}
	}
	
	//释放
	private void Free()
	{
		// After these unloads OnGUI must not draw this window again. Each caller of Free moves
		// gameStatus away from the mission screen in the same step.
		Resources.UnloadAsset(missionWindowImg);
		Resources.UnloadAsset(closeButtonUpImg);
		Resources.UnloadAsset(closeButtonDownImg);
		Resources.UnloadAsset(receiveButtonUpImg);
		Resources.UnloadAsset(receiveButtonDownImg);
		Resources.UnloadAsset(lineImg);
		Resources.UnloadAsset(receiveButtonGrayImg);
		for(int i=0; i<missionInfoBarImg.Length; ++i)
		{
			Resources.UnloadAsset(missionInfoBarImg[i]);
		}
	}
	
	//处理出现动作
	private void HandlerAction()
	{
		// A frame step may overshoot the target, so X is snapped back to it and status becomes
		// SHOW, which ends the animation.
		if(missionWindowX >= missionWindowTargetX)
		{
			status = GUIStatus.STATUS_SHOW;
			missionWindowX = missionWindowTargetX;
		}
		else
		{
			missionWindowX += speed*Time.deltaTime;
		}
	}
	
	//处理事件
	private void ProcessEvent(int type)
	{
		// Clicks are ignored while guiManager has another GUI open, such as the claim confirmation
		// dialog.
		if(Control.guiManager.IsHaveOpenGUI())
		{
			return;
		}
		
		if(type == ClickAction.CLOSE_BUTTON)
		{//关闭
			HandlerCloseButton();
		}
		else if(type == ClickAction.RECEIVE_BUTTON)
		{//领取按钮
			HandlerReceiveButton();
		}
	}
	
	//点击关闭按钮
	private void HandlerCloseButton()
	{
		Control.audioManager.PlaySound(AudioManager.SOUND_BUTTON);
		//清空gui
		status = GUIStatus.STATUS_END;
		Control.gameStatus = Control.GAME_STATUS_MAINMENU;
		Free();
		Control.menuMenuScript.Init();
	}
	
	//领取
	private void HandlerReceiveButton()
	{
		Debug.Log("MissionGUI HandlerReceiveButton()");
		Control.audioManager.PlaySound(AudioManager.SOUND_BUTTON);
		
		if(!Control.guiManager.IsHaveOpenGUI())
		{
			DeviceInterface.LogEvent(102);
			//打开领取确认框
			Control.guiManager.OpenGUI(new ShowInfoGUI(false, true, ShowInfoGUI.REVEICE_REWARD_OK, new ReceiveRewardEvent(false)));
		}
	}
	
	//领取奖励任务奖励
	public void Process()
	{
		// Pays coinsNumber[i] for each mission that is completed and not yet claimed, then marks
		// it claimed. Calling Process again therefore pays nothing twice.
		for(int i=0; i<Control.gameDataManager.missionCountSet.Length; ++i)
		{
			if(Control.gameDataManager.missionCountSet[i] && !Control.gameDataManager.missionReceive[i])
			{
				Control.gameDataManager.missionReceive[i] = true;
				Control.gameDataManager.AddCoins(coinsNumber[i]);
			}
		}
		//保存数据
		Control.gameDataManager.SaveData(false);
		// After claiming, the window is torn down and the main menu is rebuilt, the same way the
		// close button does it.
		isHaveRewardReceive = false;
		status = GUIStatus.STATUS_END;
		Control.gameStatus = Control.GAME_STATUS_MAINMENU;
		Free();
		Control.menuMenuScript.Init();
	}
	
	//任务统计
	//share 是否是分享游戏
	//score 每次游戏的分数
	//line 每次游戏的消行数
	//cube 每次游戏的消除彩色方块
	public void MissionCount(long score, long line, bool share, int cube)
	{
		Debug.Log("MissionCount line="+line);
		if(share)
		{//分享
			// Sharing completes mission 0 at once by setting its count straight to its target of
			// 1.
			Control.gameDataManager.missionCount[0] = targetNumber[0];
			Control.gameDataManager.missionCountSet[0] = true;
		}
		
		if(score >= 5000)
		{//单局得分5000以上
			Control.gameDataManager.missionCount[1] += 1;
			// The count is clamped at the target, so the display stops at e.g. 10/10 and further
			// qualifying games change nothing.
			if(Control.gameDataManager.missionCount[1] >= targetNumber[1])
			{
				Control.gameDataManager.missionCountSet[1] = true;
				Control.gameDataManager.missionCount[1] = targetNumber[1];
			}
		}
		
		if(line >= 20)
		{//20行消除奖励
			// Counts games that cleared at least 20 lines, one step per game however many lines it
			// cleared.
			Control.gameDataManager.missionCount[2] += 1;
			if(Control.gameDataManager.missionCount[2] >= targetNumber[2])
			{
				Control.gameDataManager.missionCountSet[2] = true;
				Control.gameDataManager.missionCount[2] = targetNumber[2];
			}
		}
		
		// Counts games whose cube value reached 5 or more, toward a target of 60.
		if(cube >= 5)
		{//同时消除5个彩色方块
			Control.gameDataManager.missionCount[3] += 1;
			if(Control.gameDataManager.missionCount[3] >= targetNumber[3])
			{
				Control.gameDataManager.missionCountSet[3] = true;
				Control.gameDataManager.missionCount[3] = targetNumber[3];
			}
		}
		
		// Mission 4 is recomputed from the first four flags on every call rather than accumulated.
		// With its target of 4 it completes only when missions 0..3 are all set.
		Control.gameDataManager.missionCount[4] = 0;
		if(Control.gameDataManager.missionCountSet[0])
		{
			Control.gameDataManager.missionCount[4] += 1;
		}
		if(Control.gameDataManager.missionCountSet[1])
		{
			Control.gameDataManager.missionCount[4] += 1;
		}
		if(Control.gameDataManager.missionCountSet[2])
		{
			Control.gameDataManager.missionCount[4] += 1;
		}
		if(Control.gameDataManager.missionCountSet[3])
		{
			Control.gameDataManager.missionCount[4] += 1;
		}
		if(Control.gameDataManager.missionCount[4] >= targetNumber[4])
		{//前面4个全部完成，第5个完成
			Control.gameDataManager.missionCountSet[4] = true;
		}
		// Saves on every call, even when no counter changed.
		Control.gameDataManager.SaveData(false);
	}
	
	//检测有一天开始
	public void ResetMission(long day)
	{
		// Clears every progress value, flag and claim when the given day differs from the stored
		// rewardDay. When the day is the same, nothing is touched or saved.
		if(day != Control.gameDataManager.rewardDay)
		{
			for(int i=0; i<Control.gameDataManager.missionCountSet.Length; ++i)
			{
				Control.gameDataManager.missionCountSet[i] = false;
				Control.gameDataManager.missionReceive[i] = false;
				Control.gameDataManager.missionCount[i] = 0;
			}
			//保存数据
			Control.gameDataManager.SaveData(false);
		}
	}
	
	//检测是否有奖励可以领取
	private void CheckHaveRewardReceive()
	{
		// Reset before scanning, and the loop stops at the first completed mission that is still
		// unclaimed.
		isHaveRewardReceive = false;
		for(int i=0; i<Control.gameDataManager.missionCountSet.Length; ++i)
		{
			if(Control.gameDataManager.missionCountSet[i] && !Control.gameDataManager.missionReceive[i])
			{
				isHaveRewardReceive = true;
				break;
			}
		}
	}
}
