using UnityEngine;

/// <summary>
/// 道具按钮数据结构
/// </summary>
public class ItemButton
{
	public float x;//x坐标
	public float y;//y坐标
	public float width;//宽度
	public float height;//高度
	
	/// <summary>
	/// Selected state and item count drive how the button is drawn.
	/// </summary>
	public bool isSelected;//是否被选中
	public int number;//道具数量
	
	public GUIStyle itemButtonStyle;//道具按钮样式
	public Texture2D itemTex;//道具按钮背景图片
}
