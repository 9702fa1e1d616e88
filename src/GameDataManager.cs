/*
 * Holds the player's persistent state: reward streak, coins, diamonds, best scores, rank tables,
 * mission progress, share flags, points and a saved board. SaveData writes every field to
 * font3.dat in a fixed order, each one bitwise-complemented. ReadData reads them back in the same
 * order and creates a default file when none exists. Coins, diamonds and the two top values each
 * have a hidden copy offset by a random safeRandom; the setters keep both in step, and
 * CheckDataSafe restores a visible value from its copy when they disagree. Most mutators save
 * immediately.
 */
using UnityEngine;
using System;
public class GameDataManager
{
	public int rewardDayCount;
	public long rewardDay;
	public bool isGetReward;
	private int coinsNumber;
	private int hiddenCoinsNum;
	private int diamondNumber;
	private int hiddenDiamondNum;
	public long topScore;
	public long topLine;
	public long hiddenTopScore;
	public long hiddenTopLine;
	private long tempScore;
	private long tempLine;
	private long bakScore;
	private long bakLine;
	public bool isShared;
	public bool isWeiboShared;
	public bool isFriendCircleShared;
	public int uploadFlag;
	private int safeRandom;
	private bool isInitDataSafeOK;
	
	/// <summary>
	/// Rank tables, highest first, with 0 marking an empty slot.
	/// </summary>
	public long[] scoreRank = new long[10];
	public long[] lineRank = new long[10];
	public int[] missionCount = new int[5];
	public bool[] missionCountSet = new bool[5];
	public bool[] missionReceive = new bool[5];
	/// <summary>
	/// Upper limit for coins and diamonds in the add and set methods.
	/// </summary>
	private int MAXNUM = 99999;
	
	public int point1;
	public int point2;
	public int point3;
	
	public bool isLoadGame;
	public long currentScore;
	public int[,] cubeData = new int[12, 7];
	
	public void InitData()
	{
		rewardDayCount = 1;
		rewardDay = 0;
		isGetReward = false;
		coinsNumber = 0;
		diamondNumber = 0;
		topScore = 0;
		topLine = 0;
		for (int i = 0;i < scoreRank.Length;i ++) {
			scoreRank[i] = 0;
		}
		for (int i = 0;i < lineRank.Length;i ++) {
			lineRank[i] = 0;
		}
		for (int i = 0;i < missionCountSet.Length;i ++) {
			missionCountSet[i] = false;
			missionReceive[i] = false;
			missionCount[i] = 0;
		}
		isShared = true;
		isWeiboShared = true;
		isFriendCircleShared = true;
		isLoadGame = false;
		currentScore = 0;
		
		// Recomputes the hidden copies from the defaults just set.
		InitDataSafe();
	}
	
