using UnityEngine;

/// <summary>
/// 道具数据结构
/// </summary>
public class ItemData
{
	public int number;//数量
	/// <summary>
	/// Price in coins for one purchase of this item.
	/// </summary>
	public int coinsNumber;//买道具所花费的金币
}
