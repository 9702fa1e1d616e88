/*
 * Shows a panel of four offers that trade diamonds for coins, plus a close button. Init loads the
 * textures and turns fixed layout coordinates into screen units by multiplying them by
 * Graphic.scaleX. Each frame, Draw opens a Unity IMGUI window whose callback draws the buttons and
 * the figures from two parallel price arrays. Buttons pass their index 0 to 3, or 10 for close, to
 * ProcessEvent, and GUIEvent uses the same index to look up the cost and the reward. Close unloads
 * the textures.
 */
using UnityEngine;

public class BuyCoinsGUI :IGUIBase {
				
		private GUIStyle closeButtonStyle;
		private GUIStyle buyCoinsButtonStyle;
		
		private Texture2D closeButtonUpImg;
		private Texture2D closeButtonDownImg;
		private Texture2D buyCoinsButtonImg;
		private Texture2D buyButtonDownImg;
			
		private float closeX;
		private float closeY;
		private float closeW;
		private float closeH;
		
		private float buttonX1;
		private float buttonY1;
		private float buttonX2;
		private float buttonY2;
		private float buttonX3;
		private float buttonY3;
		private float buttonX4;
		private float buttonY4;
		private float buttonW;
		private float buttonH;
		
		private float coinsX1;
		private float coinsY1;
		private float coinsX2;
		private float coinsY2;
		private float coinsX3;
		private float coinsY3;
		private float coinsX4;
		private float coinsY4;
		private float diamondX1;
		private float diamondY1;
		private float diamondX2;
		private float diamondY2;
		private float diamondX3;
		private float diamondY3;
		private float diamondX4;
		private float diamondY4;
		
		/// <summary>
		/// Parallel to coinsNum: offer i costs diamondNum[i] diamonds and gives coinsNum[i] coins,
		/// so offer 2 trades 50 diamonds for 6000 coins. Window and GUIEvent index 0 to 3, so both
		/// arrays need four entries.
		/// </summary>
		private int[] diamondNum = {10,30,50,80};
		private int[] coinsNum = {1000,3500,6000,10000};

				public BuyCoinsGUI(bool _show,bool _islayout) : base(_show,_islayout)
		{
		}
		
		public override void Init()
		{
				iId = GUIDef.GUI_BUY_COINS;
				closeButtonUpImg = (Texture2D)Resources.Load("Image/CloseButtonUp", typeof(Texture2D));
				closeButtonDownImg = (Texture2D)Resources.Load("Image/CloseButtonDown", typeof(Texture2D));
				closeButtonStyle = new GUIStyle();
				closeButtonStyle.normal.background = closeButtonUpImg;
				closeButtonStyle.active.background = closeButtonDownImg;
				
				buyButtonDownImg = (Texture2D)Resources.Load("Image/BuyButtonDown", typeof(Texture2D));
				buyCoinsButtonImg = (Texture2D)Resources.Load("Image/BuyCoinsButton", typeof(Texture2D));
				buyCoinsButtonStyle = new GUIStyle();
				buyCoinsButtonStyle.active.background = buyButtonDownImg;
				iStatus = STATUS_OPEN;
				// Height is scaled by scaleX as well, so the texture keeps its aspect ratio. With
				// scaleX 1.5, a 60-pixel image becomes 90 units.
				closeW = closeButtonUpImg.width*Graphic.scaleX;
				closeH = closeButtonUpImg.height*Graphic.scaleX;
				closeX = 362*Graphic.scaleX;
				closeY = 0;
				
				buttonW = buyButtonDownImg.width*Graphic.scaleX;
				buttonH = buyButtonDownImg.height*Graphic.scaleX;
				// The four buy buttons share one column and sit 89 layout units apart (64, 153,
				// 242, 331) before scaling.
				buttonX1 = 15*Graphic.scaleX;
				buttonY1 = 64*Graphic.scaleX;
				buttonX2 = buttonX1;
				buttonY2 = 153*Graphic.scaleX;
				buttonX3 = buttonX1;
				buttonY3 = 242*Graphic.scaleX;
				buttonX4 = buttonX1;
				buttonY4 = 331*Graphic.scaleX;
				
				// Coin figures sit left-aligned at x 80 and diamond figures right-aligned at x
				// 384. Each pair shares one row Y, so a cost lines up with its reward.
				coinsX1 = 80*Graphic.scaleX;
				coinsY1 = 87*Graphic.scaleX;
				coinsX2 = coinsX1;
				coinsY2 = 180*Graphic.scaleX;
				coinsX3 = coinsX1;
				coinsY3 = 270*Graphic.scaleX;
				coinsX4 = coinsX1;
				coinsY4 = 358*Graphic.scaleX;
				diamondX1 = 384*Graphic.scaleX;
				diamondY1 = coinsY1;
				diamondX2 = diamondX1;
				diamondY2 = coinsY2;
				diamondX3 = diamondX1;
				diamondY3 = coinsY3;
				diamondX4 = diamondX1;
				diamondY4 = coinsY4;

		}
		
		public override GUIResource LoadLayout()
		{
				GUIResource gr =  new GUIResource("BuyCoinsGUI",true,-1,-1);
				// Copies the layout origin and size into the base fields that Draw uses to place
				// the window.
				x = gr.ox;
				y = gr.oy;
				iWidth = gr.width;
				iHeight = gr.height;
				return gr;
		}
		
