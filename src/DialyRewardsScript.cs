/*
 * Shows the daily login reward panel. Init loads the textures and places the window off-screen to
 * the left. Update then slides it in while the status is STATUS_APPEND. OnGUI draws the five coin
 * amounts, highlights the row for rewardDayCount and handles the claim button. Claiming opens a
 * confirmation dialog through the GUI manager; Close then credits the coins, saves, unloads the
 * textures and hands control to the item selection screen. CheckHaveReward is run separately: it
 * advances or resets the day streak from a network day value and sets isHaveReward.
 */
using UnityEngine;
using System;

public class DialyRewardsScript : MonoBehaviour
{
	private int status;
	private int nextStatus;
	private float windowX;
	private float windowY;
	private float windowW;
	private float windowH;
	private float targetX;
	private float coinsNumberX;
	private float coinsNumberY;
	private float getButtonX;
	private float getButtonY;
	private float getButtonW;
	private float getButtonH;
	private float rewardSelectX;
	private float rewardSelectY;
	private float rewardSelectW;
	private float rewardSelectH;
	private float offsetY;
	private GUIStyle getButtonStyle;
	private Texture2D dialyRewardWindowImg;
	private Texture2D getButtonUpImg;
	private Texture2D getButtonDownImg;
	private Texture2D rewardSelectImg;
	/// <summary>
	/// Coins for streak days 1 to 5, indexed by rewardDayCount - 1, so rewardDayCount must stay in
	/// 1..5; CheckHaveReward keeps it there by wrapping 6 back to 1.
	/// </summary>
	private int[] coinsNumber = new int[]{1000, 3000, 5000, 7000, 10000};
	private float moveTime = 0.5f;
	private float speed;
	public bool isHaveReward;
	
	private void Start()
	{
	}

	private void Update()
	{
		if (Control.gameStatus != Control.GAME_STATUS_DAILYREWARDS) {
			return;
		}
		// Only the slide-in state does work each frame; once HandlerAction switches to STATUS_SHOW
		// the panel stays still.
		if (status == GUIStatus.STATUS_APPEND) {
			HandlerAction();
		} else if (status == GUIStatus.STATUS_EXIT) {
			
		}
	}
	
	private void OnGUI()
	{
		if (Control.gameStatus != Control.GAME_STATUS_DAILYREWARDS) {
			return;
		}
		GUI.DrawTexture(new Rect(windowX, windowY, windowW, windowH), dialyRewardWindowImg);
		for (int i = 0; i < coinsNumber.Length; i++) {
			Graphic.DrawNumber(coinsNumber[i], windowX + coinsNumberX, windowY + coinsNumberY + offsetY * i, 1.0f, Graphic.RIGHT, Resource.numberImg);
		}
		// Row of the highlight: day 3 gives index 2, drawn 2 * offsetY below the first row, level
		// with the 5000 coin amount.
		int index = Control.gameDataManager.rewardDayCount - 1;
		GUI.DrawTexture(new Rect(windowX + rewardSelectX, windowY + rewardSelectY + index * offsetY, rewardSelectW, rewardSelectH), rewardSelectImg);
		if (GUI.Button(new Rect(windowX + getButtonX, windowY + getButtonY, getButtonW, getButtonH), string.Empty, getButtonStyle)) {
			HandlerGetReward();
		}
	}

#region Init
	public void Init()
	{
		dialyRewardWindowImg = (Texture2D)Resources.Load("Image/DialyRewardWindow");
		getButtonUpImg = (Texture2D)Resources.Load("Image/RewardReceiveButtonUp");
		getButtonDownImg = (Texture2D)Resources.Load("Image/RewardReceiveButtonDown");
		rewardSelectImg = (Texture2D)Resources.Load("Image/RewardSelect");
		getButtonStyle = new GUIStyle();
		getButtonStyle.normal.background = getButtonUpImg;
		getButtonStyle.active.background = getButtonDownImg;
		windowW = dialyRewardWindowImg.width * Graphic.scaleX;
		windowH = dialyRewardWindowImg.height * Graphic.scaleX;
		// Starts one full window width left of the screen, so it stays hidden until HandlerAction
		// slides it toward the centred targetX.
		windowX = -windowW;
		windowY = (Screen.height - windowH) / 2;
		targetX = (Screen.width - windowW) / 2;
		coinsNumberX = 382 * Graphic.scaleX;
		coinsNumberY = 100 * Graphic.scaleX;
		offsetY = 80 * Graphic.scaleX;
		getButtonW = getButtonUpImg.width * Graphic.scaleX;
		getButtonH = getButtonDownImg.height * Graphic.scaleX;
		getButtonX = (windowW - getButtonW) / 2;
		getButtonY = 502 * Graphic.scaleX;
		rewardSelectW = rewardSelectImg.width * Graphic.scaleX;
		rewardSelectH = rewardSelectImg.height * Graphic.scaleX;
		rewardSelectX = 120 * Graphic.scaleX;
		rewardSelectY = 78 * Graphic.scaleX;
		
		status = GUIStatus.STATUS_APPEND;
		// The speed covers the whole distance in about two thirds of a second. With windowW 600 on
		// a 1280-wide screen, targetX is 340, the distance is 940 and the speed is 1410 per
		// second.
		speed = (targetX - windowX) * 1.5f;
	}
	
