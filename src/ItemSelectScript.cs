/*
 * Runs the pre-game item shop while Control.gameStatus is the item-select status. Init loads and
 * scales textures, places the window left of the screen and the two counter bars above it, and
 * sets the append status. Update then slides them in through HandlerAction until the window
 * arrives, while OnGUI draws the panel each frame and routes clicks through ProcessEvent.
 * Purchases lower only the local currentCoinsNum, and the stored coin total changes only when OK
 * commits it. OK calls Free, which unloads the textures, so Init must run again before the shop is
 * shown.
 */
using UnityEngine;

public class ItemSelectScript : MonoBehaviour
{
    /// <summary>
    /// Count bought per item, by the same index as itemPrice, itemInfoBarImg and itemButtonStyle;
    /// HandlerItemSelectButton keeps each count at 9 or less.
    /// </summary>
    public int[] itemNumber = new int[5];

    /// <summary>
    /// STATUS_APPEND while sliding in and STATUS_SHOW once the window reaches its target, after
    /// which Update does nothing.
    /// </summary>
    private int status;

    private GUIStyle diamondNumberButtonStyle;

    private GUIStyle coinsNumberButtonStyle;

    private GUIStyle[] itemButtonStyle;

    private GUIStyle resetButtonStyle;

    private GUIStyle okButtonStyle;

    private Texture2D itemSelectWindowImg;

    private Texture2D diamondNumberBarImg;

    private Texture2D NumberBarClickImg;

    private Texture2D coinsNumberBarImg;

    private Texture2D resetButtonUpImg;

    private Texture2D resetButtonDownImg;

    private Texture2D selectOKButtonUpImg;

    private Texture2D selectOKButtonDownImg;

    private Texture2D[] itemInfoBarImg;

    private Texture2D itemInfoBarDownImg;

    private float diamondNumberBarX;

    private float diamondNumberBarY;

    private float diamondNumberBarTargetY;

    private float diamondNumberBarW;

    private float diamondNumberBarH;

    private float coinsNumberBarX;

    private float coinsNumberBarY;

    private float coinsNumberBarTargetY;

    private float coinsNumberBarW;

    private float coinsNumberBarH;

    private float itemSelectWindowX;

    private float itemSelectWindowY;

    private float itemSelectWindowTargetX;

    private float itemSelectWindowW;

    private float itemSelectWindowH;

    private float itemInfoBarX;

    private float itemInfoBarY;

    private float itemPriceX;

    private float itemPriceY;

    private float itemNumberX;

    private float itemNumberY;

    private float resetButtonX;

    private float resetButtonY;

    private float okButtonX;

    private float okButtonY;

    private float itemInfoBarW;

    private float itemInfoBarH;

    private float buttonW;

    private float buttonH;

    private float offsetHeight;

    private float speed;

    private float barSpeed;

    /// <summary>
    /// Coin price of each of the five items.
    /// </summary>
    private int[] itemPrice = { 600, 800, 500, 200, 400 };

    /// <summary>
    /// Coins spent since Init or the last reset; only a positive value makes OK save the new
    /// balance.
    /// </summary>
    private int coinsCount;

    /// <summary>
    /// Working balance shown in the coin bar, taken from the saved total in Init and lowered by
    /// each purchase.
    /// </summary>
    public int currentCoinsNum;

    private void Start()
    {
    }

    private void Update()
    {
        if (Control.gameStatus != Control.GAME_STATUS_ITEMSELECT)
        {
            return;
        }

        if (this.status == GUIStatus.STATUS_APPEND)
        {
            this.HandlerAction();
        }
    }

