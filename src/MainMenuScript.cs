/*
 * Runs the main menu while Control.gameStatus is the main-menu status. Init loads the logo and
 * four button images, scales and places them, and OnGUI draws them each frame and passes button
 * codes to ProcessEvent, which drops every click while another GUI is open. Play and rank leave
 * the menu through Free and a gameStatus change, so Init must run again before the menu is
 * redrawn; the other two buttons need an internet connection. StartCaptureScreen runs separately:
 * a coroutine saves a PNG of the screen and passes it to DeviceInterface.Share with the game
 * score.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;

public class MainMenuScript : MonoBehaviour
{
    private int status;

    private int nextStatus;

    private GUIStyle playMenuButtonStyle;

    private GUIStyle rankMenuButtonStyle;

    private GUIStyle moregamesMenuButtonStyle;

    private GUIStyle diamondMenuButtonStyle;

    private GUIStyle missionMenuButtonStyle;

    private GUIStyle baoMenuButtonStyle;

    private Texture2D logoImg;

    private Texture2D playMenuButtonUpImg;

    private Texture2D playMenuButtonDownImg;

    private Texture2D rankMenuButtonUpImg;

    private Texture2D rankMenuButtonDownImg;

    private Texture2D moregamesMenuButtonUpImg;

    private Texture2D moregamesMenuButtonDownImg;

    private Texture2D diamondMenuButtonUpImg;

    private Texture2D diamondMenuButtonDownImg;

    private Texture2D missionMenuButtonUpImg;

    private Texture2D missionMenuButtonDownImg;

    private Texture2D baoMenuButtonUpImg;

    private Texture2D baoMenuButtonDownImg;

    private float logoX;

    private float logoY;

    private float logoW;

    private float logoH;

    private float targetLogoY;

    private float playMenuButtonX;

    private float playMenuButtonY;

    private float playMenuTargetX;

    private float rankMenuButtonX;

    private float rankMenuButtonY;

    private float rankMenuTargetX;

    private float moregamesMenuButtonX;

    private float moregamesMenuButtonY;

    private float moregamesMenuTargetX;

    private float diamondMenuButtonX;

    private float diamondMenuButtonY;

    private float diamondMenuTargetX;

    private float missionMenuButtonX;

    private float missionMenuButtonY;

    private float missionMenuTargetX;

    private float baoMenuButtonX;

    private float baoMenuButtonY;

    private float menuButtonW;

    private float menuButtonH;

    private float playMenuTime;

    private float rankMenuTime;

    private float moregamesMenuTime;

    private float diamondMenuTime;

    private float missionMenuTime;

    private bool isPlayMenuStart;

    private bool isRankMenuStart;

    private bool isGamesMenuStart;

    private bool isDiamondMenuStart;

    private bool isMissionMenuStart;

    private bool isLogoStart;

    private float speed;

    private float logoSpeed;

    private bool isShow;

    private void Start()
    {
    }

    private void Update()
    {
        if (Control.gameStatus != Control.GAME_STATUS_MAINMENU)
        {
            return;
        }
    }

    private void OnGUI()
    {
        if (Control.gameStatus != Control.GAME_STATUS_MAINMENU)
        {
            return;
        }

        // The logo is drawn first, so buttons paint over it where they overlap.
        GUI.DrawTexture(new Rect(this.logoX, this.logoY, this.logoW, this.logoH), this.logoImg);
        // Button codes 1 to 4 match ProcessEvent.
        if (GUI.Button(new Rect(this.playMenuButtonX, this.playMenuButtonY, this.menuButtonW, this.menuButtonH), string.Empty, this.playMenuButtonStyle))
        {
            this.ProcessEvent(1);
        }

        if (GUI.Button(new Rect(this.rankMenuButtonX, this.rankMenuButtonY, this.menuButtonW, this.menuButtonH), string.Empty, this.rankMenuButtonStyle))
        {
            this.ProcessEvent(2);
        }

        if (GUI.Button(new Rect(this.moregamesMenuButtonX, this.moregamesMenuButtonY, this.menuButtonW, this.menuButtonH), string.Empty, this.moregamesMenuButtonStyle))
        {
            this.ProcessEvent(3);
        }

        if (GUI.Button(new Rect(this.baoMenuButtonX, this.baoMenuButtonY, this.menuButtonW, this.menuButtonH), string.Empty, this.baoMenuButtonStyle))
        {
            this.ProcessEvent(4);
        }
    }

    /// <summary>
    /// Unloads the logo and the four drawn buttons' textures; their styles still point at them, so
    /// Init must run before OnGUI draws the menu again.
    /// </summary>
    private void Free()
    {
        Resources.UnloadAsset(this.logoImg);
        Resources.UnloadAsset(this.playMenuButtonUpImg);
        Resources.UnloadAsset(this.playMenuButtonDownImg);
        Resources.UnloadAsset(this.rankMenuButtonUpImg);
        Resources.UnloadAsset(this.rankMenuButtonDownImg);
        Resources.UnloadAsset(this.moregamesMenuButtonUpImg);
        Resources.UnloadAsset(this.moregamesMenuButtonDownImg);
        Resources.UnloadAsset(this.baoMenuButtonUpImg);
        Resources.UnloadAsset(this.baoMenuButtonDownImg);
    }

    public void Init()
    {
        this.logoImg = (Texture2D)Resources.Load("Image/Logo");
        // Logo size uses Graphic.scaleX; the logo is centred horizontally and sits 20 scaled units
        // from the top.
        this.logoW = (float)this.logoImg.width * Graphic.scaleX;
        this.logoH = (float)this.logoImg.height * Graphic.scaleX;
        this.logoX = ((float)Screen.width - this.logoW) / 2f;
        this.logoY = 20f * Graphic.scaleX;
        this.isLogoStart = true;
        this.logoSpeed = this.logoH;
        this.playMenuButtonUpImg = (Texture2D)Resources.Load("Image/PlayMenuButtonUp", typeof(Texture2D));
        this.playMenuButtonDownImg = (Texture2D)Resources.Load("Image/PlayMenuButtonDown", typeof(Texture2D));
        this.playMenuButtonStyle = new GUIStyle();
        this.playMenuButtonStyle.normal.background = this.playMenuButtonUpImg;
        this.playMenuButtonStyle.active.background = this.playMenuButtonDownImg;
        // All four buttons take the play image's size.
        this.menuButtonW = (float)this.playMenuButtonUpImg.width * Graphic.scaleX;
        this.menuButtonH = (float)this.playMenuButtonUpImg.height * Graphic.scaleX;
        this.rankMenuButtonUpImg = (Texture2D)Resources.Load("Image/RankMenuButtonUp");
        this.rankMenuButtonDownImg = (Texture2D)Resources.Load("Image/RankMenuButtonDown");
        this.rankMenuButtonStyle = new GUIStyle();
        this.rankMenuButtonStyle.normal.background = this.rankMenuButtonUpImg;
        this.rankMenuButtonStyle.active.background = this.rankMenuButtonDownImg;
        this.moregamesMenuButtonUpImg = (Texture2D)Resources.Load("Image/MoregamesMenuButtonUp");
        this.moregamesMenuButtonDownImg = (Texture2D)Resources.Load("Image/MoregamesMenuButtonDown");
        this.moregamesMenuButtonStyle = new GUIStyle();
        this.moregamesMenuButtonStyle.normal.background = this.moregamesMenuButtonUpImg;
        this.moregamesMenuButtonStyle.active.background = this.moregamesMenuButtonDownImg;
        this.baoMenuButtonUpImg = (Texture2D)Resources.Load("Image/BaoMenuButtonUp");
        this.baoMenuButtonDownImg = (Texture2D)Resources.Load("Image/BaoMenuButtonDown");
        this.baoMenuButtonStyle = new GUIStyle();
        this.baoMenuButtonStyle.normal.background = this.baoMenuButtonUpImg;
        this.baoMenuButtonStyle.active.background = this.baoMenuButtonDownImg;
        // Buttons share one centred X, and their Y values use Graphic.scaleY instead of scaleX,
        // 118 design units apart: with scaleY 0.5 they land at 151, 210, 269 and 328.
        float num = ((float)Screen.width - this.menuButtonW) / 2f;
        this.playMenuButtonX = num;
        this.playMenuButtonY = 302f * Graphic.scaleY;
        this.rankMenuButtonX = num;
        this.rankMenuButtonY = 420f * Graphic.scaleY;
        this.moregamesMenuButtonX = num;
        this.moregamesMenuButtonY = 538f * Graphic.scaleY;
        this.baoMenuButtonX = num;
        this.baoMenuButtonY = 656f * Graphic.scaleY;
    }

    /// <summary>
    /// Codes 1 to 4 go to play, rank, more games and the fourth button in turn; other codes do
    /// nothing.
    /// </summary>
    private void ProcessEvent(int type)
    {
        if (Control.guiManager.IsHaveOpenGUI())
        {
            return;
        }

        if (type == 1)
        {
            this.HandlerPlayMenu();
            return;
        }

        if (type == 2)
        {
            this.HandlerRankMenu();
            return;
        }

        if (type == 3)
        {
            this.HandlerMoreGamesMenu();
            return;
        }

        if (type == 4)
        {
            this.HandlerBaoGamesMenu();
        }
    }

    /// <summary>
    /// If Control.gameDataManager.IsLoadGame is true, a QuestionGUI carrying a
    /// ContinueQuestionEvent asks first; otherwise the game starts at once.
    /// </summary>
    private void HandlerPlayMenu()
    {
        Control.audioManager.PlaySound(AudioManager.SOUND_MENU);
        if (Control.gameDataManager.IsLoadGame())
        {
            Control.guiManager.OpenGUI(new QuestionGUI(false, true, QuestionGUI.CONTINUE_GAME, new ContinueQuestionEvent()));
            return;
        }

        this.StartGame();
    }

    /// <summary>
    /// gameStatus changes before Free, so OnGUI stops drawing the unloaded textures; then the game
    /// manager is initialised, an event logged and an ad requested.
    /// </summary>
    public void StartGame()
    {
        Control.gameStatus = Control.GAME_STATUS_LOOP;
        this.Free();
        Control.gameManager.InitGame();
        DeviceInterface.LogEvent(11);
        DeviceInterface.ShowAD(2);
    }

    /// <summary>
    /// Frees the menu, switches to the rank status and initialises the rank screen; the menu needs
    /// Init again to return.
    /// </summary>
    private void HandlerRankMenu()
    {
        Control.audioManager.PlaySound(AudioManager.SOUND_MENU);
        this.Free();
        Control.gameStatus = Control.GAME_STATUS_RANK;
        Control.rankGUIScript.Init();
        DeviceInterface.LogEvent(12);
    }

    /// <summary>
    /// The event is logged before the connection check, so it counts even when the no-internet
    /// dialog shows instead of the ad.
    /// </summary>
    private void HandlerMoreGamesMenu()
    {
        Control.audioManager.PlaySound(AudioManager.SOUND_MENU);
        DeviceInterface.LogEvent(13);
        if (!DeviceInterface.GetInternetConnect())
        {
            Control.guiManager.OpenGUI(new ShowInfoGUI(false, true, ShowInfoGUI.NO_INTERNET, null));
            return;
        }

        DeviceInterface.ShowAD(3);
    }

    /// <summary>
    /// Follows the same steps as HandlerMoreGamesMenu, with its own logged event.
    /// </summary>
    private void HandlerBaoGamesMenu()
    {
        Control.audioManager.PlaySound(AudioManager.SOUND_MENU);
        DeviceInterface.LogEvent(14);
        if (!DeviceInterface.GetInternetConnect())
        {
            Control.guiManager.OpenGUI(new ShowInfoGUI(false, true, ShowInfoGUI.NO_INTERNET, null));
            return;
        }

        DeviceInterface.ShowAD(3);
    }

    /// <summary>
    /// Runs as a coroutine because the capture must wait for the frame to finish rendering.
    /// </summary>
    public void StartCaptureScreen()
    {
        base.StartCoroutine(this.GetCapture());
    }

    private IEnumerator GetCapture()
    {
        // ReadPixels copies from the current render target, so waiting for the frame's end makes
        // it read the finished frame.
        yield return new WaitForEndOfFrame();
        int width = Screen.width;
        int height = Screen.height;
        // A full-screen RGB24 texture without mipmaps, so alpha is dropped.
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        tex.ReadPixels(new Rect(0f, 0f, (float)width, (float)height), 0, 0, true);
        byte[] imagebytes = tex.EncodeToPNG();
        string file = Resource.S_DIR + "s.png";
        // One fixed file name is used, so each capture replaces the one before.
        File.WriteAllBytes(file, imagebytes);
        imagebytes = null;
        // Destroying the temporary texture frees its memory once the PNG is written.
        UnityEngine.Object.Destroy(tex);
        // The share text includes the current game score.
        string info = "Anybody, This is my best score: " + Control.gameManager.gameScore + ", from #NowTouchMe, a best puzzle game!#";
        DeviceInterface.Share(file, info);
        yield break;
    }
}