	public void SaveData(bool first)
	{
		Logger.i ("77", "GameDataManager", "SaveData-----------------" + first);
		// The file is opened before InitData runs, so on the first save the defaults set there are
		// what gets written.
		WriteFile wf = new WriteFile("font3.dat");
		if (first) {
			InitData();
		}
		
		// Each value is written as its bitwise complement, and ReadData applies ~ again, so both
		// methods must keep exactly this field order and count.
		wf.PutInt(~rewardDayCount);
		Debug.Log("rewardDayCount=" + rewardDayCount);
		wf.PutLong(~rewardDay);
		Debug.Log("rewardDay=" + rewardDay);
		wf.PutInt(~(isGetReward?1:0));
		Debug.Log("isGetReward=" + isGetReward);
		wf.PutInt(~coinsNumber);
		Debug.Log("coinsNumber=" + coinsNumber);
		wf.PutInt(~diamondNumber);
		Debug.Log("diamondNumber=" + diamondNumber);
		wf.PutLong(~topScore);
		Debug.Log("topScore=" + topScore);
		wf.PutLong(~topLine);
		Debug.Log("topLine=" + topLine);
		wf.PutLong(~tempScore);
		Debug.Log("tempScore=" + tempScore);
		wf.PutLong(~tempLine);
		Debug.Log("tempLine=" + tempLine);
		for (int i = 0;i < scoreRank.Length;i ++) {
			wf.PutLong(~scoreRank[i]);
		}
		for (int i = 0;i < lineRank.Length;i ++) {
			wf.PutLong(~lineRank[i]);
		}
		for (int i = 0;i < missionCountSet.Length;i ++) {
			wf.PutInt(~(missionCountSet[i]?1:0));
			wf.PutInt(~(missionReceive[i]?1:0));
			wf.PutInt(~missionCount[i]);
		}
		wf.PutInt(~(isShared?1:0));
		Debug.Log("topLine=" + isShared);
		wf.PutInt(~(isWeiboShared?1:0));
		Debug.Log("topLine=" + isWeiboShared);
		wf.PutInt(~(isFriendCircleShared?1:0));
		Debug.Log("topLine=" + isFriendCircleShared);
		wf.PutInt(~point1);
		Debug.Log("point1=" + point1);
		wf.PutInt(~point2);
		Debug.Log("point2=" + point2);
		wf.PutInt(~point3);
		Debug.Log("point3=" + point3);
		
		// Board cells are written row by row over GameManager.SPACEH by SPACEW, which must not
		// exceed the 12 by 7 size of cubeData.
		for (int i = 0;i < GameManager.SPACEH;i ++) {
			for (int j = 0;j < GameManager.SPACEW;j ++) {
				wf.PutInt(~cubeData[i,j]);
			}
		}
		wf.PutLong(~currentScore);
		wf.PutInt(~(isLoadGame?1:0));
		
		wf.Close();
	}
	
	public void ReadData()
	{
		Logger.i ("107", "GameDataManager", "ReadData");
		ReadFile rf = new ReadFile("font3.dat", false);
		// With no readable file, this writes a fresh default file and returns; the write also
		// resets every field through InitData.
		if (!rf.Process()) {
			Debug.Log ("ReadData-----------------no file");
			SaveData(true);
			rf.Close();
			return;
		}
		
		rewardDayCount = ~rf.GetInt();
		Debug.Log("rewardDayCount=" + rewardDayCount);
		rewardDay = ~rf.GetLong();
		Debug.Log("rewardDay=" + rewardDay);
		// Only a decoded 1 is true; any other value reads as false.
		isGetReward = (~rf.GetInt() == 1 ? true : false);
		Debug.Log("isGetReward=" + isGetReward);
		coinsNumber = ~rf.GetInt();
		Debug.Log("coinsNumber=" + coinsNumber);
		diamondNumber = ~rf.GetInt();
		Debug.Log("diamondNumber=" + diamondNumber);
		topScore = ~rf.GetLong();
		Debug.Log("topScore=" + topScore);
		topLine = ~rf.GetLong();
		Debug.Log("topLine=" + topLine);
		tempScore = ~rf.GetLong();
		Debug.Log("tempScore=" + tempScore);
		tempLine = ~rf.GetLong();
		Debug.Log("tempLine=" + tempLine);
		for (int i = 0;i < scoreRank.Length;i ++) {
			scoreRank[i] = ~rf.GetLong();
		}
		for (int i = 0;i < lineRank.Length;i ++) {
			lineRank[i] = ~rf.GetLong();
		}
		for (int i = 0;i < missionCountSet.Length;i ++) {
			missionCountSet[i] = (~rf.GetInt() == 1 ? true : false);
			missionReceive[i] = (~rf.GetInt() == 1 ? true : false);
			missionCount[i] = ~rf.GetInt();
		}
		isShared = (~rf.GetInt() == 1 ? true : false);
		Debug.Log("isShared=" + isShared);
		isWeiboShared = (~rf.GetInt() == 1 ? true : false);
		Debug.Log("isWeiboShared=" + isWeiboShared);
		isFriendCircleShared = (~rf.GetInt() == 1 ? true : false);
		Debug.Log("isFriendCircleShared=" + isFriendCircleShared);
		point1 = ~rf.GetInt();
		Debug.Log("point1=" + point1);
		point2 = ~rf.GetInt();
		Debug.Log("point2=" + point2);
		point3 = ~rf.GetInt();
		Debug.Log("point3=" + point3);
		
		for (int i = 0;i < GameManager.SPACEH;i ++) {
			for (int j = 0;j < GameManager.SPACEW;j ++) {
				cubeData[i,j] = ~rf.GetInt();
			}
		}
		currentScore = ~rf.GetLong();
		isLoadGame = (~rf.GetInt() == 1 ? true : false);

		rf.Close();
		
		// A new random offset is drawn on every load, so the hidden copies never carry over
		// between sessions.
		InitDataSafe();
	}
	