		public override int LoadRes(int _count)
		{
				return 0;
		}
		
		public override void Close(){
				Resources.UnloadAsset(closeButtonUpImg);
				Resources.UnloadAsset(closeButtonDownImg);
				Resources.UnloadAsset(buyCoinsButtonImg);
				Resources.UnloadAsset(buyButtonDownImg);
		}
		
		public override void Action()
		{
			
		}

		public override void Draw()
		{
				// Positions inside Window are relative to this rectangle, so the scaled
				// coordinates move with x and y. BringWindowToFront keeps the panel above other
				// IMGUI windows.
				GUI.Window(iId,new Rect(x,y,iCurrentWidth,iCurrentHeight),Window,string.Empty,GUIStyle.none);
				GUI.BringWindowToFront(iId);
		}
		
		private void Window(int windowID)
		{
				// Nothing is drawn until guiRes is set, not even the close button.
				if(guiRes == null){
						return;
				}
				
				GUI.DrawTexture(guiRes.rects[1],guiRes.images[1]);
				// The style has only an active background, so the button shows just the pressed
				// image. The button image is then painted over the same rectangle.
				if(GUI.Button(new Rect(buttonX1,buttonY1,buttonW,buttonH),string.Empty,buyCoinsButtonStyle)){
						ProcessEvent(0);
				}
				GUI.DrawTexture(new Rect(buttonX1,buttonY1,buttonW,buttonH),buyCoinsButtonImg);
				if(GUI.Button(new Rect(buttonX2,buttonY2,buttonW,buttonH),string.Empty,buyCoinsButtonStyle)){
						ProcessEvent(1);
				}
				GUI.DrawTexture(new Rect(buttonX2,buttonY2,buttonW,buttonH),buyCoinsButtonImg);
				if(GUI.Button(new Rect(buttonX3,buttonY3,buttonW,buttonH),string.Empty,buyCoinsButtonStyle)){
						ProcessEvent(2);
				}
				GUI.DrawTexture(new Rect(buttonX3,buttonY3,buttonW,buttonH),buyCoinsButtonImg);
				if(GUI.Button(new Rect(buttonX4,buttonY4,buttonW,buttonH),string.Empty,buyCoinsButtonStyle)){
						ProcessEvent(3);
				}
				GUI.DrawTexture(new Rect(buttonX4,buttonY4,buttonW,buttonH),buyCoinsButtonImg);
				
				// On the frame the close button is clicked, the price figures are not drawn.
				if(GUI.Button(new Rect(closeX,closeY,closeW,closeH),string.Empty,closeButtonStyle)){
						ProcessEvent(10);
				}else{
				
				Graphic.DrawNumber(coinsNum[0],coinsX1,coinsY1,1,Graphic.LEFT,Resource.numberImg);
				Graphic.DrawNumber(diamondNum[0],diamondX1,diamondY1,1,Graphic.RIGHT,Resource.numberImg);
				Graphic.DrawNumber(coinsNum[1],coinsX2,coinsY2,1,Graphic.LEFT,Resource.numberImg);
				Graphic.DrawNumber(diamondNum[1],diamondX2,diamondY2,1,Graphic.RIGHT,Resource.numberImg);
				Graphic.DrawNumber(coinsNum[2],coinsX3,coinsY3,1,Graphic.LEFT,Resource.numberImg);
				Graphic.DrawNumber(diamondNum[2],diamondX3,diamondY3,1,Graphic.RIGHT,Resource.numberImg);
				Graphic.DrawNumber(coinsNum[3],coinsX4,coinsY4,1,Graphic.LEFT,Resource.numberImg);
				Graphic.DrawNumber(diamondNum[3],diamondX4,diamondY4,1,Graphic.RIGHT,Resource.numberImg);
				}

		}
		
		public override void DrawLoad(int _count)
		{
		}
				
		public override void DrawBG()
		{
				
		}
		
		public override void DrawMask()
		{
			
		}
		
		public override void GUIEvent(int _eventType)
		{
						// Code 10 is the close button. Any other value indexes diamondNum and
						// coinsNum directly, so only 0 to 3 are valid.
						if(_eventType == 10){
								Control.audioManager.PlaySound(AudioManager.SOUND_MENU);
								Control.guiManager.CloseGUI();
						}else{
								Control.audioManager.PlaySound(AudioManager.SOUND_BUTTON);
								// A player with 40 diamonds who picks offer 2 (50 diamonds) gets
								// this panel closed and the diamond shop opened instead.
								if(Control.gameDataManager.GetDiamondNumber() < diamondNum[_eventType]){
										Control.guiManager.CloseGUI();
										Control.itemSelectScript.OpenBuyDiamindsGUI();
								}else{
										// With enough diamonds, a confirmation question opens,
										// carrying the cost and the reward. This panel is not
										// closed here.
										QuestionGUI guib = new QuestionGUI(false,false,QuestionGUI.BUY_COINS,new BuyCoinsQuestionEvent(diamondNum[_eventType],coinsNum[_eventType]));
										Control.guiManager.OpenGUI(guib);
								}
						}
				
		}
}
