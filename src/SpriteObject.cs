/*
 * Plain data record for one board block, pairing its GameObject with status, positions, type,
 * alpha and grid indices; it has no behaviour of its own.
 */
using UnityEngine;

/// <summary>
/// 方块数据结构
/// </summary>
public class SpriteObject {
	public GameObject gameObject;//方块
	public int status;//方块的状态	
	
	public Vector2 startVector;
	public Vector2 endVector;
	
	public Vector2 pos;//方块的位置
	public float alpha;
	public int type;//方块的种类
	public string name;
	
	public int indexW;
	public int indexH;
	public int index;
	public int lastIndex;
	public int fallLength;
	
	public bool isMark;//道具斧子用到的标志量，是否用斧子枪毙了这个方块
}
