/*
 * Shows a reward window with three offer buttons, a close button, the combined offer-point total
 * beside a diamond icon, and a receive button. Init must run before Draw. It loads every texture,
 * builds the button styles, and turns image sizes times Graphic.scaleX into window-relative
 * rectangles that Window reads each frame. Presses go through ProcessEvent as numeric codes, and
 * GUIEvent maps each code to closing, opening an offer or converting points into diamonds. Close
 * unloads the textures Init loaded.
 */
using UnityEngine;

public class FreeDiamondsGUI : IGUIBase {
	private GUIStyle					closeButtonStyle;
	/// <summary>
	/// The diamond button styles carry only a pressed background. Their idle face is painted by
	/// Window over the button rectangle.
	/// </summary>
	private GUIStyle					diamondButton1Style;
	private GUIStyle					diamondButton2Style;
	private GUIStyle					diamondButton3Style;
	private GUIStyle					reveiceButtonStyle;
	
	private Texture2D					windowImg;
	private Texture2D					closeButtonUpImg;
	private Texture2D					closeButtonDownImg;
	private Texture2D					diamondButtonUp1Img;
	private Texture2D					diamondButtonUp2Img;
	private Texture2D					diamondButtonUp3Img;
	private Texture2D					diamondButtonDownImg;
	private Texture2D					reveiceButtonUpImg;
	private Texture2D					reveiceButtonDownImg;
	
	/// <summary>
	/// These are window-relative rectangles in screen pixels. Init fills them from texture sizes
	/// scaled by Graphic.scaleX.
	/// </summary>
	private float						windowX;
	private float						windowY;
	private float						windowW;
	private float						windowH;
	
	private float						closeButtonX;
	private float						closeButtonY;
	private float						closeButtonW;
	private float						closeButtonH;
	
	private float						diamondButtonX1;
	private float						diamondButtonY1;
	
	private float						diamondButtonX2;
	private float						diamondButtonY2;
	
	private float						diamondButtonX3;
	private float						diamondButtonY3;

	private float						buttonW;
	private float						buttonH;
	
	private float						reveiceButtonX;
	private float						reveiceButtonY;		
	private float						rButtonW;
	private float						rButtonH;
	
	private float						diamondX;
	private float						diamondY;
	private float						diamondW;
	private float						diamondH;
	
	/// <summary>
	/// Init fixes the left edge and top of the point total. Window draws the live total from here
	/// on every pass.
	/// </summary>
	private float						pointX;
	private float						pointY;
	
	public FreeDiamondsGUI(bool _show, bool _islayout):base(_show, _islayout) {
	}
	