    private void OnGUI()
    {
        if (Control.gameStatus != Control.GAME_STATUS_ITEMSELECT)
        {
            return;
        }

        // Each number bar is drawn as an image and then covered by a borderless button whose style
        // has only an active background, so the click image shows only while pressed.
        GUI.DrawTexture(new Rect(this.diamondNumberBarX, this.diamondNumberBarY, this.diamondNumberBarW, this.diamondNumberBarH), this.diamondNumberBarImg);
        if (GUI.Button(new Rect(this.diamondNumberBarX, this.diamondNumberBarY, this.diamondNumberBarW, this.diamondNumberBarH), string.Empty, this.diamondNumberButtonStyle))
        {
        }

        // The count is right-aligned at a fixed offset inside the bar, scaled by Graphic.scaleX
        // like every other size here.
        Graphic.DrawNumber(Control.gameDataManager.GetDiamondNumber(), this.diamondNumberBarX + 138f * Graphic.scaleX, this.diamondNumberBarY + 11f * Graphic.scaleX, 1f, Graphic.RIGHT, Resource.number3Img);
        GUI.DrawTexture(new Rect(this.coinsNumberBarX, this.coinsNumberBarY, this.coinsNumberBarW, this.coinsNumberBarH), this.coinsNumberBarImg);
        if (GUI.Button(new Rect(this.coinsNumberBarX, this.coinsNumberBarY, this.coinsNumberBarW, this.coinsNumberBarH), string.Empty, this.coinsNumberButtonStyle))
        {
        }

        Graphic.DrawNumber(this.currentCoinsNum, this.coinsNumberBarX + 140f * Graphic.scaleX, this.coinsNumberBarY + 11f * Graphic.scaleX, 1f, Graphic.RIGHT, Resource.number3Img);
        GUI.DrawTexture(new Rect(this.itemSelectWindowX, this.itemSelectWindowY, this.itemSelectWindowW, this.itemSelectWindowH), this.itemSelectWindowImg);
        // One row per item, stacked down by the row height: with scaleX 1, window Y 100 and row
        // height 64, row 2 starts at 100 + 77 + 128 = 305.
        for (int i = 0; i < this.itemButtonStyle.Length; i++)
        {
            float num = this.itemSelectWindowX + this.itemInfoBarX;
            float num2 = this.itemSelectWindowY + this.itemInfoBarY + (float)i * this.itemInfoBarH;
            if (GUI.Button(new Rect(num, num2, this.itemInfoBarW, this.itemInfoBarH), string.Empty, this.itemButtonStyle[i]))
            {
                this.ProcessEvent(i);
            }

            // The row image is drawn after its button, so it sits over the button's pressed
            // background.
            GUI.DrawTexture(new Rect(num, num2, this.itemInfoBarW, this.itemInfoBarH), this.itemInfoBarImg[i]);
            Graphic.DrawNumber(this.itemPrice[i], num + this.itemPriceX, num2 + this.itemPriceY, 1f, Graphic.LEFT, Resource.number2Img);
            Graphic.DrawNumber(this.itemNumber[i], num + this.itemNumberX, num2 + this.itemNumberY, 1f, Graphic.LEFT, Resource.number2Img);
        }

        // Reset and OK send codes 12 and 13, and both use the reset image's size.
        if (GUI.Button(new Rect(this.itemSelectWindowX + this.resetButtonX, this.itemSelectWindowY + this.resetButtonY, this.buttonW, this.buttonH), string.Empty, this.resetButtonStyle))
        {
            this.ProcessEvent(12);
        }

        if (GUI.Button(new Rect(this.itemSelectWindowX + this.okButtonX, this.itemSelectWindowY + this.okButtonY, this.buttonW, this.buttonH), string.Empty, this.okButtonStyle))
        {
            this.ProcessEvent(13);
        }
    }

