/*
 * Keeps the game's global state in one persistent Unity component: a numeric status code and
 * static references to the managers and screen scripts it adds to its own GameObject. Awake sets
 * the frame rate, persistence, screen scale and folders, and hides the light ball. Start creates
 * the managers, reads saved data, starts audio, loads common images and authenticates. Update
 * moves the status from INIT through DELAY to the main menu, checks saved data each frame and
 * offers an exit dialog on Escape. DeviceCallback takes colon-separated messages from the device
 * side and applies payment, offer-point and share results.
 */
using System;
using UnityEngine;

public class Control : MonoBehaviour {

    /// <summary>
    /// Status codes are plain ints compared with == in Update, so each value must stay distinct.
    /// </summary>
    public static int GAME_STATUS_INIT = 1;

    public static int GAME_STATUS_MAINMENU = 2;

    public static int GAME_STATUS_DAILYREWARDS = 3;

    public static int GAME_STATUS_BOOSTSELECT = 4;

    public static int GAME_STATUS_LOOP = 5;

    public static int GAME_STATUS_RANK = 6;

    public static int GAME_STATUS_RESULT = 7;

    public static int GAME_STATUS_GAMEOVER = 8;

    public static int GAME_STATUS_ITEMSELECT = 9;

    public static int GAME_STATUS_MISSION = 10;

    public static int GAME_STATUS_DELAY = 11;

    /// <summary>
    /// Static, so every script reads and writes the same status; Awake sets it to INIT.
    /// </summary>
    public static int gameStatus;//游戏状态

    public static GameDataManager gameDataManager;//游戏数据管理

    public static AudioManager audioManager;//声音

    public static GUIManager guiManager;//GUI管理

    public static GameManager gameManager;//游戏系统管理

    public static SpriteManager spriteManager;//Sprite管理

    public static InputManager inputManager;//输入管理

    public static GameEventManager gameEventManager;//游戏事件管理

    public static MainMenuScript menuMenuScript;//主菜单管理

    public static DialyRewardsScript dialyRewardsScript;//每天登录时的随机奖励

    public static ItemSelectScript itemSelectScript;//道具选择

    public static RankGUIScript rankGUIScript;

    public static MissionGUIScript missionGUIScript;

    public static LightBallScript lightBallScript;

    /// <summary>
    /// DeviceCallback credits this many diamonds on a successful payment and also uses it to pick
    /// the analytics event, so it must be set before the payment result arrives.
    /// </summary>
    public static int payNumber;//充值的钻石

    float time = 2f;

    void Awake()
    {
        Application.targetFrameRate = 30;

        // The object survives scene loads, so the static references to components added in Start
        // stay valid across scenes.
        DontDestroyOnLoad(this);//场景切换时，本对象不被删除

        gameStatus = Control.GAME_STATUS_INIT;//开始游戏
        
        //屏幕缩放比例      
        Graphic.SetScreenScale();

        //检测文件夹
        Resource.CheckDir();

        // Find returns null when no such object exists, and lightBallScript then stays unset.
        GameObject lightball = GameObject.Find("LightBall");
        if (lightball != null)
        {
            lightBallScript = lightball.GetComponent<LightBallScript>();
            lightBallScript.SetVisable(false);//默认不显示光球
        }
    }

    // Use this for initialization
    void Start()
    {
        //声音管理
        audioManager = gameObject.AddComponent<AudioManager>();

        //ＧＵＩ管理
        guiManager = gameObject.AddComponent<GUIManager>();

        //游戏系统管理
        gameManager = gameObject.AddComponent<GameManager>();

        //Sprite管理
        spriteManager = gameObject.AddComponent<SpriteManager>();

        //输入系统管理
        inputManager = gameObject.AddComponent<InputManager>();

        //游戏事件管理
        gameEventManager = gameObject.AddComponent<GameEventManager>();

        //主菜单管理
        menuMenuScript = gameObject.AddComponent<MainMenuScript>();

        //每日的随机奖励
        dialyRewardsScript = gameObject.AddComponent<DialyRewardsScript>();

        //道具
        itemSelectScript = gameObject.AddComponent<ItemSelectScript>();

        //排行
        rankGUIScript = gameObject.AddComponent<RankGUIScript>();

        //任务
        missionGUIScript = gameObject.AddComponent<MissionGUIScript>();

        // Start runs before the first Update, so the data manager exists and ReadData has run
        // before Update first calls CheckDataSafe.
        gameDataManager = new GameDataManager();

        gameDataManager.ReadData();//读取游戏数据

        audioManager.LoadAudio(true, gameObject);//载入声音并播放主菜单音效
        audioManager.PlayMusic();

        Resource.LoadCommonImage(true);//载入一些公共图片

        GameCenterManager.Authenticate();
    }

