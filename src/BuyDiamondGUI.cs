/*
 * Shows a panel of four diamond purchase offers, plus a close button. A constructor flag decides
 * whether closing the panel leads back to the relive question. Init loads textures and scales
 * fixed layout coordinates by Graphic.scaleX. Each frame, Draw opens an IMGUI window whose
 * callback draws the buttons and the diamond and amount figures from two parallel arrays. A press
 * sends index 0 to 3, or 10 for close, to ProcessEvent. GUIEvent uses that index to start a
 * payment through DeviceInterface, after checking the connection and the configuration. Close
 * unloads the panel's textures.
 */
using UnityEngine;

public class BuyDiamondGUI :IGUIBase {
				
		private GUIStyle closeButtonStyle;
		
		private GUIStyle buyDiamond1ButtonStyle;
		private GUIStyle buyDiamond2ButtonStyle;
		private GUIStyle buyDiamond3ButtonStyle;
		private GUIStyle buyDiamond4ButtonStyle;
		
		private GUIStyle buyDiamondButtonStyle;
		
		private Texture2D closeButtonUpImg;
		private Texture2D closeButtonDownImg;
		private Texture2D buyDiamond1ButtonImg;
		private Texture2D buyDiamond2ButtonImg;
		private Texture2D buyDiamond3ButtonImg;
		private Texture2D buyDiamond4ButtonImg;
		private Texture2D buyDiamondButtonImg;
		private Texture2D buyButtonDownImg;
		private Texture2D price1Img;
		private Texture2D price2Img;
		private Texture2D price3Img;
		private Texture2D price4Img;
			
		private float diamondX;
		private float amountX;
		private float Y;
		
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
		
		private float diamondX1;
		private float diamondY1;
		private float diamondX2;
		private float diamondY2;
		private float diamondX3;
		private float diamondY3;
		private float diamondX4;
		private float diamondY4;
		
		private float amountX1;
		private float amountY1;
		private float amountX2;
		private float amountY2;
		private float amountX3;
		private float amountY3;
		private float amountX4;
		private float amountY4;
		
		private float priceX;
		private float priceW;
		private float priceH;
		private float priceY1;
		private float priceY2;
		private float priceY3;
		private float priceY4;
		/// <summary>
		/// Set only by the constructor. When true, closing the panel opens the relive question
		/// again.
		/// </summary>
		private bool isrelive;
		
		/// <summary>
		/// Offer i shows diamondNum[i] diamonds with amountNum[i] beside it, so offer 1 pairs 100
		/// with 9. GUIEvent stores diamondNum[i] but passes the bare index i to Pay. Reordering one
		/// array, or only the arrays, changes what is shown or stored without changing the index
		/// Pay receives.
		/// </summary>
		private int[] diamondNum = {30,100,170,330};
		private int[] amountNum = {3,9,15,30};

				public BuyDiamondGUI(bool _show,bool _islayout,bool isrelive) : base(_show,_islayout)
		{
				this.isrelive = isrelive;
		}
		
		public override void Init()
		{
				iId = GUIDef.GUI_BUY_DIAMOND;
				closeButtonUpImg = (Texture2D)Resources.Load("Image/CloseButtonUp", typeof(Texture2D));
				closeButtonDownImg = (Texture2D)Resources.Load("Image/CloseButtonDown", typeof(Texture2D));
				closeButtonStyle = new GUIStyle();
				closeButtonStyle.normal.background = closeButtonUpImg;
				closeButtonStyle.active.background = closeButtonDownImg;
				
				buyButtonDownImg = (Texture2D)Resources.Load("Image/BuyButtonDown", typeof(Texture2D));
				price1Img = (Texture2D)Resources.Load("Image/Price1", typeof(Texture2D));
				price2Img = (Texture2D)Resources.Load("Image/Price2", typeof(Texture2D));
				price3Img = (Texture2D)Resources.Load("Image/Price3", typeof(Texture2D));
				price4Img = (Texture2D)Resources.Load("Image/Price4", typeof(Texture2D));
				
				buyDiamondButtonImg = (Texture2D)Resources.Load("Image/BuyDiamondButton", typeof(Texture2D));
				buyDiamondButtonStyle = new GUIStyle();
				buyDiamondButtonStyle.active.background = buyButtonDownImg;
				iStatus = STATUS_OPEN;
				diamondX = 90*Graphic.scaleX;
				Y = 24*Graphic.scaleX;
				amountX = 318*Graphic.scaleX;
				
				// Height is scaled by scaleX as well, so the image keeps its aspect ratio. With
				// scaleX 2, a 40-pixel image becomes 80 units.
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
				
				// Diamond counts start at x 80 and amounts at x 320. Each pair shares its row Y,
				// so both figures of an offer line up.
				diamondX1 = 80*Graphic.scaleX;
				diamondY1 = 91*Graphic.scaleX;
				diamondX2 = diamondX1;
				diamondY2 = 180*Graphic.scaleX;
				diamondX3 = diamondX1;
				diamondY3 = 269*Graphic.scaleX;
				diamondX4 = diamondX1;
				diamondY4 = 358*Graphic.scaleX;
				
				amountX1 = 320*Graphic.scaleX;
				amountY1 = diamondY1;
				amountX2 = amountX1;
				amountY2 = diamondY2;
				amountX3 = amountX1;
				amountY3 = diamondY3;
				amountX4 = amountX1;
				amountY4 = diamondY4;
				
				// All four price slots take their size from the first price image and share the
				// amount column. This assumes the four price images are the same size.
				priceW = price1Img.width*Graphic.scaleX;
				priceH = price1Img.height*Graphic.scaleX;
				priceX = amountX1;
				priceY1 = diamondY1;
				priceY2 = diamondY2;
				priceY3 = diamondY3;
				priceY4 = diamondY4;
		}
		