    public void Init()
    {
        float num = (float)Screen.width;
        float num2 = (float)Screen.height;
        // True only when width divided by height is exactly 0.75, as with 768 by 1024: the window
        // then sits on the bottom edge and the bars stop at the top edge. Otherwise the window is
        // centred vertically and the bars stop 10 scaled units down.
        bool flag = num / num2 == 0.75f;
        this.itemSelectWindowImg = (Texture2D)Resources.Load("Image/ItemSelectWindow", typeof(Texture2D));
        // Every size and offset uses Graphic.scaleX, vertical ones too, so images keep their
        // aspect ratio.
        this.itemSelectWindowW = (float)this.itemSelectWindowImg.width * Graphic.scaleX;
        this.itemSelectWindowH = (float)this.itemSelectWindowImg.height * Graphic.scaleX;
        // Start X is negative, left of the screen, and HandlerAction slides the window right to
        // the horizontally centred itemSelectWindowTargetX.
        this.itemSelectWindowX = -this.itemSelectWindowW * Graphic.scaleX;
        if (flag)
        {
            this.itemSelectWindowY = (float)Screen.height - this.itemSelectWindowH;
        }
        else
        {
            this.itemSelectWindowY = ((float)Screen.height - this.itemSelectWindowH) / 2f;
        }

        this.itemSelectWindowTargetX = ((float)Screen.width - this.itemSelectWindowW) / 2f;
        this.itemInfoBarX = 7f * Graphic.scaleX;
        this.itemInfoBarY = 77f * Graphic.scaleX;
        this.itemPriceX = 340f * Graphic.scaleX;
        this.itemPriceY = 10f * Graphic.scaleX;
        this.itemNumberX = 340f * Graphic.scaleX;
        this.itemNumberY = 42f * Graphic.scaleX;
        this.diamondNumberBarImg = (Texture2D)Resources.Load("Image/DiamondNumberBar");
        this.NumberBarClickImg = (Texture2D)Resources.Load("Image/NumberBarClick");
        this.diamondNumberButtonStyle = new GUIStyle();
        this.diamondNumberButtonStyle.active.background = this.NumberBarClickImg;
        this.diamondNumberBarW = (float)this.diamondNumberBarImg.width * Graphic.scaleX;
        this.diamondNumberBarH = (float)this.diamondNumberBarImg.height * Graphic.scaleX;
        this.diamondNumberBarX = 20f * Graphic.scaleX;
        // Bars start one bar height above the screen and drop to their target Y.
        this.diamondNumberBarY = -this.diamondNumberBarH;
        if (flag)
        {
            this.diamondNumberBarTargetY = 0f;
        }
        else
        {
            this.diamondNumberBarTargetY = 10f * Graphic.scaleX;
        }

        this.coinsNumberBarImg = (Texture2D)Resources.Load("Image/CoinsNumberBar");
        this.coinsNumberButtonStyle = new GUIStyle();
        this.coinsNumberButtonStyle.active.background = this.NumberBarClickImg;
        this.coinsNumberBarW = (float)this.coinsNumberBarImg.width * Graphic.scaleX;
        this.coinsNumberBarH = (float)this.coinsNumberBarImg.height * Graphic.scaleX;
        this.coinsNumberBarX = (float)Screen.width - this.coinsNumberBarW - 20f * Graphic.scaleX;
        this.coinsNumberBarY = -this.coinsNumberBarH;
        if (flag)
        {
            this.coinsNumberBarTargetY = 0f;
        }
        else
        {
            this.coinsNumberBarTargetY = 10f * Graphic.scaleX;
        }

        this.resetButtonUpImg = (Texture2D)Resources.Load("Image/ResetButtonUp");
        this.resetButtonDownImg = (Texture2D)Resources.Load("Image/ResetButtonDown");
        this.resetButtonStyle = new GUIStyle();
        this.resetButtonStyle.normal.background = this.resetButtonUpImg;
        this.resetButtonStyle.active.background = this.resetButtonDownImg;
        this.resetButtonX = 25f * Graphic.scaleX;
        this.resetButtonY = 505f * Graphic.scaleX;
        this.selectOKButtonUpImg = (Texture2D)Resources.Load("Image/SelectOKButtonUp");
        this.selectOKButtonDownImg = (Texture2D)Resources.Load("Image/SelectOKButtonDown");
        this.okButtonStyle = new GUIStyle();
        this.okButtonStyle.normal.background = this.selectOKButtonUpImg;
        this.okButtonStyle.active.background = this.selectOKButtonDownImg;
        this.okButtonX = 258f * Graphic.scaleX;
        this.okButtonY = 505f * Graphic.scaleX;
        this.buttonW = (float)this.resetButtonUpImg.width * Graphic.scaleX;
        this.buttonH = (float)this.resetButtonUpImg.height * Graphic.scaleX;
        this.itemInfoBarImg = new Texture2D[5];
        this.itemInfoBarImg[0] = (Texture2D)Resources.Load("Image/ItemInfoBar1");
        this.itemInfoBarImg[1] = (Texture2D)Resources.Load("Image/ItemInfoBar2");
        this.itemInfoBarImg[2] = (Texture2D)Resources.Load("Image/ItemInfoBar3");
        this.itemInfoBarImg[3] = (Texture2D)Resources.Load("Image/ItemInfoBar4");
        this.itemInfoBarImg[4] = (Texture2D)Resources.Load("Image/ItemInfoBar5");
        this.itemInfoBarDownImg = (Texture2D)Resources.Load("Image/ItemInfoBarDown");
        this.itemButtonStyle = new GUIStyle[5];
        for (int i = 0; i < this.itemButtonStyle.Length; i++)
        {
            this.itemButtonStyle[i] = new GUIStyle();
            this.itemButtonStyle[i].active.background = this.itemInfoBarDownImg;
        }

        // All rows take the size of the first row image.
        this.itemInfoBarW = (float)this.itemInfoBarImg[0].width * Graphic.scaleX;
        this.itemInfoBarH = (float)this.itemInfoBarImg[0].height * Graphic.scaleX;
        // The slide takes about two thirds of a second: start -500 and target 150 give 650 × 1.5 =
        // 975 units per second, and 650 / 975 ≈ 0.67 s.
        this.speed = (this.itemSelectWindowTargetX - this.itemSelectWindowX) * 1.5f;
        // Bars move about two of their heights per second whatever the screen size.
        this.barSpeed = this.diamondNumberBarH * 2f;
        // Purchases work on this copy, so Reset can restore it from the saved total.
        this.currentCoinsNum = Control.gameDataManager.GetCoinsNumber();
        // The slide-in starts on the next Update.
        this.status = GUIStatus.STATUS_APPEND;
    }

