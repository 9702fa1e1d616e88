/*
 * Holds the game's shared textures in static fields, along with the path of the external data
 * folder. CheckDir must run before ReadFile or WriteFile touch external files, since both put
 * S_DIR in front of file names. LoadCommonImage(true) loads the textures from the Resources Image
 * folder, including four ten-element digit sets and three tip images. LoadCommonImage(false)
 * unloads a subset of the single textures.
 */
using UnityEngine;

public class Resource
{
	/*图片*/
	public static Texture2D studioImg;//工作室图片
	public static Texture2D coinsImg;//金币图片
	public static Texture2D clockImg;//时钟图片
	public static Texture2D gameoverImg;//游戏结束图片
	
	public static Texture2D item1UpImg;//道具锤子没选中时候的图片
	public static Texture2D item2UpImg;//道具斧子没选中时候的图片
	public static Texture2D item3UpImg;//道具加时没选中时候的图片
	public static Texture2D item4UpImg;//....总之是道具按钮没选中时候的图片
	public static Texture2D item5UpImg;
	public static Texture2D itemDownImg;//道具按钮被选中时候的图片
	/// <summary>
	/// Loaded from Image/Diamond and unloaded together with the other single textures.
	/// </summary>
	public static Texture2D diamondImg;
	
	public static Texture2D[] numberImg;//加粗图片字体0~9
	public static Texture2D[] number2Img;//放大了数字图片0~9
	public static Texture2D[] number3Img;//存储时间计数图片0~9
	public static Texture2D[] number4Img;//计数图片0~9
	
	public static Texture2D[] goodTipsImg;//COOL、GREAT、PERFECT
	/// <summary>
	/// Loaded from Image/Mask by LoadCommonImage(true).
	/// </summary>
	public static Texture2D maskImg;
	/// <summary>
	/// Loaded from Image/Warning by LoadCommonImage(true).
	/// </summary>
	public static Texture2D warningImg;
	public static Texture2D pauseButtonUpImg;//暂停按钮没被压着的图片
	public static Texture2D pauseButtonDownImg;//暂停按钮被压着的图片
	public static Texture2D arrowButtonUpImg;//向上减速按钮没被压下时的图片
	public static Texture2D arrowButtonDownImg;//向上减速按钮压下时的图片
	
	
	
	
    /*其他*/
	public static string S_DIR; //sdcard目录	素材路径：/mnt/sdcard/VelbeDex/TouchMe/		
	
	
	/// <summary>
	/// Builds S_DIR from the storage root that DeviceInterface.GetSDDir returns, then creates the
	/// folder, with any missing parents, if it does not exist.
	/// </summary>
	public static void CheckDir()
	{
		string sddir = DeviceInterface.GetSDDir();
		S_DIR = sddir + "/VelbeDex/TouchMe/";
		
		Debug.Log("S_DIR="+S_DIR);
		
		// The existence check means repeated calls leave an existing folder untouched.
		if(!System.IO.Directory.Exists(S_DIR))
		{
			System.IO.Directory.CreateDirectory(S_DIR);
		}
	}
	
	/// <summary>
	/// 加载公共图片 用相同名字替换是替换不了的 
	/// </summary>
	