	public override void Init() {
		// The same id is passed to GUI.Window and GUI.BringWindowToFront in Draw.
		iId		= GUIDef.GUI_REWARDS;
		windowImg				= Resources.Load("Image/RewardWindow", typeof(Texture2D)) as Texture2D;
		closeButtonUpImg		= Resources.Load("Image/CloseButtonUp", typeof(Texture2D)) as Texture2D;
		closeButtonDownImg		= Resources.Load("Image/CloseButtonDown", typeof(Texture2D)) as Texture2D;
		diamondButtonUp1Img		= Resources.Load("Image/FreeDiamondButtonUp1", typeof(Texture2D)) as Texture2D;
		diamondButtonUp2Img		= Resources.Load("Image/FreeDiamondButtonUp2", typeof(Texture2D)) as Texture2D;
		diamondButtonUp3Img		= Resources.Load("Image/FreeDiamondButtonUp3", typeof(Texture2D)) as Texture2D;
		diamondButtonDownImg	= Resources.Load("Image/FreeDiamondButtonDown", typeof(Texture2D)) as Texture2D;
		
		reveiceButtonUpImg		= Resources.Load("Image/ReveiceButtonUp", typeof(Texture2D)) as Texture2D;
		reveiceButtonDownImg	= Resources.Load("Image/ReveiceButtonDown", typeof(Texture2D)) as Texture2D;
		
		closeButtonStyle = new GUIStyle();
		closeButtonStyle.normal.background = closeButtonUpImg;
		closeButtonStyle.active.background = closeButtonDownImg;

		diamondButton1Style = new GUIStyle();
		diamondButton1Style.active.background = diamondButtonDownImg;

		diamondButton2Style = new GUIStyle();
		diamondButton2Style.active.background = diamondButtonDownImg;		

		diamondButton3Style = new GUIStyle();
		diamondButton3Style.active.background = diamondButtonDownImg;
		
		reveiceButtonStyle = new GUIStyle();
		reveiceButtonStyle.normal.background = reveiceButtonUpImg;
		reveiceButtonStyle.active.background = reveiceButtonDownImg;
		
		// Both axes use scaleX, so every element keeps its texture's aspect ratio and the whole
		// layout scales with screen width alone.
		windowW				= windowImg.width * Graphic.scaleX;
		windowH				= windowImg.height * Graphic.scaleX;
		windowX				= 0;
		windowY				= 0;		
		
		closeButtonW		= closeButtonUpImg.width * Graphic.scaleX;
		closeButtonH		= closeButtonUpImg.height * Graphic.scaleX;
		// The close button is right-aligned 15 design units in from the window's right edge. For
		// example, at scaleX 1.5 a 400-wide window image becomes 600 and a 40-wide button becomes
		// 60, so X = 600 - (60 + 22.5) = 517.5.
		closeButtonX		= windowW - (closeButtonW + 15 * Graphic.scaleX);
		closeButtonY		= 0;
		
		// All three offer buttons take their size from the first image. They are centered
		// horizontally, and their tops sit 89 design units apart.
		buttonW				= diamondButtonUp1Img.width * Graphic.scaleX;
		buttonH				= diamondButtonUp1Img.height * Graphic.scaleX;
		
		diamondButtonX1		= (windowW - buttonW) / 2;
		diamondButtonY1		= 63 * Graphic.scaleX;
		
		diamondButtonX2		= diamondButtonX1;
		diamondButtonY2		= 152 * Graphic.scaleX;
		
		diamondButtonX3		= diamondButtonX1;
		diamondButtonY3		= 241 * Graphic.scaleX;
		
		rButtonW			= reveiceButtonUpImg.width * Graphic.scaleX;
		rButtonH			= reveiceButtonUpImg.height * Graphic.scaleX;
				
		reveiceButtonX		= (windowW - rButtonW) / 2;
		reveiceButtonY		= 438 * Graphic.scaleX;	
		
		// The base class uses these to size the rectangle passed to GUI.Window in Draw.
		iWidth				= (int) windowW;
		iHeight				= (int) windowH;

		// The total is centered as digit count times the width of the zero digit image, which
		// matches DrawNumber giving every digit tex[0]'s width. Example: total 250 with 3 digits,
		// 20-wide digits at scale 1 and iWidth 400 gives (400 - 60) / 2 = 170.
		int _point = Control.gameDataManager.point1 + Control.gameDataManager.point2 + Control.gameDataManager.point3;
		pointX				= (iWidth - Utils.GetNumberCount(_point) * Resource.numberImg[0].width * Graphic.scaleX ) / 2;
		pointY				= 354 * Graphic.scaleX;		
		
		diamondW			= Resource.diamondImg.width * Graphic.scaleX;
		diamondH			= Resource.diamondImg.height * Graphic.scaleX;
		// The diamond icon sits left of the number with a 4-unit gap. With pointX 170 and a
		// 30-wide icon at scale 1, diamondX is 136.
		diamondX			= pointX - (diamondW + 4 * Graphic.scaleX);
		diamondY			= 348 * Graphic.scaleX;
		
		iStatus				= STATUS_OPEN;
	}
				
	/// <summary>
	/// All geometry comes from Init, so these windows return no layout and no staged resource
	/// count.
	/// </summary>
	public override GUIResource LoadLayout() {
		return null;
	}
	
	public override int LoadRes(int _count) {
		return 0;
	}
	
	public override void Close() {
		Resources.UnloadAsset(windowImg);
		Resources.UnloadAsset(closeButtonUpImg);
		Resources.UnloadAsset(closeButtonDownImg);
		Resources.UnloadAsset(diamondButtonUp1Img);
		Resources.UnloadAsset(diamondButtonUp2Img);
		Resources.UnloadAsset(diamondButtonUp3Img);
		Resources.UnloadAsset(diamondButtonDownImg);
		Resources.UnloadAsset(reveiceButtonUpImg);
		Resources.UnloadAsset(reveiceButtonDownImg);
	}
	
	public override void Action() {
	}
	