    /// <summary>
    /// Unloads every texture Init loaded; HandlerSelectOKButton changes gameStatus first, so OnGUI
    /// no longer draws this screen with them.
    /// </summary>
    private void Free()
    {
        Resources.UnloadAsset(this.itemSelectWindowImg);
        Resources.UnloadAsset(this.diamondNumberBarImg);
        Resources.UnloadAsset(this.NumberBarClickImg);
        Resources.UnloadAsset(this.coinsNumberBarImg);
        Resources.UnloadAsset(this.resetButtonUpImg);
        Resources.UnloadAsset(this.resetButtonDownImg);
        Resources.UnloadAsset(this.selectOKButtonUpImg);
        Resources.UnloadAsset(this.selectOKButtonDownImg);
        for (int i = 0; i < this.itemInfoBarImg.Length; i++)
        {
            Resources.UnloadAsset(this.itemInfoBarImg[i]);
        }

        Resources.UnloadAsset(this.itemInfoBarDownImg);
    }

    /// <summary>
    /// Moves the window and both bars toward their targets by speed times frame time. A step may
    /// pass a target, and the next frame snaps it back. Only the window's arrival switches the
    /// status, and Update then stops calling this method, so each bar keeps whatever Y it has at
    /// that moment.
    /// </summary>
    private void HandlerAction()
    {
        if (this.itemSelectWindowX >= this.itemSelectWindowTargetX)
        {
            this.status = GUIStatus.STATUS_SHOW;
            this.itemSelectWindowX = this.itemSelectWindowTargetX;
        }
        else
        {
            this.itemSelectWindowX += this.speed * Time.deltaTime;
        }

        if (this.diamondNumberBarY >= this.diamondNumberBarTargetY)
        {
            this.diamondNumberBarY = this.diamondNumberBarTargetY;
        }
        else
        {
            this.diamondNumberBarY += this.barSpeed * Time.deltaTime;
        }

        if (this.coinsNumberBarY >= this.coinsNumberBarTargetY)
        {
            this.coinsNumberBarY = this.coinsNumberBarTargetY;
            return;
        }

        this.coinsNumberBarY += this.barSpeed * Time.deltaTime;
    }

    /// <summary>
    /// Clears only the counts; unlike HandlerResetButton it leaves currentCoinsNum and coinsCount
    /// as they are.
    /// </summary>
    public void ResetItemNumber()
    {
        for (int i = 0; i < this.itemNumber.Length; i++)
        {
            this.itemNumber[i] = 0;
        }
    }

    /// <summary>
    /// Every click is dropped while Control.guiManager reports an open GUI, so a dialog opened here
    /// blocks the shop under it. Codes 0 to 4 are item rows, 10 and 11 the diamond and coin
    /// handlers, 12 reset and 13 OK; other codes do nothing.
    /// </summary>
    private void ProcessEvent(int type)
    {
        if (Control.guiManager.IsHaveOpenGUI())
        {
            return;
        }

        if (type >= 0 && type < 5)
        {
            this.HandlerItemSelectButton(type);
            return;
        }

        if (type == 10)
        {
            this.HandlerAddDiamondButton();
            return;
        }

        if (type == 11)
        {
            this.HandlerAddCoinsButton();
            return;
        }

        if (type == 12)
        {
            this.HandlerResetButton();
            return;
        }

        if (type == 13)
        {
            this.HandlerSelectOKButton();
        }
    }