    // Update is called once per frame
    void Update()
    {
        // The menu is not set up on the first frame: the first Update sets DELAY, and the next one
        // runs menu Init and sets MAINMENU.
        if (gameStatus == GAME_STATUS_INIT)
        {
            gameStatus = GAME_STATUS_DELAY;
        }
        else if (gameStatus == GAME_STATUS_DELAY)
        {
            menuMenuScript.Init();
            gameStatus = GAME_STATUS_MAINMENU;
        }

        if (gameDataManager != null)
        {
            gameDataManager.CheckDataSafe();
        }

        //按下返回键的时候
        if (Input.GetKeyDown(KeyCode.Escape) && gameStatus == GAME_STATUS_MAINMENU && !guiManager.IsHaveOpenGUI() && guiManager.FindGUI(GUIDef.GUI_QUESTION) == null)
        {
            // The dialog opens only on the main menu when no other GUI is open and no question GUI
            // already exists, so repeated Escape presses do not stack exit dialogs.
            guiManager.OpenGUI(new QuestionGUI(false, true, QuestionGUI.EXIT_GAME, new ExitQuestionEvent()));
        }
    }

    /// <summary>
    /// Audio and common images are released before the quit request, and the SDK exit call runs
    /// after it.
    /// </summary>
    public static void QuitGame()
    {
        audioManager.FreeAudio();
        Resource.LoadCommonImage(false);//释放一些公共图片

        Application.Quit();

        DeviceInterface.ExitSDK();
    }

    /// <summary>
    /// Message format is type:result:value; for example "pay:1:x" with payNumber 100 adds 100
    /// diamonds, logs event 53 and shows PAY_OK, while a message that does not split into exactly
    /// three parts is ignored.
    /// </summary>
    public void DeviceCallback(string info)
    {
        Debug.Log("DeviceCallback=" + info);

        //info参数表  数据类型:返回数据:兑换结果

        string[] strarr = info.Split(':');

        if (strarr == null || strarr.Length != 3)
        {
            return;
        }
        else
        {
            Debug.Log("s1=" + strarr[0]);
            Debug.Log("s2=" + strarr[1]);
            Debug.Log("s3=" + strarr[2]);

            if (strarr[0].Equals("pay"))
            {
                if (strarr[1].Equals("1"))
                {
                    gameDataManager.AddDiamond(Control.payNumber);

                    // Only 30, 100, 170 and 330 map to analytics events, but any amount is still
                    // credited.
                    if (Control.payNumber == 30)
                    {
                        DeviceInterface.LogEvent(52);
                    }
                    else if (Control.payNumber == 100)
                    {
                        DeviceInterface.LogEvent(53);
                    }
                    else if (Control.payNumber == 170)
                    {
                        DeviceInterface.LogEvent(54);
                    }
                    else if (Control.payNumber == 330)
                    {
                        DeviceInterface.LogEvent(55);
                    }

                    //弹出提示
                    guiManager.OpenGUI(new ShowInfoGUI(false, true, ShowInfoGUI.PAY_OK, null));
                }
                else
                {
                    //弹出提示
                    guiManager.OpenGUI(new ShowInfoGUI(false, true, ShowInfoGUI.PAY_FAIL, null));
                }
            }
            else if (strarr[0].Equals("getofferpoint"))
            {
                // int.Parse throws on non-numeric text; a type of -1 means there is nothing to
                // record.
                int typeInfo = int.Parse(strarr[1]);

                if (typeInfo == -1)
                {
                    return;
                }

                int number = int.Parse(strarr[2]);

                gameDataManager.SetPoint(typeInfo, number);
            }
            else if (strarr[0].Equals("useofferpoint"))
            {
                int typeInfo = int.Parse(strarr[1]);
                // A type of -1 here means redemption failed, so the failure notice is shown
                // instead.
                if (typeInfo == -1)
                {

                    //弹出提示
                    guiManager.OpenGUI(new ShowInfoGUI(false, true, ShowInfoGUI.REVEICE_FAIL, null));

                    return;
                }

                int number = int.Parse(strarr[2]);

                // After a successful redemption, the stored point for this type is reset to zero.
                gameDataManager.SetPoint(typeInfo, 0);

                //弹出提示
                guiManager.OpenGUI(new ShowInfoGUI(false, true, ShowInfoGUI.REVEICE_OK, null));
            }
            else if (strarr[0].Equals("share"))
            {
                if (strarr[1].Equals("1"))
                {
                    // A successful share counts toward missions and logs event 101.
                    missionGUIScript.MissionCount(0, 0, true, 0);

                    DeviceInterface.LogEvent(101);
                }
                else
                {
                    // On a failed share, the result screen's buttons are shown again, but only
                    // when that screen is the current GUI.
                    IGUIBase gui = guiManager.GetCurrentGUI();
                    if (gui != null && gui.iId == GUIDef.GUI_RESULT)
                    {
                        ResultGUI resultGUI = (ResultGUI)gui;
                        if (resultGUI != null)
                        {
                            resultGUI.isShowButton = true;
                        }
                    }
                }
            }
        }
    }
}