	public static void LoadCommonImage(bool load)
	{
		// true loads and false unloads; the fields are static, so a load overwrites references
		// left by any earlier load.
		if(load){
			//加载公共图片
			coinsImg = 		(Texture2D)Resources.Load("Image/Coins");
			clockImg = 		(Texture2D)Resources.Load("Image/Clock");
			gameoverImg = 		(Texture2D)Resources.Load("Image/GameOver");		
			item1UpImg = 		(Texture2D)Resources.Load("Image/Item1ButtonUp");
			item2UpImg = 		(Texture2D)Resources.Load("Image/Item2ButtonUp");
			item3UpImg = 		(Texture2D)Resources.Load("Image/Item3ButtonUp");
			item4UpImg = 		(Texture2D)Resources.Load("Image/Item4ButtonUp");
			item5UpImg = 		(Texture2D)Resources.Load("Image/Item5ButtonUp");
			itemDownImg = 		(Texture2D)Resources.Load("Image/ItemButtonDown");
			
			// A fresh array is made on every load, and index i gets the texture for digit i, so a
			// digit from Utils.GetDecimal selects its image directly.
			numberImg=new Texture2D[10];
			numberImg[0]		=	(Texture2D)Resources.Load("Image/b0");
			numberImg[1]		=	(Texture2D)Resources.Load("Image/b1");
			numberImg[2]		=	(Texture2D)Resources.Load("Image/b2");
			numberImg[3]		=	(Texture2D)Resources.Load("Image/b3");
			numberImg[4]		=	(Texture2D)Resources.Load("Image/b4");
			numberImg[5]		=	(Texture2D)Resources.Load("Image/b5");
			numberImg[6]		=	(Texture2D)Resources.Load("Image/b6");
			numberImg[7]		=	(Texture2D)Resources.Load("Image/b7");
			numberImg[8]		=	(Texture2D)Resources.Load("Image/b8");
			numberImg[9]		=	(Texture2D)Resources.Load("Image/b9");
			
			
			
			
			// Same layout as numberImg, loaded from the m-prefixed textures.
			number2Img=new Texture2D[10];
			number2Img[0]		=	(Texture2D)Resources.Load("Image/m0");
			number2Img[1]		=	(Texture2D)Resources.Load("Image/m1");
			number2Img[2]		=	(Texture2D)Resources.Load("Image/m2");
			number2Img[3]		=	(Texture2D)Resources.Load("Image/m3");
			number2Img[4]		=	(Texture2D)Resources.Load("Image/m4");
			number2Img[5]		=	(Texture2D)Resources.Load("Image/m5");
			number2Img[6]		=	(Texture2D)Resources.Load("Image/m6");
			number2Img[7]		=	(Texture2D)Resources.Load("Image/m7");
			number2Img[8]		=	(Texture2D)Resources.Load("Image/m8");
			number2Img[9]		=	(Texture2D)Resources.Load("Image/m9");
			
			// Same layout again, loaded from the s-prefixed textures.
			number3Img=new Texture2D[10];
			number3Img[0]		=	(Texture2D)Resources.Load("Image/s0");
			number3Img[1]		=	(Texture2D)Resources.Load("Image/s1");
			number3Img[2]		=	(Texture2D)Resources.Load("Image/s2");
			number3Img[3]		=	(Texture2D)Resources.Load("Image/s3");
			number3Img[4]		=	(Texture2D)Resources.Load("Image/s4");
			number3Img[5]		=	(Texture2D)Resources.Load("Image/s5");
			number3Img[6]		=	(Texture2D)Resources.Load("Image/s6");
			number3Img[7]		=	(Texture2D)Resources.Load("Image/s7");
			number3Img[8]		=	(Texture2D)Resources.Load("Image/s8");
			number3Img[9]		=	(Texture2D)Resources.Load("Image/s9");
			
			// Same layout again, loaded from the a-prefixed textures.
			number4Img=new Texture2D[10];
			number4Img[0]		=	(Texture2D)Resources.Load("Image/a0");
			number4Img[1]		=	(Texture2D)Resources.Load("Image/a1");
			number4Img[2]		=	(Texture2D)Resources.Load("Image/a2");
			number4Img[3]		=	(Texture2D)Resources.Load("Image/a3");
			number4Img[4]		=	(Texture2D)Resources.Load("Image/a4");
			number4Img[5]		=	(Texture2D)Resources.Load("Image/a5");
			number4Img[6]		=	(Texture2D)Resources.Load("Image/a6");
			number4Img[7]		=	(Texture2D)Resources.Load("Image/a7");
			number4Img[8]		=	(Texture2D)Resources.Load("Image/a8");
			number4Img[9]		=	(Texture2D)Resources.Load("Image/a9");
			
			// Three tips, stored in the order GoodTips1, GoodTips2, GoodTips3.
			goodTipsImg=new Texture2D[3];
			goodTipsImg[0]		=	(Texture2D)Resources.Load("Image/GoodTips1");
			goodTipsImg[1]		=	(Texture2D)Resources.Load("Image/GoodTips2");
			goodTipsImg[2]		=	(Texture2D)Resources.Load("Image/GoodTips3");
			
			maskImg	=			(Texture2D)Resources.Load("Image/Mask");
			warningImg			= 	(Texture2D)Resources.Load("Image/Warning");
			pauseButtonUpImg   =		(Texture2D)Resources.Load("Image/PauseButtonUp");
			pauseButtonDownImg =		(Texture2D)Resources.Load("Image/PauseButtonDown");
			arrowButtonUpImg   =	   (Texture2D)Resources.Load("Image/ArrowButtonUp");
			arrowButtonDownImg =	   (Texture2D)Resources.Load("Image/ArrowButtonDown");
			diamondImg 	=			(Texture2D)Resources.Load("Image/Diamond");
		}else{
			// Unloading covers studioImg, the coin, clock and game-over images, the six item
			// button images and diamondImg. The arrays and the remaining button, mask and warning
			// images are not touched.
			Resources.UnloadAsset(studioImg);
			
			Resources.UnloadAsset(coinsImg);
			Resources.UnloadAsset(clockImg);
			Resources.UnloadAsset(gameoverImg);		
			Resources.UnloadAsset(item1UpImg);
			Resources.UnloadAsset(item2UpImg);
			Resources.UnloadAsset(item3UpImg);
			Resources.UnloadAsset(item4UpImg);
			Resources.UnloadAsset(item5UpImg);
			Resources.UnloadAsset(itemDownImg);
			Resources.UnloadAsset(diamondImg);
		}
	}
}