    /// <summary>
    /// The sound plays even when the buy is refused. A buy must leave the balance at zero or above:
    /// with 1000 coins, item 0 at 600 leaves 400 and a count of 1, and a second press finds 400 −
    /// 600 &lt; 0 and opens a BuyCoinsGUI instead.
    /// </summary>
    private void HandlerItemSelectButton(int type)
    {
        Control.audioManager.PlaySound(AudioManager.SOUND_BUTTON);
        if (this.itemNumber[type] >= 9)
        {
            return;
        }

        if (this.currentCoinsNum - this.itemPrice[type] >= 0)
        {
            this.itemNumber[type]++;
            this.currentCoinsNum -= this.itemPrice[type];
            this.coinsCount += this.itemPrice[type];
            return;
        }

        Control.guiManager.OpenGUI(new BuyCoinsGUI(false, true));
    }

    private void HandlerAddDiamondButton()
    {
        Debug.Log("HandlerAddDiamondButton()");
        Control.audioManager.PlaySound(AudioManager.SOUND_BUTTON);
        // Opens a dialog only if neither the diamond nor the coin dialog is already found.
        if (Control.guiManager.FindGUI(GUIDef.GUI_BUY_DIAMOND) == null && Control.guiManager.FindGUI(GUIDef.GUI_BUY_COINS) == null)
        {
            this.OpenBuyDiamindsGUI();
        }
    }

    private void HandlerAddCoinsButton()
    {
        Debug.Log("HandlerAddCoinsButton()");
        Control.audioManager.PlaySound(AudioManager.SOUND_BUTTON);
        if (Control.guiManager.FindGUI(GUIDef.GUI_BUY_DIAMOND) == null && Control.guiManager.FindGUI(GUIDef.GUI_BUY_COINS) == null)
        {
            Control.guiManager.OpenGUI(new BuyCoinsGUI(false, true));
        }
    }

    /// <summary>
    /// Undoes every purchase: counts go to zero, the balance goes back to the saved total and the
    /// spend goes back to zero.
    /// </summary>
    private void HandlerResetButton()
    {
        Control.audioManager.PlaySound(AudioManager.SOUND_MENU);
        for (int i = 0; i < this.itemNumber.Length; i++)
        {
            this.itemNumber[i] = 0;
        }

        this.currentCoinsNum = Control.gameDataManager.GetCoinsNumber();
        this.coinsCount = 0;
        DeviceInterface.LogEvent(36);
    }

    private void HandlerSelectOKButton()
    {
        Control.audioManager.PlaySound(AudioManager.SOUND_MENU);
        // Saves only when something was bought, writing the lowered balance.
        if (this.coinsCount > 0)
        {
            Control.gameDataManager.SetCoinsNumber(this.currentCoinsNum);
            Control.gameDataManager.SaveData(false);
        }

        // gameStatus changes before Free, so this script's OnGUI and Update stop before its
        // textures are unloaded and the game loop is initialised.
        Control.gameStatus = Control.GAME_STATUS_LOOP;
        this.Free();
        Control.gameManager.InitGame();
        DeviceInterface.LogEvent(37);
        // Logs one extra event for the lowest-index item with a nonzero count; the early returns
        // stop at the first match.
        if (this.itemNumber[0] > 0)
        {
            DeviceInterface.LogEvent(31);
            return;
        }

        if (this.itemNumber[1] > 0)
        {
            DeviceInterface.LogEvent(32);
            return;
        }

        if (this.itemNumber[2] > 0)
        {
            DeviceInterface.LogEvent(33);
            return;
        }

        if (this.itemNumber[3] > 0)
        {
            DeviceInterface.LogEvent(34);
            return;
        }

        if (this.itemNumber[4] > 0)
        {
            DeviceInterface.LogEvent(35);
        }
    }

    /// <summary>
    /// Opens the diamond dialog when DeviceInterface.IsConfigEnable is true, and otherwise an info
    /// dialog with the NO_OPEN message.
    /// </summary>
    public void OpenBuyDiamindsGUI()
    {
        if (DeviceInterface.IsConfigEnable())
        {
            Control.guiManager.OpenGUI(new BuyDiamondGUI(false, true, false));
            return;
        }

        Control.guiManager.OpenGUI(new ShowInfoGUI(false, true, ShowInfoGUI.NO_OPEN, null));
    }
}