	/// <summary>
	/// Unloads the textures loaded by Init; OnGUI must not draw again until Init reloads them.
	/// </summary>
	private void Free()
	{
		Resources.UnloadAsset(dialyRewardWindowImg);
		Resources.UnloadAsset(getButtonUpImg);
		Resources.UnloadAsset(getButtonDownImg);
		Resources.UnloadAsset(rewardSelectImg);
		getButtonStyle = null;
	}
#endregion

#region Action
	private void HandlerAction()
	{
		// Clamps to targetX on the first frame it reaches or passes it, since one frame's step can
		// overshoot.
		if (windowX >= targetX) {
			status = GUIStatus.STATUS_SHOW;
			windowX = targetX;
		} else
			windowX += speed * Time.deltaTime;
	}
#endregion

#region Event
	private void HandlerGetReward()
	{
		Debug.Log ("HandlerGetReward");
		Control.audioManager.PlaySound (AudioManager.SOUND_MENU);
		DeviceInterface.LogEvent(103);
		if (Control.gameDataManager.rewardDayCount > 4) 
		{
			DeviceInterface.LogEvent(104);		
		}
		// Clicks made while any GUI is already open, such as the confirmation dialog, add nothing.
		if (!Control.guiManager.IsHaveOpenGUI ()) 
		{
			Control.guiManager.OpenGUI(new ShowInfoGUI(false, true, ShowInfoGUI.REVEICE_REWARD_OK, new ReceiveRewardEvent(true)));
		}
	}
#endregion
	
#region Close
	public void Close()
	{
		// Credits coins for the current streak day, e.g. rewardDayCount 4 adds 7000; AddCoins caps
		// the total at the manager's maximum.
		Control.gameDataManager.isGetReward = true;
		Control.gameDataManager.AddCoins(coinsNumber[Control.gameDataManager.rewardDayCount - 1]);
		Control.gameDataManager.SaveData (false);
		Debug.Log("GetReward=" + coinsNumber[Control.gameDataManager.rewardDayCount - 1]);
		Free();
		
		Control.gameStatus = Control.GAME_STATUS_ITEMSELECT;
		Control.itemSelectScript.Init();
	}
	#endregion

	
	#region CheckHaveReward
	public void CheckHaveReward()
	{
		// Stays false on every early return: when offline, or when the reward was already taken
		// today.
		isHaveReward = false;
		if (!DeviceInterface.GetInternetConnect()) {
			return;
		}
		long day = Control.gameDataManager.rewardDay;
		try {
			// If the network time call throws, day falls back to the stored rewardDay, which then
			// takes the same-day branch below.
			day = Utils.GetNetworkTime();
		}
		catch(Exception) {
			day = Control.gameDataManager.rewardDay;
			Debug.Log ("day error");
		}
		Debug.Log("day=" + day);

		Control.missionGUIScript.ResetMission (day);
		// Same day and not yet claimed: the streak is unchanged but the reward is offered again.
		if (Control.gameDataManager.rewardDay == day) {
			Debug.Log ("same day");
			if (Control.gameDataManager.isGetReward) {
				return;
			}
		}
		else {
			if (Control.gameDataManager.rewardDay != 0) {
				// A gap of two or more normally resets the streak. Day 1 after a stored 28, 29, 30
				// or 31 counts as the next day, which suggests day-of-month values across a month
				// end.
				if (Math.Abs (Control.gameDataManager.rewardDay - day) >= 2) {
					if (day == 1) {
						if (Control.gameDataManager.rewardDay == 28 || Control.gameDataManager.rewardDay == 29
						    || Control.gameDataManager.rewardDay == 30 || Control.gameDataManager.rewardDay == 31) {
							Control.gameDataManager.rewardDayCount ++;
							if (Control.gameDataManager.rewardDayCount > 5) {
								Control.gameDataManager.rewardDayCount = 1;
							}
						}
						else {
							Control.gameDataManager.rewardDayCount = 1;
						}
					}
					else {
						Control.gameDataManager.rewardDayCount = 1;
					}
				}
				else {
					// A difference of at most one day continues the streak: stored 15, day 16 and
					// count 3 give count 4; a count of 5 rolls over to 1.
					Control.gameDataManager.rewardDayCount ++;
					if (Control.gameDataManager.rewardDayCount > 5) {
						Control.gameDataManager.rewardDayCount = 1;
					}
				}
			}
			else {
				// On the first ever check, rewardDay is still at its default 0, so the streak
				// starts at day 1.
				Control.gameDataManager.rewardDayCount = 1;
			}
			
			Control.gameDataManager.rewardDay = day;
		}
		
		Control.gameDataManager.SaveData (false);
		isHaveReward = true;
	}
#endregion
}