	public override void Draw() {
		// GUIStyle.none gives the window no frame or background, so the Window callback draws
		// everything. Bringing it to the front on each call keeps it above other windows.
		GUI.Window(iId, new Rect(x, y, iCurrentWidth, iCurrentHeight), Window, string.Empty, GUIStyle.none);
		GUI.BringWindowToFront(iId);
	}
	
	void Window(int windowID) {
		GUI.DrawTexture(new Rect(windowX, windowY, windowW, windowH), windowImg);
		
		// The button is laid out first so it takes the click. Then the Up texture is painted over
		// the same rectangle as its idle face.
		if(GUI.Button(new Rect(diamondButtonX1, diamondButtonY1, buttonW, buttonH), string.Empty, diamondButton1Style)) {
			ProcessEvent(2);
		}
		GUI.DrawTexture(new Rect(diamondButtonX1, diamondButtonY1, buttonW, buttonH), diamondButtonUp1Img);
		
		if(GUI.Button(new Rect(diamondButtonX2, diamondButtonY2, buttonW, buttonH), string.Empty, diamondButton2Style)) {
			ProcessEvent(3);
		}
		GUI.DrawTexture(new Rect(diamondButtonX2, diamondButtonY2, buttonW, buttonH), diamondButtonUp2Img);
		
		if(GUI.Button(new Rect(diamondButtonX3, diamondButtonY3, buttonW, buttonH), string.Empty, diamondButton3Style)) {
			ProcessEvent(4);
		}
		GUI.DrawTexture(new Rect(diamondButtonX3, diamondButtonY3, buttonW, buttonH), diamondButtonUp3Img);
		
		if(GUI.Button(new Rect(closeButtonX, closeButtonY, closeButtonW, closeButtonH), string.Empty, closeButtonStyle)) {
			ProcessEvent(1);
		}
		
		GUI.DrawTexture(new Rect(diamondX, diamondY, diamondW, diamondH), Resource.diamondImg);
		// The total is re-summed every frame, so point changes show while the window is open. Its
		// position stays where Init placed it.
		int _point = Control.gameDataManager.point1 + Control.gameDataManager.point2 + Control.gameDataManager.point3;
		Graphic.DrawNumber(_point, pointX, pointY, 1, Graphic.LEFT, Resource.numberImg);
		
		// Receive sends code 10. Unlike the other buttons, its handler does not close the window.
		if(GUI.Button(new Rect(reveiceButtonX, reveiceButtonY, rButtonW, rButtonH), string.Empty, reveiceButtonStyle)) {
			ProcessEvent(10);
		}		
	}
	
	public override void DrawLoad(int _count) {
	}
	
	public override void DrawBG() {
	}

	public override void DrawMask() {
	}
	
	public override void GUIEvent(int _eventType) {
		// The menu sound plays for every event code, including codes not handled below.
		Control.audioManager.PlaySound(AudioManager.SOUND_MENU);
		if(_eventType == 1) {
			Control.guiManager.CloseGUI();
		}
		else if(_eventType == 2) {
            // Codes 2 to 4 each log their own event number, open the matching offer 1 to 3, and
            // then close this window.
            DeviceInterface.LogEvent(81);
			DeviceInterface.ShowOffer(1);
			Control.guiManager.CloseGUI();
		}
		else if(_eventType == 3) {
            DeviceInterface.LogEvent(82);
			DeviceInterface.ShowOffer(2);
			Control.guiManager.CloseGUI();
		}
		else if(_eventType == 4) {
            DeviceInterface.LogEvent(83);
			DeviceInterface.ShowOffer(3);
			Control.guiManager.CloseGUI();			
		}
		else if(_eventType == 10) {
            DeviceInterface.LogEvent(84);
			// The whole point total is converted at once. For example, points 5, 0 and 3 add 8
			// diamonds, and then the three point values are re-read after AddOfferDiamond and
			// passed to UseOfferPoint. A zero total skips both calls.
			int _point = Control.gameDataManager.point1 + Control.gameDataManager.point2 + Control.gameDataManager.point3;
			if(_point > 0) {				
				Control.gameDataManager.AddOfferDiamond(_point);
				DeviceInterface.UseOfferPoint(Control.gameDataManager.point1, Control.gameDataManager.point2, Control.gameDataManager.point3);				
			}
		}
	}	
}