		public override GUIResource LoadLayout()
		{
				GUIResource gr =  new GUIResource("BuyDiamondGUI",true,-1,-1);
				return gr;
		}
		
		public override int LoadRes(int _count)
		{
				return 0;
		}
		
		public override void Close(){
				Resources.UnloadAsset(closeButtonUpImg);
				Resources.UnloadAsset(closeButtonDownImg);
				Resources.UnloadAsset(buyDiamond1ButtonImg);
				Resources.UnloadAsset(buyDiamond2ButtonImg);
				Resources.UnloadAsset(buyDiamond3ButtonImg);
				Resources.UnloadAsset(buyDiamond4ButtonImg);
				
				Resources.UnloadAsset(buyDiamondButtonImg);
				
				Resources.UnloadAsset(buyButtonDownImg);
				Resources.UnloadAsset(price1Img);
				Resources.UnloadAsset(price2Img);
				Resources.UnloadAsset(price3Img);
				Resources.UnloadAsset(price4Img);
				
		}
		
		public override void Action()
		{
			
		}
		
		public override void Draw()
		{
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
				
				

				// The close button is tested first. On the frame it is clicked, the buy buttons
				// and figures are skipped, so one click cannot also start a purchase in that
				// frame.
				if(GUI.Button(new Rect(closeX,closeY,closeW,closeH),string.Empty,closeButtonStyle)){
						ProcessEvent(10);
				}else{
						// The style has only an active background, so the button shows just the
						// pressed image. The static button image is painted over the same
						// rectangle right after.
						if(GUI.Button(new Rect(buttonX1,buttonY1,buttonW,buttonH),string.Empty,buyDiamondButtonStyle)){
								ProcessEvent(0);
						}
						GUI.DrawTexture(new Rect(buttonX1,buttonY1,buttonW,buttonH),buyDiamondButtonImg);
						if(GUI.Button(new Rect(buttonX2,buttonY2,buttonW,buttonH),string.Empty,buyDiamondButtonStyle)){
								ProcessEvent(1);
						}
						GUI.DrawTexture(new Rect(buttonX2,buttonY2,buttonW,buttonH),buyDiamondButtonImg);
						if(GUI.Button(new Rect(buttonX3,buttonY3,buttonW,buttonH),string.Empty,buyDiamondButtonStyle)){
								ProcessEvent(2);
						}
						GUI.DrawTexture(new Rect(buttonX3,buttonY3,buttonW,buttonH),buyDiamondButtonImg);
						if(GUI.Button(new Rect(buttonX4,buttonY4,buttonW,buttonH),string.Empty,buyDiamondButtonStyle)){
								ProcessEvent(3);
						}
						GUI.DrawTexture(new Rect(buttonX4,buttonY4,buttonW,buttonH),buyDiamondButtonImg);

						
						// Every figure here is left-aligned, diamond counts in one column and
						// amounts in the other.
						Graphic.DrawNumber(diamondNum[0],diamondX1,diamondY1,1,Graphic.LEFT,Resource.numberImg);
						Graphic.DrawNumber(amountNum[0],amountX1,amountY1,1,Graphic.LEFT,Resource.numberImg);
						Graphic.DrawNumber(diamondNum[1],diamondX2,diamondY2,1,Graphic.LEFT,Resource.numberImg);
						Graphic.DrawNumber(amountNum[1],amountX2,amountY2,1,Graphic.LEFT,Resource.numberImg);
						Graphic.DrawNumber(diamondNum[2],diamondX3,diamondY3,1,Graphic.LEFT,Resource.numberImg);
						Graphic.DrawNumber(amountNum[2],amountX3,amountY3,1,Graphic.LEFT,Resource.numberImg);
						Graphic.DrawNumber(diamondNum[3],diamondX4,diamondY4,1,Graphic.LEFT,Resource.numberImg);
						Graphic.DrawNumber(amountNum[3],amountX4,amountY4,1,Graphic.LEFT,Resource.numberImg);
						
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
				Debug.Log("BuyDiamondGUI GUIEvent="+_eventType);
				// Code 10 closes the panel. When isrelive is set, the relive question is opened
				// right after the close, with a fresh ReliveQuestionEvent.
				if(_eventType == 10){
						Control.audioManager.PlaySound(AudioManager.SOUND_MENU);
						Control.guiManager.CloseGUI();
						if(isrelive){
								Control.guiManager.OpenGUI(new QuestionGUI(false,false,QuestionGUI.RELIVE,new ReliveQuestionEvent()));
						}
				}else{
						// Any value other than 10 is used as an index into diamondNum, so only 0
						// to 3 are valid.
						Control.audioManager.PlaySound(AudioManager.SOUND_BUTTON);
						
						// A purchase needs both a connection and an enabled configuration. With no
						// connection, a NO_INTERNET info panel opens. With a connection but no
						// configuration, a NO_OPEN info panel opens. In both cases this panel
						// stays as it is.
						if(DeviceInterface.GetInternetConnect()){
								if(DeviceInterface.IsConfigEnable()){
										// The diamond count is stored before Pay is called. For
										// index 3 this is 330, while Pay receives 3.
										Control.payNumber = diamondNum[_eventType];
										DeviceInterface.LogEvent(51);
										DeviceInterface.Pay(_eventType);
								}else{
										Control.guiManager.OpenGUI(new ShowInfoGUI(false,true,ShowInfoGUI.NO_OPEN,null));
								}
						}else{
								Control.guiManager.OpenGUI(new ShowInfoGUI(false,true,ShowInfoGUI.NO_INTERNET,null));
						}
				}
				
		}
}