	public int GetDiamondNumber()
	{
		return diamondNumber;
	}
	
	public void AddDiamond(int num)
	{
		if(num == 0) {
			return;
		}
		
		// Clamps the increase so the total ends exactly at MAXNUM: diamonds 99000 plus 2000 adds
		// only 999. The hidden copy gets the same clamped amount, keeping hiddenDiamondNum equal
		// to diamondNumber + safeRandom.
		if (diamondNumber + num > MAXNUM) {
			num = MAXNUM - diamondNumber;
		}
		diamondNumber += num;
		hiddenDiamondNum += num;
		SaveData(false);
	}
	
	public int GetCoinsNumber()
	{
		return coinsNumber;
	}
	
	public void SetCoinsNumber(int num)
	{
		// Recomputes the hidden copy from scratch instead of adding to it, so it also clears any
		// earlier mismatch.
		if (num > MAXNUM) {
			num = MAXNUM;
		}
		coinsNumber = num;
		hiddenCoinsNum = coinsNumber + safeRandom;
		SaveData(false);
	}
	
	public void AddCoins(int num)
	{
		if(num == 0) {
			return;
		}
		
		// Same clamp as AddDiamond: coins 98000 plus 3000 adds only 1999, ending at 99999.
		if (coinsNumber + num > MAXNUM) {
			num = MAXNUM - coinsNumber;
		}
		coinsNumber += num;
		hiddenCoinsNum += num;
		SaveData(false);
	}
	
	public void SetTopScore(long num)
	{
		topScore = num;
		hiddenTopScore = topScore + safeRandom;
		SaveData(false);
	}
	
	public void SetTopLine(long num)
	{
		topLine = num;
		hiddenTopLine = topLine + safeRandom;
		SaveData(false);
	}
	
	/// <summary>
	/// Inserts score into the descending table. A score already present is ignored; otherwise the
	/// first smaller entry and all entries below it shift down one slot, and the last drops out.
	/// With ranks 50, 40, 30, 0 and score 45, 40 and 30 move down and 45 takes slot 1. A score no
	/// greater than any entry changes nothing and is not saved.
	/// </summary>
	public void SortScoreRank(long score)
	{
		int length = 10;
		for (int i = 0;i < length;i ++) {
			if (score == scoreRank[i]) {
				return;
			}
		}
		for (int i = 0;i < length;i ++) {
			if (score > scoreRank[i]) {
				for (int j = length - 1;j >= i;j --) {
					if (j == i) {
						break;
					}
					scoreRank[j] = scoreRank[j - 1];
				}
				scoreRank[i] = score;
				SaveData(false);
				return;
			}
		}
	}
	
	/// <summary>
	/// Same insertion as SortScoreRank, applied to lineRank.
	/// </summary>
	public void SortLineRank(int line)
	{
		int length = 10;
		for (int i = 0;i < length;i ++) {
			if (line == lineRank[i]) {
				return;
			}
		}
		for (int i = 0;i < length;i ++) {
			if (line > lineRank[i]) {
				for (int j = length - 1;j >= i;j --) {
					if (j == i) {
						break;
					}
					lineRank[j] = lineRank[j - 1];
				}
				lineRank[i] = line;
				SaveData(false);
				return;
			}
		}
	}
	
