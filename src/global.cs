using UnityEngine;

//全局变量文件
//点击事件
public class ClickAction 
{
	//任务
	public const int CLOSE_BUTTON = 1;
	/// <summary>
	/// Mission and rank values overlap; each window's ProcessEvent only interprets its own pair.
	/// </summary>
	public const int RECEIVE_BUTTON = 2;
	
	//rank
	public const int RANK_CLOSE = 1;
	public const int RANK_WORLD = 2;
	
	//游戏数量
	public int number;
	//动作下标
	public int index;
	//动作名
	public string name;
}

//gui状态
public class GUIStatus
{
	//出现
	public static int STATUS_APPEND = 0;
	//显示
	public static int STATUS_SHOW = 1;
	//消失
	public static int STATUS_EXIT = 2;
	//销毁
	public static int STATUS_END = 3;
}

//游戏动作
public class GameAction
{
}