	public void UploadPoint(long score, long line)
	{
		if (!DeviceInterface.GetInternetConnect()) {
			return;
		}
		// Uploads the better of this game's and the best score (type 1) and line (type 2).
		long point1 =0, point2 = 0;
		if (score > topScore) {
			point1 = score;
		}
		else {
			point1 = topScore;
		}
		if (line > topLine) {
			point2 = line;
		}
		else {
			point2 = topLine;
		}
		DeviceInterface.UploadPoint (point1, 1);
		DeviceInterface.UploadPoint (point2, 2);
	}
	
	/// <summary>
	/// Sends pending tempScore and tempLine if either is positive. It copies them to bakScore and
	/// bakLine before clearing them, so ResetTop can restore them, and returns whether anything was
	/// sent.
	/// </summary>
	public bool UploadPoint()
	{
		if (DeviceInterface.GetInternetConnect()) {
			long point1 = 0, point2 = 0;
			if (tempScore > 0) {
				point1 = tempScore;
			}
			if (tempLine > 0) {
				point2 = tempLine;
			}
			
			if (point1 > 0 || point2 > 0) {
				bakScore = tempScore;
				bakLine = tempLine;
				tempScore = 0;
				tempLine = 0;
				uploadFlag = 2;
				DeviceInterface.UploadPoint (point1, 1);
				DeviceInterface.UploadPoint (point2, 2);
				
				return true;
			}
		}
		return false;
	}
	
	public void ResetTop()
	{
		tempScore = bakScore;
		tempLine = bakLine;
		SaveData(false);
	}

	public void AddOfferDiamond(int num)
	{
		AddDiamond(num);
	}
	
	public void SetOfferDiamond(int num)
	{
		diamondNumber = num;
		hiddenDiamondNum = diamondNumber + safeRandom;
		SaveData(false);
	}
	
	public void SetPoint(int type, int point)
	{
		// Types other than 1, 2 and 3 change nothing, but the data is still saved.
		if (type == 1) {
			point1 = point;
		}
		else if (type == 2) {
			point2 = point;
		}
		else if (type == 3) {
			point3 = point;
		}
		
		SaveData(false);
	}
	
	public void AddShareDiamond(string type, int num)
	{
		// A share clears the matching flag before the diamonds are added; other type strings only
		// add diamonds.
		if (type.Equals ("Weibo")) {
			isWeiboShared = false;
		}
		else if (type.Equals ("FriendCircle")) {
			isFriendCircleShared = false;
		}
		AddDiamond(num);
	}
	
	private void InitDataSafe()
	{
		Debug.Log("InitDataSafe");
		// The int overload of Range excludes the upper bound, so safeRandom is 0 to 999.
		safeRandom = UnityEngine.Random.Range(0, 1000);
		hiddenCoinsNum = safeRandom;
		hiddenDiamondNum = safeRandom;
		hiddenTopScore = safeRandom;
		hiddenTopLine = safeRandom;
		
		hiddenCoinsNum += coinsNumber;
		hiddenDiamondNum += diamondNumber;
		hiddenTopScore += topScore;
		hiddenTopLine += topLine;
		isInitDataSafeOK = true;
	}
	
	public void CheckDataSafe()
	{
		// Before the first InitDataSafe the offsets are unset, so no check is made.
		if (!isInitDataSafeOK) {
			return;
		}
		// With coins 500 and safeRandom 237 the copy is 737. If coinsNumber changes to 600 by any
		// path that skips the copy, 737 differs from 837 and coins revert to 500.
		if (hiddenCoinsNum != coinsNumber + safeRandom) {
			coinsNumber = hiddenCoinsNum - safeRandom;
		}
		if (hiddenDiamondNum != diamondNumber + safeRandom) {
			diamondNumber = hiddenDiamondNum - safeRandom;
		}
		if (hiddenTopScore != topScore + safeRandom) {
			topScore = hiddenTopScore - safeRandom;
		}
		if (hiddenTopLine != topLine + safeRandom) {
			topLine = hiddenTopLine - safeRandom;
		}
	}
	
	public bool IsLoadGame()
	{
		return isLoadGame;
	}
}
