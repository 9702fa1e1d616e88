/*
 * Runs one board of a Unity colour-matching cube game: a 12-row by 7-column grid of colour codes,
 * with -1 for empty and row 0 at the top, mirrored by a dictionary of cube sprites keyed by y *
 * SPACEH + x. A tap flood-fills the tapped cube's same-coloured group. If the group is large
 * enough it is cleared, the cubes above drop, empty columns are closed by shifting columns left,
 * and the board is then checked for any remaining pair. Each stage starts a batch of cube
 * animations through SetCubeAnimationAction and sets a flag; when SetCubeAnimationCount has
 * counted the batch down to zero it reads the flags and starts the next stage, so stages run one
 * after another. New rows are pushed in from the bottom on request, and a cube in row 0 or a board
 * with no pair ends the game with a grey-out sweep and the result dialog.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class GameManager : MonoBehaviour {
	/// <summary>
	/// Values for status; Update runs board logic only while status equals STATUS_LOOP, which
	/// InitGame sets.
	/// </summary>
	public int STATUS_INIT = 0;
	public int STATUS_LOOP = 1;
	public int STATUS_GAMEOVER = 10;

	/// <summary>
	/// Board size: SPACEH rows by SPACEW columns. Cube keys use y * SPACEH + x, which stays unique
	/// because x is always below SPACEW, itself below SPACEH; for example x = 3, y = 5 gives 63.
	/// </summary>
	public static int SPACEW = 7;
	public static int SPACEH = 12;

	public static int ITEM_CLEARV = 1;
	public static int ITEM_LINK = 2;
	public static int ITEM_TIME = 3;
	public static int ITEM_COLOR = 4;
	public static int ITEM_NUMBER = 5;
	public static int ITEM_CLEARH;
	
	/// <summary>
	/// fAppendTime is reset to this value at game start and whenever the arrow button adds rows;
	/// HandlerTimeItem raises it by 11, up to 99.
	/// </summary>
	private static int TIME = 10;
		
    private Camera mainCamera;
	
	public long gameScore = 0;
	public long currentGameScore = 0;
	public int coinsNumber = 0;
	public int lineNumber = 0;
	public bool isGameRunning;
	
	private float fAppendTime = TIME;
	private bool isCubeAnimation;
	private bool isNeedShowTips;
	private bool isAllCubeUpMove;
	private bool isAllCubeDie;
	private bool isHasCubeFall;
	private bool isHasCubeLeftMove;
	private bool isHasCubeDisappear;
	private bool isShowAddScore;
	private bool isClearColumnCube;
	private bool isClearRowCube;
	private bool isCubeChangeColor;
	private bool isReliveClear;
	private bool isClearSameColorCube;
	/** 连接基数 */
	private int cubeClearBaseNum = 3;
	/// <summary>
	/// Keys of the cubes still to be greyed out at game over, queued from the top row down;
	/// CubeDieAnimation takes one every 0.02 seconds.
	/// </summary>
	private Queue dieCubeIndexQ = new Queue();
	/// <summary>
	/// Sprite for each occupied cell, keyed by y * SPACEH + x; every move rewrites the key together
	/// with spaceData so the two stay in step.
	/// </summary>
	public Dictionary<int, SpriteObject> allCubeDict = new Dictionary<int, SpriteObject>();
	/// <summary>
	/// Indexed [row, column]; type -1 marks an empty cell, row 0 is the top, and a cube there after
	/// rows move up ends the game.
	/// </summary>
	public SpaceData[,] spaceData= new SpaceData[SPACEH, SPACEW];
	
	public bool isShowCubeBaseNumber;
	
	public int status;
	
	private ItemButton[] itemButton;
	private float offsetX;
	private float offsetY;
	private int baseClearCount;
	
	private GUIStyle pauseButtonStyle;
    private GUIStyle arrowButtonStyle;
	
	private Color baseColor;
	private Color alphaColor = new Color(1, 1, 1, 0.4f);
	
	/// <summary>
	/// Animations still outstanding in the current batch; SetCubeAnimationCount runs the follow-up
	/// stage when it reaches zero, and HandlerAppendCube waits until it is below 1.
	/// </summary>
	private int cubeAniActionNum;
	
	/// <summary>
	/// Score waiting to be shown, in chunks of 5; OnGUI adds one chunk to gameScore once the head's
	/// delay has run out.
	/// </summary>
	private Queue<AddScoreCoinsObject> addScoreQueue = new Queue<AddScoreCoinsObject>();
	private float showAddScoreTime;
	private int currentClearCount;	
	private int addScoreBit;
	
	private int itemIconMoveCount;
	private int[] itemMoveTargetX = new int[5];
	private bool[] itemMoveFinish = new bool[5];
	
	private float coinsX;
	private float coinsY;
	private float coinsW;
	private float coinsH;
	private float coinsNumX;
	private float coinsNumY;
	
	private Vector2 showCoinsTargetPos = new Vector2();
	
	private float clockX;
	private float clockY;
	private float clockW;
	private float clockH;
	private float clockNumX;
	private float clockNumY;
	
	private float pauseX;
	private float pauseY;
	private float pauseW;
	private float pauseH;
	
	private float arrowX;
	private float arrowY;
	private float arrowW;
	private float arrowH;
	
	private int reliveCount;
	
	public int tipsGUIShowCount;
	
	private int appendLineCount;
	
	/// <summary>
	/// Set after a fall finishes; Update then waits delayLeftMoveCubeCount frames before closing
	/// empty columns, and CanClick refuses taps meanwhile.
	/// </summary>
	private bool isDelayLeftMoveCube;
	private int delayLeftMoveCubeCount;
	
	private bool isShowGoodTips;
	private int goodTipsIndex;
	private float showGoodTipsTime;
	
	private bool isShowWarning;
	private float showCubeBaseNumberTime = 1;
	/// <summary>
	/// Column cursor kept between calls of HandlerLeftMoveCube. It is decremented before use, so
	/// the rightmost column, which has nothing to its right to shift, is never checked.
	/// </summary>
	private int currentIndex = SPACEW - 1;
	
	public bool isShowItem = false;
	
	/// <summary>
	/// Seconds between two cubes greyed out at game over.
	/// </summary>
	private float cubeDieAniTime = 0.02f;
	
	public bool isContinueGame;
	
	private bool isHasCoinsMove;
	private int coinsMoveCount;
	private List<CoinsMoveObj> coinsMoveObjList = new List<CoinsMoveObj>();
	private List<CoinsMoveObj> coinsMoveObjDelList = new List<CoinsMoveObj>();
	
	/// <summary>
	/// Scratch buffers reused by every search and allocated by ClearAll on first use: saveResult
	/// holds up to 50 cells to clear, findStack up to 40 cells of the group being searched. Free
	/// entries have x = -1.
	/// </summary>
	private SaveResult[] saveResult;
	private FindStack[] findStack;
	private int saveResultCount;
	private int findStackCount;
	/// <summary>
	/// Next saveResult slot for ClearSameColorCube, which fills the array in order instead of
	/// looking for x = -1.
	/// </summary>
	private int saveResultCount2;

    /// <summary>
    /// Caches the camera that GetShowCoinsPos uses to turn cube positions into screen points.
    /// </summary>
    private void Start() {
        GameObject camera = GameObject.Find("Main Camera");
        mainCamera = camera.camera;
    }

    /// <summary>
    /// Sizes and places the pause and arrow buttons from their textures scaled by Graphic.scaleX:
    /// pause sits in the top-right corner with a 4-unit margin, and the arrow is centred
    /// horizontally just below it.
    /// </summary>
    private void InitItemButton() {
        offsetX = Resource.number4Img[0].width * Graphic.scaleX; 
		offsetY = Resource.number4Img[0].height * Graphic.scaleX; 
		
        pauseButtonStyle = new GUIStyle();
		pauseButtonStyle.normal.background = Resource.pauseButtonUpImg;
		pauseButtonStyle.active.background = Resource.pauseButtonDownImg;
        pauseW = Resource.pauseButtonUpImg.width * Graphic.scaleX;
        pauseH = Resource.pauseButtonUpImg.height * Graphic.scaleX;
        pauseX = Screen.width - pauseW - 4 * Graphic.scaleX;
        pauseY = 4 * Graphic.scaleX;
		
        arrowButtonStyle = new GUIStyle();
		arrowButtonStyle.normal.background = Resource.arrowButtonUpImg;
		arrowButtonStyle.active.background = Resource.arrowButtonDownImg;
        arrowW = Resource.arrowButtonUpImg.width * Graphic.scaleX;
        arrowH = Resource.arrowButtonUpImg.height * Graphic.scaleX;
        arrowX = (Screen.width - arrowW) / 2;
        arrowY = pauseH + 10 * Graphic.scaleX;
    }

	/// <summary>
	/// Slides the five item buttons right at five item-icon widths per second. A button snaps to
	/// its target once it reaches or passes it, and itemMoveFinish makes each button count once in
	/// itemIconMoveCount, so the work stops when all five have arrived.
	/// </summary>
	private void HandlerItemIconMove() {
	   if (itemIconMoveCount < 5) {
			for (int i = 0; i < 5; i++) {
				if (itemButton[i].x >= itemMoveTargetX[i]) {
					itemButton[i].x = itemMoveTargetX[i];
					if (!itemMoveFinish[i]) {
						itemIconMoveCount++;
					}
					itemMoveFinish[i] = true;
				} else {
					itemButton[i].x += Resource.itemDownImg.width * Graphic.scaleX * 5 * Time.deltaTime;
				}
			}
		}
	}
	
	/// <summary>
	/// Runs only during play. Clicks go through CanClick first, so the pause and add-row buttons do
	/// nothing while cubes animate.
	/// </summary>
	private void OnGUI() {
		if (Control.gameStatus != Control.GAME_STATUS_LOOP) {
			return;
		}
		
        if (GUI.Button(new Rect(pauseX, pauseY, pauseW, pauseH), "", pauseButtonStyle)) {
            if (CanClick()) {
                ProcessButtonEvent(10, null);
            }
        }
		
        if (GUI.Button(new Rect(arrowX, arrowY, arrowW, arrowH), "", arrowButtonStyle)) {
            if (CanClick()) {
                ProcessButtonEvent(100, null);
            }
        }
		
		// The praise image for a large clear stays for showGoodTipsTime seconds, centred below the
		// pause button.
		if (isShowGoodTips) {
			showGoodTipsTime -= Time.deltaTime;
			if (showGoodTipsTime < 0) {
				isShowGoodTips = false;
			}
			
			float imgw = Resource.goodTipsImg[goodTipsIndex].width * Graphic.scaleX;
			float imgh = Resource.goodTipsImg[goodTipsIndex].height * Graphic.scaleX;
			float imgx = (Screen.width - imgw) / 2;
			float imgy = pauseY + pauseH + 10 * Graphic.scaleX;
			GUI.DrawTexture(new Rect(imgx, imgy, imgw, imgh), Resource.goodTipsImg[goodTipsIndex]);
		}
	   
		Graphic.DrawNumber(gameScore, 2, 8 * Graphic.scaleX, 1, Graphic.LEFT, Resource.numberImg);
		
		// AddScore enqueues one object several times, so once its 0.3 seconds run out the later
		// chunks find the delay already spent and are released one per OnGUI call; for example 80
		// points arrive as 16 steps of 5.
		if (addScoreQueue.Count > 0) {
			AddScoreCoinsObject addScoreCoins = addScoreQueue.Peek();
			addScoreCoins.delayTime -= Time.deltaTime;
			if (addScoreCoins.delayTime <= 0) {
				AddScoreCoinsObject currentAddScoreCoins = addScoreQueue.Dequeue();
				gameScore += currentAddScoreCoins.values;
			}
		}
		
		// Centres the points of the last clear on screen for 1.5 seconds, using the digit count
		// from AddScore to work out the width.
		if (isShowAddScore) {
			float tempx = (Screen.width - Resource.numberImg[0].width * addScoreBit) / 2;
			float tempy = (Screen.height - Resource.numberImg[0].height) / 2; 
		 	Graphic.DrawNumber(currentGameScore, tempx, tempy, 1, Graphic.LEFT, Resource.numberImg);
			 
			showAddScoreTime -= Time.deltaTime;
			if (showAddScoreTime <= 0) {
				isShowAddScore = false;
			}
		}
	}
	
	/// <summary>
	/// Board input, row appending and the game-over sweep run only with no dialog open and no tips
	/// countdown, so each of them pauses behind a dialog.
	/// </summary>
	private void Update() {
		if (Control.gameStatus != Control.GAME_STATUS_LOOP) {
			return;
		}
								
		if (status == STATUS_LOOP) {
			if (!Control.guiManager.IsHaveOpenGUI() && tipsGUIShowCount == 0) {
				HandlerClickCube();
				
				HandlerAppendCube();
				
				if (isAllCubeDie) {
					CubeDieAnimation();
				}
			}
		}
		// Once tipsGUIShowCount is above zero it counts up each frame and returns to zero after
		// passing 5, keeping board input blocked for those frames.
		if (tipsGUIShowCount > 0) {
			tipsGUIShowCount++;
			if (tipsGUIShowCount > 5) {
				tipsGUIShowCount = 0;
			}
		}
		// Counts down the frames set by SetCubeAnimationCount after a fall, then closes empty
		// columns.
		if (isDelayLeftMoveCube) {
			delayLeftMoveCubeCount--;
			if (delayLeftMoveCubeCount <= 0) {
				isDelayLeftMoveCube = false;
				HandlerLeftMoveCube();
			}
		}
	}
	
	/// <summary>
	/// Opens the pause dialog when the app is sent to the background mid-game, unless another
	/// dialog is already open.
	/// </summary>
	private void OnApplicationPause(bool pause) {
		if (pause) {
			if (!Control.guiManager.IsHaveOpenGUI()) {
				if (Control.gameStatus == Control.GAME_STATUS_LOOP) {
					Control.guiManager.OpenGUI(new PauseGUI(false, true));
				}
			}
		}
	}
	

	/// <summary>
	/// Maps a tap to a cube through the sprite manager's hit test. HandlerItem as shown always
	/// returns false, so each tap accepted by CanClick starts a same-colour search from that cube.
	/// </summary>
	private void HandlerClickCube() {
		if (Control.inputManager.IsClickDown()) {
		   int index = Control.spriteManager.HitSprite();
		   if (allCubeDict.ContainsKey(index)) {
			   SpriteObject so = allCubeDict[index];
			   if (CanClick() && !HandlerItem(so)) {
					ProcessSameColorCubeClear(so.indexW, so.indexH, so.type);
				}
			}
		}
	}
		
	/// <summary>
	/// Resets score, counters and the row timer, loads the cube assets and fills the board. The
	/// group size needed to clear is set to 2 here, so any two touching same-coloured cubes can be
	/// cleared.
	/// </summary>
	public void InitGame() {
	   InitItemButton();
		
		gameScore = 0;
		coinsNumber = 0;
		lineNumber = 0;
		
		Control.spriteManager.LoadAllCube();
		
		InitSpaceData();
				
		status = STATUS_LOOP;
		
		isGameRunning = true;
		
		isNeedShowTips = true;	   				
		reliveCount = 0;
		
		cubeClearBaseNum = 2;
		baseClearCount = 0;
		
		fAppendTime = TIME;
		appendLineCount = 0;
		
		isShowWarning = false;
		isShowItem = true;
	}

	/// <summary>
	/// When continuing, every cell is filled from the saved grid; otherwise rows 4 to 11 get random
	/// colours and rows 0 to 3 stay empty. Rows are visited bottom-up and delayTime grows by 0.2
	/// seconds per row, so the bottom row appears after 0.2 s and row 4 after 1.6 s. All created
	/// cubes form one batch, and the first time a batch ends SetCubeAnimationCount opens the tips
	/// dialog.
	/// </summary>
	private void InitSpaceData() {
		float delayTime = 0.2f;
		int number = 0;
		for (int y = SPACEH - 1; y >= 0; y--) {
			for (int x = 0; x < SPACEW; x++) {
				// Cells are created only once, so a later game reuses the same SpaceData objects.
				if (spaceData[y, x] == null) {
					spaceData[y, x] = new SpaceData();
				}
				
				int type;
				if (isContinueGame) {
					type = Control.gameDataManager.cubeData[y, x];
				} else {										  
					if (y > 3) {
						// Unity's integer Random.Range excludes its upper bound, hence the + 1 so
						// purple can be drawn.
						type = Random.Range(SpriteManager.CUBE_RED, SpriteManager.CUBE_PURPLE + 1);
					} else {
						type = -1;
					}
				}
				
				spaceData[y, x].type = type;
								
				if (type == -1) {
					continue;
				}
								
				SpriteObject so = InitSpriteObject(x, y, spaceData[y, x].type, true);
				CubeSpript rs = (CubeSpript) so.gameObject.GetComponent(typeof(CubeSpript));
				if (rs == null) {
					rs = (CubeSpript) so.gameObject.AddComponent(typeof(CubeSpript));
				}
				rs.SetData(CubeSpript.ACTION_APPEND, delayTime);
				number++;
			}
			delayTime = delayTime + 0.2f;
		}
		SetCubeAnimationAction(number);
		
		Control.lightBallScript.SetVisable(true);
		
		// The saved score is restored after the board is built, and the continue flag is cleared
		// so the next new game is random.
		if (isContinueGame) {
			isContinueGame = false;
			gameScore = Control.gameDataManager.currentScore;
		}
	}
			
	/// <summary>
	/// Creates a cube sprite for cell (x, y), names its GameObject after the key and registers it
	/// in allCubeDict, replacing any entry under that key. Without setpos it is parked at (1000,
	/// 1000, 1000) for the caller to place; with setpos, row 4 sits at the base height from
	/// SpriteManager.cubeXY and each row below is one unit lower.
	/// </summary>
	private SpriteObject InitSpriteObject(int x, int y, int type, bool setpos) {
		SpriteObject so = new SpriteObject();
		so.indexW = x;
		so.indexH = y;
		so.index = y * SPACEH + x;
		so.lastIndex = so.index;
		so.type = type;
		
		Vector3 pos = new Vector3(1000, 1000, 1000);
		if (setpos) {
			pos.x = SpriteManager.cubeXY[x, 0]; 
			pos.y = SpriteManager.cubeXY[x, 1] - (y - 4) * 1; 
			pos.z = SpriteManager.cubeXY[x, 2];
		}
		so.gameObject = Control.spriteManager.NewCube(so.type, pos);
		so.gameObject.name = so.index.ToString();
		CubeSpript rs = (CubeSpript) so.gameObject.GetComponent(typeof(CubeSpript));
		if (rs == null) {
			so.gameObject.AddComponent(typeof(CubeSpript));
		}
		allCubeDict[so.index] = so;
		
		return so;
	}
	
	/// <summary>
	/// Registers a data-only entry with no GameObject.
	/// </summary>
	private SpriteObject NewSpriteObject(int x, int y, int type) { 
		SpriteObject so = new SpriteObject();
		so.indexW = x;
		so.indexH = y;
		so.index = y * SPACEH + x;
		so.lastIndex = so.index;
		so.type = type;
		allCubeDict[so.index] = so;
		
		return so;
	}

 	/// <summary>
 	/// Appends one pending row only when no batch is running and no clear, column shift or delayed
 	/// shift is in progress, so queued rows arrive one at a time after the board settles.
 	/// </summary>
 	private void HandlerAppendCube() {
		if (!isGameRunning) {
			return;
		}

		if (cubeAniActionNum < 1) {
			if (!isHasCubeDisappear && !isHasCubeLeftMove && !isDelayLeftMoveCube && appendLineCount > 0) {
				appendLineCount--;
				AppendCubeLine();
			}
		}
	}
	

	
	/// <summary>
	/// Pushes every cube up one row, creates a new random row one unit below the bottom row, and
	/// animates all of them up by one unit as one batch. Rows are visited in ascending y so each
	/// cube's new key has already been vacated by the cube that moved out of it; the opposite order
	/// would overwrite sprites still waiting to move. When the batch ends, CheckGameOver looks at
	/// row 0.
	/// </summary>
	private void AppendCubeLine() {
		int number = 0;
		for (int y = 1; y < SPACEH; y++) {
			for (int x = 0; x < SPACEW; x++) {
				if (spaceData[y, x].type == -1) {
					continue;
				}
				spaceData[y - 1, x].type = spaceData[y, x].type;
				
				int oldindex = y * SPACEH + x;
				
				if (allCubeDict.ContainsKey(oldindex)) {
					SpriteObject so = allCubeDict[oldindex];
					
					so.indexW = x;
					so.indexH = y - 1;
					so.index = so.indexH * SPACEH + so.indexW;
					so.lastIndex = so.index;
					so.type = spaceData[y, x].type;
					so.gameObject.name = so.index.ToString();
					allCubeDict[so.index] = so;
					allCubeDict.Remove(oldindex);
					
					CubeSpript rs = (CubeSpript) so.gameObject.GetComponent(typeof(CubeSpript));
					if (rs != null) {
						rs.SetData(CubeSpript.ACTION_UPMOVE, 0, 1);
						number++;
					}
				}
				
			}
		}
		
		// The bottom row's colours were copied upward above, so its cells are overwritten here
		// with fresh ones.
		int index = SPACEH - 1;
		for (int x = 0; x < SPACEW; x++) {
			int type = Random.Range(SpriteManager.CUBE_RED, SpriteManager.CUBE_PURPLE + 1);
			spaceData[index, x].type = type;
			SpriteObject so = InitSpriteObject(x, index, type, false);
			Vector3 pos = new Vector3(SpriteManager.cubeXY[x, 0], SpriteManager.cubeXY[x, 1] - (index - 4) * 1 - 1, SpriteManager.cubeXY[x, 2]);
			so.gameObject.transform.position = pos;
			CubeSpript rs = (CubeSpript) so.gameObject.GetComponent(typeof(CubeSpript));
			if (rs == null) {
				rs = (CubeSpript) so.gameObject.AddComponent(typeof(CubeSpript));
			}
			rs.SetData(CubeSpript.ACTION_UPMOVE, 0, 1);
			number++;
		}
		SetCubeAnimationAction(number);
		
		isAllCubeUpMove = true;
	}
	
		

	/// <summary>
	/// Called once rows have moved up: any cube in row 0 stops play and row appending, plays the
	/// game-over sound, starts the grey-out sweep and clears the saved-game flag.
	/// </summary>
	private void CheckGameOver() {
		bool gameover = false;
		for (int x = 0; x < SPACEW; x++) {
			if (spaceData[0, x].type != -1) {
				gameover = true;
				break;
			}
		}
		if (gameover) {							 
			isGameRunning = false;
			Control.audioManager.PlaySound(AudioManager.SOUND_GAMEOVER);
			HandlerCubeDie();
			
			Control.gameDataManager.isLoadGame = false;
		}
	}
	
	/// <summary>
	/// The game also ends when no cube has a same-coloured orthogonal neighbour, which means no
	/// pair is left to clear. An empty board plays on until new rows fill it.
	/// </summary>
	private void CheckGameOver2() {
		// gameover stays true only if no occupied cell has a same-coloured neighbour in any of the
		// four directions; each pair is seen twice, once from each side.
		bool gameover = true;
		bool isEmpty = true;
		for (int y = 0; y < SPACEH; y++) {
			for (int x = 0; x < SPACEW; x++) {
				if (spaceData[y, x].type != -1) {
					isEmpty = false;
					if (x + 1 < SPACEW && spaceData[y, x + 1].type == spaceData[y, x].type) {
						gameover = false;
					}
					if (x - 1 >= 0 && spaceData[y, x - 1].type == spaceData[y, x].type) {
						gameover = false;
					}
					if (y + 1 < SPACEH && spaceData[y + 1, x].type == spaceData[y, x].type) {
						gameover = false;
					}
					if (y - 1 >= 0 && spaceData[y - 1, x].type == spaceData[y, x].type) {
						gameover = false;
					}
				}
			}
		}
		
		if (gameover && !isEmpty) {							 
			isGameRunning = false;
			Control.audioManager.PlaySound(AudioManager.SOUND_GAMEOVER);
			HandlerCubeDie();
			
			Control.gameDataManager.isLoadGame = false;
		}
	}
	
	/// <summary>
	/// Orders cleared cells with the larger y, lower on screen, first; for example rows 3, 9 and 5
	/// sort as 9, 5, 3. Cells in the same row compare equal, and List.Sort does not keep their
	/// order.
	/// </summary>
	public class XYSort : System.IComparable {
		public XYSort(int x, int y) {
			this.x = x;
			this.y = y;
		}
		
		public int x {
			get; set;
		}
		
		public int y {
			get; set;
		}
		
		public int CompareTo(object obj) {
			int i = 0;
			XYSort other = (XYSort) obj;
			if (this.y < other.y) {
				i = 1;
			} else if (this.y > other.y) {
				i = -1;
			}
			return i;
		}
	}
	
	/// <summary>
	/// Drops cubes into the holes left by the last clear. Cleared cells come from saveResult
	/// entries with y != -1 and are handled lowest first; every cube above each one moves down onto
	/// the first occupied cell beneath it. Example: in a column whose row 11 was cleared, the cube
	/// at row 10 goes to 11, then the cube at row 9 finds 10 empty and 11 full and stops at 10. If
	/// nothing moves, it goes straight on to closing empty columns.
	/// </summary>
	private void HandlerCubeFall() {		   
		List<XYSort> oldXY = new List<XYSort>();
		for (int i = 0; i < saveResult.Length; i++) {
			int x = saveResult[i].x;
			int y = saveResult[i].y;
			
			if (y != -1) {
				oldXY.Add(new XYSort(x, y));
			}
		}
		
		oldXY.Sort();
		
		int moveNumber = 0;
		foreach (XYSort xy in oldXY) {
			int y = xy.y;
			int x = xy.x;
				
			for (int i = y - 1; i >= 0; i--) {
				if (spaceData[i, x].type != -1) {
					for (int j = i + 1; j < SPACEH; j++) {
						if (spaceData[j, x].type != -1) {
							if (spaceData[j - 1, x].type == -1) {
								SetFallCube(x, i, j - 1);
								moveNumber++;
							}
							break;
						} else {
							// When the cell below is empty and the column's bottom cell is empty
							// too, the cube drops straight to the bottom row.
							if (spaceData[SPACEH - 1, x].type == -1) {
								SetFallCube(x, i, SPACEH - 1);
								moveNumber++;
								break;
							}
						}
					}
				}
			}
		}
		oldXY.Clear();
		oldXY = null;
		
		if (moveNumber > 0) {
			SetCubeAnimationAction(moveNumber);
			isHasCubeFall = true;
		} else {
			HandlerLeftMoveCube();
		}
	}
	
	
	/// <summary>
	/// Moves one cube down a column in both spaceData and allCubeDict and starts its fall animation
	/// over the number of rows dropped; the new key is written before the old one is removed.
	/// </summary>
	private void SetFallCube(int x, int oldy, int newy) {
		spaceData[newy, x].type = spaceData[oldy, x].type;
		spaceData[oldy, x].type = -1;
		
		int oldindex = oldy * SPACEH + x;
		int newindex = newy * SPACEH + x;
		if (allCubeDict.ContainsKey(oldindex)) {
			SpriteObject so = allCubeDict[oldindex];
			allCubeDict[newindex] = so;
			allCubeDict.Remove(oldindex);
			
			so.index = newindex;						   
			so.indexW = x;
			so.indexH = newy;
			so.gameObject.name = newindex.ToString();
			CubeSpript rs = (CubeSpript) so.gameObject.GetComponent(typeof(CubeSpript));
			if (rs != null) {
				rs.SetData(CubeSpript.ACTION_FALL, 1, Mathf.Abs(newy - oldy) * 1);
			}
		}
	}
	
	
	/// <summary>
	/// Closes empty columns one per call: the cursor moves left until it finds a fully empty column
	/// with cubes to its right, every cube right of it shifts one column left as one batch, and the
	/// method returns; when that batch ends, SetCubeAnimationCount calls it again to continue from
	/// the next column. Once the cursor passes column 0 it resets and the no-pair check runs.
	/// Example: with column 3 empty, the calls check 5, 4 and 3, shift columns 4 to 6 into 3 to 5,
	/// and then check 2, 1 and 0 and finish.
	/// </summary>
	private void HandlerLeftMoveCube() {					  
		do {
			currentIndex--;
			if (currentIndex < 0) {
				currentIndex = SPACEW - 1;
				CheckGameOver2();
				break;
			} else {
				int number = 0;
				for (int y = 0; y < SPACEH; y++) {
					if (spaceData[y, currentIndex].type == -1) {
						number++;
					}
				}
				// An empty column with nothing to its right gives number 0, and the search carries
				// on to the next column.
				if (number >= SPACEH) {
					number = 0;
					for (int x = currentIndex + 1; x < SPACEW; x++) {
						for (int y = 0; y < SPACEH; y++) {
							if (spaceData[y, x].type == -1) {
								continue;
							}
							number++;
							// Columns are shifted from left to right so each target column has
							// just been emptied.
							SetLeftMoveCube(y, x, x - 1);
						}
					}
					if (number > 0) {
						SetCubeAnimationAction(number);
						isHasCubeLeftMove = true;
						break;
					}
				}
			}
		} while (currentIndex >= 0);				 
	}
	
	
	/// <summary>
	/// Moves one cube along its row in both spaceData and allCubeDict and starts its left-move
	/// animation over the column distance.
	/// </summary>
	private void SetLeftMoveCube(int y, int oldx, int newx) {
		spaceData[y, newx].type = spaceData[y, oldx].type;
		spaceData[y, oldx].type = -1;
		
		int oldindex = y * SPACEH + oldx;
		int newindex = y * SPACEH + newx;
		if (allCubeDict.ContainsKey(oldindex)) {
			SpriteObject so = allCubeDict[oldindex];
			allCubeDict[newindex] = so;
			allCubeDict.Remove(oldindex);
			
			so.index = newindex;						   
			so.indexW = newx;						
			so.indexH = y;
			so.gameObject.name = newindex.ToString();
			CubeSpript rs = (CubeSpript) so.gameObject.GetComponent(typeof(CubeSpript));
			if (rs != null) {
				rs.SetData(CubeSpript.ACTION_LEFTMOVE, 1, Mathf.Abs(newx - oldx) * 1);
			}
		}
	}
	
	/// <summary>
	/// Empties a cell and drops its sprite from the dictionary; the GameObject itself is handed to
	/// the die animation.
	/// </summary>
	private void ClearCube(int x, int y) {		 
		int index = y * SPACEH + x;
		if (allCubeDict.ContainsKey(index)) {
			SpriteObject so = allCubeDict[index];		
			spaceData[y, x].type = -1;
			allCubeDict.Remove(index);
			CubeSpript rs = (CubeSpript) so.gameObject.GetComponent(typeof(CubeSpript));
			if (rs != null) {
				rs.SetData(CubeSpript.ACTION_DIE, 0);
			}
		}
	}
	
	/// <summary>
	/// Same as ClearCube but with a chosen animation action; returns whether the cell held a
	/// registered cube.
	/// </summary>
	private bool ClearLineCube(int x, int y, int status) {		 
		int index = y * SPACEH + x;
		if (allCubeDict.ContainsKey(index)) {
			SpriteObject so = allCubeDict[index];		
			spaceData[y, x].type = -1;
			allCubeDict.Remove(index);
			CubeSpript rs = (CubeSpript) so.gameObject.GetComponent(typeof(CubeSpript));
			if (rs != null) {
				rs.SetData(status, 0);
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Clears every cube in row index and records each cleared cell at saveResult[x], so
	/// HandlerCubeFall can drop the cubes above once the animations end.
	/// </summary>
	private void ClearLineCube1(int index) {
	   ClearAll();
	   int number = 0;
	   for (int x = 0; x < SPACEW; x++) {
		   if (ClearLineCube(x, index, CubeSpript.ACTION_CLEAR_COLUMN)) {
				number++;
				saveResult[x].x = x;
				saveResult[x].y = index;
			}
	   }
	   if (number > 0) {
		   SetCubeAnimationAction(number);
		   isClearColumnCube = true;
	   }
	}
	
	/// <summary>
	/// Clears every cube in column index; when they finish, HandlerLeftMoveCube closes the gap.
	/// </summary>
	private void ClearLineCube2(int index) {
		int number = 0;
		for (int y = 0; y < SPACEH; y++) {
			if (ClearLineCube(index, y, CubeSpript.ACTION_CLEAR_ROW)) {
				number++;
			}
		}
		if (number > 0) {
			SetCubeAnimationAction(number);
			isClearRowCube = true;
		}
	}
	
	/// <summary>
	/// Clears every cube of one colour and records each of its cells in saveResult, so
	/// HandlerCubeFall can fill the holes once the animations end.
	/// </summary>
	private void ClearSameColorCube(int color) {
		Logger.i("923", "GameManager", "ClearSameColorCube=" + color);
		ClearAll();
		saveResultCount2 = 0;
		int number = 0;
		for (int y = 0; y < SPACEH; y++) {
			for (int x = 0; x < SPACEW; x++) {
				if (spaceData[y, x].type != color) {
					continue;
				}
				int index = y * SPACEH + x;
				if (allCubeDict.ContainsKey(index)) {
					SpriteObject so = allCubeDict[index];		
					spaceData[y, x].type = -1;
					allCubeDict.Remove(index);
					CubeSpript rs = (CubeSpript) so.gameObject.GetComponent(typeof(CubeSpript));
					if (rs != null) {
						rs.SetData(CubeSpript.ACTION_CLEAR_SAME_COLOR, 0);
						number++;
					}
				}
				AddSaveResult(x, y, color);
			}
		}
		
		if (number > 0) {
			SetCubeAnimationAction(number);
		   isClearSameColorCube = true;
		}
	}
	
	/// <summary>
	/// Wipes the board, destroys every cube GameObject at once without animation, and resets the
	/// item counts.
	/// </summary>
	public void ClearAllCube() {
		for (int y = 0; y < SPACEH; y++) {
			for (int x = 0; x < SPACEW; x++) {
				spaceData[y, x].type = -1;
			}
		}

		foreach (SpriteObject so in allCubeDict.Values) {
			Destroy(so.gameObject);
		}
		allCubeDict.Clear();
		
		Control.itemSelectScript.ResetItemNumber();
	}
	
	/// <summary>
	/// Copies the grid's colour codes and the score into the game data manager, marks a saved game
	/// as available and writes it out; InitSpaceData reads the same grid when isContinueGame is
	/// set.
	/// </summary>
	public void SaveGame() {
		for (int y = 0; y < SPACEH; y++) {
			for (int x = 0; x < SPACEW; x++) {
				Control.gameDataManager.cubeData[y, x] = -1;
				Control.gameDataManager.cubeData[y, x] = spaceData[y, x].type;
			}
		}
		Control.gameDataManager.isLoadGame = true;
		Control.gameDataManager.currentScore = gameScore;
		
		Control.gameDataManager.SaveData(false);
	}
		
	/// <summary>
	/// One chunk of pending score; values is added to gameScore once delayTime has run out.
	/// </summary>
	public class AddScoreCoinsObject {
		public int type;
		public float delayTime;
		public int values;
		public Vector2 pos;
	} 
	
	/// <summary>
	/// Queues score in steps of 5; a clear of n cubes scores n * n * 5, so 4 cubes give 80 points
	/// as 16 steps. Zero or negative scores are ignored, and any remainder below 5 is lost to the
	/// integer division.
	/// </summary>
	private void AddScore(int score) {
	 	if (score <= 0) {
			return;
		}
		
		AddScoreCoinsObject asco = new AddScoreCoinsObject();
		asco.type = 1;
		asco.delayTime = 0.3f;
		asco.values = 5;
		int cnt = score / 5;
		for (int i = 0; i < cnt; i++) {
			addScoreQueue.Enqueue(asco);
		}
		isShowAddScore = true;
		showAddScoreTime = 1.5f;
		currentGameScore = score;
		addScoreBit = Utils.GetNumberCount(score);
	}
	
	
	/// <summary>
	/// For clears of fewer than 5 cubes, drops any coin flights collected by GetShowCoinsPos.
	/// </summary>
	private void AddCoins(int num) {
		if (num < 5) {
			coinsMoveCount = 0;
			coinsMoveObjList.Clear();
			return;
		}
		
	}
	
	/// <summary>
	/// Starts a coin flight from the cube's screen position to the coin counter, so it must run
	/// before ClearCube removes the cube from allCubeDict. Screen y is flipped because
	/// WorldToScreenPoint counts from the bottom while GUI counts from the top.
	/// </summary>
	private void GetShowCoinsPos(int x, int y) {
		Logger.i("1027", "GameManager", "GetShowCoinsPos");
		int index = y * SPACEH + x;
		if (allCubeDict.ContainsKey(index)) {
			SpriteObject so = allCubeDict[index];
			Vector3 p = mainCamera.WorldToScreenPoint(so.gameObject.transform.position);
			Vector2 showpos = new Vector2(p.x, Screen.height - p.y);
			Vector2 coinspos = new Vector2(coinsX, coinsY);
			CoinsMoveObj tempcmo = new CoinsMoveObj(showpos, coinspos);
			coinsMoveObjList.Add(tempcmo);
			coinsMoveCount++;
		}
	}
	
	public class CoinsMoveObj {
		public Vector2 movev;
		public Vector2 endv;
		public CoinsMoveObj(Vector2 movev, Vector2 endv) {
			this.movev = movev;
			this.endv = endv;
		}
	}
	
	/// <summary>
	/// Moves each coin toward its target at 400 scaled pixels per second and draws it; within 8
	/// scaled pixels it counts as collected. Finished coins are removed after the loop, because
	/// removing from a List inside its own foreach throws.
	/// </summary>
	private void HandlerCoinsMove() {
		if (isHasCoinsMove && coinsMoveCount > 0) {
			foreach (CoinsMoveObj cmo in coinsMoveObjList) {
				Vector2 tempv = cmo.endv - cmo.movev;
				tempv = tempv.normalized;
				tempv *= 400 * Graphic.scaleX * Time.deltaTime;
				cmo.movev += tempv;
				GUI.DrawTexture(new Rect(cmo.movev.x, cmo.movev.y, coinsW, coinsH), Resource.coinsImg);
				if (Vector2.Distance(cmo.movev, cmo.endv) < 8 * Graphic.scaleX) {
					coinsNumber++;
					coinsMoveCount--;
					coinsMoveObjDelList.Add(cmo);
					Control.audioManager.PlaySound(AudioManager.SOUND_COINS);
				}
			}
			
			foreach(CoinsMoveObj cmo in coinsMoveObjDelList) {
				coinsMoveObjList.Remove(cmo);
			}
			coinsMoveObjDelList.Clear();
			if (coinsMoveCount < 1) {
				coinsMoveCount = 0;
				isHasCoinsMove = false;
			}
		}
	}
	
	/// <summary>
	/// The row count goes to the mission tracker and the score upload at game over.
	/// </summary>
	private void AddLine() {
		lineNumber++;
	}
	
	/// <summary>
	/// Taps are refused while an animation or the delayed column shift runs, or while any dialog
	/// is open.
	/// </summary>
	private bool CanClick() {
		if (isCubeAnimation || isDelayLeftMoveCube) {
			return false;
		}
		
		if (Control.guiManager.IsHaveOpenGUI()) {
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Dispatches a button code: 4 and 5 use items, 10 opens the pause dialog, and 100 queues two
	/// new rows, resets the row timer and counts one line.
	/// </summary>
	private void ProcessButtonEvent(int type, SpriteObject so) {
		if (Control.guiManager.IsHaveOpenGUI()) {
			return; 
		}
		if (type == 4) {
			HandlerTimeItem();
		} else if (type == 5) {
			HandlerChangeColorItem();
		} else if (type == 10) {
			DeviceInterface.LogEvent(41);
			Control.audioManager.PlaySound(AudioManager.SOUND_MENU);
			Control.guiManager.OpenGUI(new PauseGUI(false, true));
		} else if (type == 100) {
			fAppendTime = TIME;
			isShowWarning = false;
			appendLineCount = 2;
			AddLine();
			Control.audioManager.PlaySound(AudioManager.SOUND_APPEND);
		}
	}
	
	/// <summary>
	/// Plays the button sound and reports the tap as not an item, so the caller goes on to the
	/// colour search.
	/// </summary>
	private bool HandlerItem(SpriteObject so) {
		Logger.i("1118", "GameManager", "HandlerItem---type=" + so.type);
		Control.audioManager.PlaySound(AudioManager.SOUND_BUTTON);
		return false;
	}

	/// <summary>
	/// Spends one item from slot 3 to add 11 seconds to fAppendTime, capped at 99; with no items
	/// left only the sound plays.
	/// </summary>
	private void HandlerTimeItem() {
		Control.audioManager.PlaySound(AudioManager.SOUND_BUTTON);
		if (itemButton[3].number > 0) {
			fAppendTime += 11;
			if (fAppendTime > 99) {
				fAppendTime = 99;
			}
			
			itemButton[3].number--;
		}
	}
		
	/// <summary>
	/// Spends one item from slot 4 to give every cube a new random colour. Each cube is destroyed
	/// and recreated hidden, then revealed by its change-type animation after 0.2 seconds. The
	/// dictionary is indexed directly, so every occupied cell must have a sprite under its key.
	/// </summary>
	private void HandlerChangeColorItem() {
		Control.audioManager.PlaySound(AudioManager.SOUND_BUTTON);
		if (itemButton[4].number < 1) {
			return;
		}
		itemButton[4].number--;
		
		int number = 0;
		for (int y = 0; y < SPACEH; y++) {
			for (int x = 0; x < SPACEW; x++) {
				if (spaceData[y, x].type != -1) {
					int index = y * SPACEH + x;
					SpriteObject so = allCubeDict[index];
					Destroy(so.gameObject);
					allCubeDict.Remove(index);
					
					spaceData[y, x].type = Random.Range(SpriteManager.CUBE_RED, SpriteManager.CUBE_PURPLE + 1);
					SpriteObject newso = InitSpriteObject(x, y, spaceData[y, x].type, true);
					newso.gameObject.renderer.enabled = false;
					
					CubeSpript rs = (CubeSpript) newso.gameObject.GetComponent(typeof(CubeSpript));
					if (rs != null) {
						rs.SetData(CubeSpript.ACTION_CHANGETYPE, 0.2f);
						number++;
					}
				}
			}
		}
		
		if (number > 0) {
			SetCubeAnimationAction(number);
			isCubeChangeColor = true;
			Control.audioManager.PlaySound(AudioManager.SOUND_CLEARLINE);
		}
	}
	
	/// <summary>
	/// Clears the top half of the board (rows 0 to 5). The game resumes once those animations
	/// finish, or at once when those rows are already empty.
	/// </summary>
	public void HandlerRelive() {
		Logger.i("1218", "GameManager", "HandlerRelive");
	 
		int number = 0;
		for (int y = 0; y < SPACEH / 2; y++) {
			for (int x = 0; x < SPACEW; x++) {
				// Cubes leave allCubeDict at once; their GameObjects are handed to the
				// relive-clear animation.
				if (spaceData[y, x].type != -1) {
					int index = y * SPACEH + x;
					SpriteObject so = allCubeDict[index];
					allCubeDict.Remove(index);
					
					spaceData[y, x].type = -1;
					CubeSpript rs = (CubeSpript) so.gameObject.GetComponent(typeof(CubeSpript));
					if (rs != null) {
						rs.SetData(CubeSpript.ACTION_RELIVE_CLEAR, 0);
						number++;
					}
				}
			}
		}
		
		if (number > 0) {
			SetCubeAnimationAction(number);
			isReliveClear = true;
			Control.audioManager.PlaySound(AudioManager.SOUND_CLEARLINE);
		} else {
			isGameRunning = true;
		}
	}
	
	/// <summary>
	/// Starts the game-over sweep: queues the key of every occupied cell from the top row down and
	/// opens one batch of that size, which CubeDieAnimation counts off itself. On an empty board
	/// nothing is queued and isAllCubeDie stays false.
	/// </summary>
	public void HandlerCubeDie() {
		Logger.i("1218", "GameManager", "HandlerCubeDie");
		dieCubeIndexQ.Clear();
		
		int number = 0;
		for (int y = 0; y < SPACEH; y++) {
			for (int x = 0; x < SPACEW; x++) {
				if (spaceData[y, x].type != -1) {
					int index = y * SPACEH + x;
					dieCubeIndexQ.Enqueue(index);
					number++;
				}
			}
		}
		
		if (number > 0) {
			SetCubeAnimationAction(number);
			isAllCubeDie = true;
		}
	} 

	/// <summary>
	/// Called each frame from Update while isAllCubeDie is set. Every 0.02 seconds it swaps one
	/// queued cube for a grey one with the same position, rotation and name and counts it off the
	/// batch. When the queue is empty it records the mission and score, shows the ads and opens the
	/// result dialog, and only then returns true.
	/// </summary>
	private bool CubeDieAnimation() {
		if (dieCubeIndexQ.Count < 1) {
			isAllCubeDie = false;
			Control.audioManager.PlaySound(AudioManager.SOUND_RESULT);
			Control.missionGUIScript.MissionCount(gameScore, lineNumber, false, 0);
			Control.gameDataManager.UploadPoint(gameScore, lineNumber);
			DeviceInterface.ShowAD(0);
			DeviceInterface.ShowAD(1);
			Control.guiManager.OpenGUI(new ResultGUI(false, true));
	   		return true;
		}

		cubeDieAniTime -= Time.deltaTime;
		if (cubeDieAniTime <= 0) {
			cubeDieAniTime = 0.02f;
			int index = (int) dieCubeIndexQ.Dequeue();
			if (allCubeDict.ContainsKey(index)) {										
				SpriteObject so = allCubeDict[index];
				Vector3 pos = so.gameObject.transform.position;
				Quaternion dir = so.gameObject.transform.rotation;
				string oldname = so.gameObject.name;
				Destroy(so.gameObject);
				
				so.gameObject = Control.spriteManager.NewCube(SpriteManager.CUBE_GRAY, pos);
				so.gameObject.name = oldname;
				so.gameObject.transform.rotation = dir;
				
				SetCubeAnimationCount();
			}
		}

		return false;
	}
	
	
	
	/// <summary>
	/// Starts a batch of count animations; count replaces any batch still running rather than
	/// adding to it.
	/// </summary>
	private void SetCubeAnimationAction(int count) {
		cubeAniActionNum = count;
		isCubeAnimation = true;
	}
	
	/// <summary>
	/// Counts one finished animation. At zero it allows taps again and starts the next stage for
	/// each flag set: tips on the first settle, the game-over check after rows move up, delayed
	/// column closing after a fall, more closing after a shift, scoring and falling after a group
	/// clear, falling after a row or colour clear, closing after a column clear, and resuming after
	/// a relive.
	/// </summary>
	public void SetCubeAnimationCount() {
		cubeAniActionNum--;
		if (cubeAniActionNum < 1) {
			cubeAniActionNum = 0;
			isCubeAnimation = false;
			
			if (isNeedShowTips) {
				isNeedShowTips = false;
				Control.guiManager.OpenGUI(new TipsGUI(false, true));
			}
			
			if (isAllCubeUpMove) {
				isAllCubeUpMove = false;
				CheckGameOver();
			}
			
			if (isHasCubeFall) {
				isHasCubeFall = false;
				Control.audioManager.PlaySound(AudioManager.SOUND_CUBEFALL);
				// Column closing is left to Update, which waits two frames before running it.
				isDelayLeftMoveCube = true;
				delayLeftMoveCubeCount = 2;
			}
		   
			if (isHasCubeLeftMove) {
				isHasCubeLeftMove = false;
				Control.audioManager.PlaySound(AudioManager.SOUND_CUBEFALL);
				HandlerLeftMoveCube();
			}
			
			if (isHasCubeDisappear) {
				isHasCubeDisappear = false;
				// Score grows with the square of the group size: 3 cubes give 45, 6 give 180.
				AddScore(currentClearCount * currentClearCount * 5);
				AddCoins(currentClearCount);
				HandlerCubeFall();
			}
			
			if (isClearColumnCube) {
				isClearColumnCube = false;
				HandlerCubeFall(); 
			}
			
			if (isClearRowCube) {
				isClearRowCube = false;
				HandlerLeftMoveCube();
			}
			
			if (isCubeChangeColor) {
				isCubeChangeColor = false;
			}
			
			if (isReliveClear) {
				isReliveClear = false;
				isGameRunning = true;
			}
			
			if (isClearSameColorCube) {
				isClearSameColorCube = false;
				HandlerCubeFall();
			}
		}
	}

	/// <summary>
	/// Adds neighbour (x, y) to the search when it is on the board, unmarked, and either the
	/// searched colour or CUBE_COLORFUL; marking it ensures it is added only once.
	/// </summary>
	private void FindSameColorPearl(int x, int y, int color) {
		if ((x < 0) || (x >= SPACEW)) {
			return;
		}
		if ((y < 0) || (y >= SPACEH)) {
			return;
		}

		if (spaceData[y, x].type != color && spaceData[y, x].type != SpriteManager.CUBE_COLORFUL) {
			return;
		}
		
		if (spaceData[y, x].isMark) {
			return;
		}
		spaceData[y, x].isMark = true;

		findStack[findStackCount].y = y;
		findStack[findStackCount].x = x;
		findStack[findStackCount].type = color;
		findStackCount++;
	}

	/// <summary>
	/// Breadth-first search over findStack from the tapped cell: entries are read in order and
	/// their four neighbours appended, until an entry with x = -1, which ClearAll leaves in every
	/// unused slot. If the group reaches cubeClearBaseNum, each found cell goes into the first free
	/// saveResult slot and is counted in saveResultCount. findStack is then reset to -1 for the
	/// next search.
	/// </summary>
	private void KillSameColorPearls(int xx, int yy, int color) {
		findStackCount = 1;
		findStack[0].x = xx;
		findStack[0].y = yy;
		findStack[0].type = color;
		spaceData[yy, xx].isMark = true;
		int i = 0;

		while (findStack[i].x != -1) {
			int thisX = findStack[i].x;
			int thisY = findStack[i].y;
			FindSameColorPearl(thisX - 1, thisY, color);
			FindSameColorPearl(thisX + 1, thisY, color);
			FindSameColorPearl(thisX, thisY - 1, color);
			FindSameColorPearl(thisX, thisY + 1, color);
			i++;
		}
		
		//标记查找结果
		if (findStackCount >= cubeClearBaseNum) {
			for (int m = 0; m < findStack.Length; m++) {
				if (findStack[m].x != -1) {
					for (int k = 0; k < saveResult.Length; k++) {
						if (saveResult[k].x == -1) {
							saveResult[k].x = findStack[m].x;
							saveResult[k].y = findStack[m].y;
							saveResult[k].type = findStack[m].type;
							saveResultCount++;
							break;
						}
					}
				}
			}
		}
		
		for (int k = 0; k < findStack.Length; k++) {
			findStack[k].x = -1;
			findStack[k].y = -1;
		}
	}
	
	/// <summary>
	/// One search entry; type holds the colour being searched.
	/// </summary>
	public class FindStack {
		public int x;
		public int y;
		public int type;
	}
	
	/// <summary>
	/// A cell chosen for clearing; x = -1 marks a free slot.
	/// </summary>
	public class SaveResult {
		public int x;
		public int y;
		public int type;
		public bool isMark;
	}
	
	/// <summary>
	/// State of one board cell: type is the colour code or -1, and isMark flags cells already
	/// reached by the current search.
	/// </summary>
	public class SpaceData {
		public int x;
		public int y;
		public int type;
		public bool isMark;
	}
	
	/// <summary>
	/// Handles a tap at (x, y): resets the buffers, searches the group and, if it is large enough,
	/// clears it as one batch whose end triggers scoring and falling. Clears of 5 or more also send
	/// coins flying and count for missions; 5 to 7 cubes show praise image 0, 8 to 9 image 1, and
	/// 10 or more image 2, each for two seconds. Returns whether anything was cleared.
	/// </summary>
	private bool ProcessSameColorCubeClear(int x, int y, int type) {
		bool bool1 = false;
		saveResultCount = 0;
		this.ClearAll();
		if ((x != -1) && (y != -1)) {
			KillSameColorPearls(x, y, type);
		} else {
			return bool1;
		}
		currentClearCount = 0;
		if (saveResultCount >= cubeClearBaseNum) {
			bool1 = true;

			for (int i = 0; i < saveResult.Length; i++) {
				if (saveResult[i].x > -1) {
					// The coin flight comes first because it needs the sprite that ClearCube
					// removes.
					GetShowCoinsPos(saveResult[i].x, saveResult[i].y);
					ClearCube(saveResult[i].x, saveResult[i].y);
					currentClearCount++;
				}
			}

			SetCubeAnimationAction(currentClearCount);

			isHasCubeDisappear = true;
			
			if (currentClearCount >= 5) {
				isHasCoinsMove = true;
				Control.audioManager.PlaySound(AudioManager.SOUND_GETCOINS);
				Control.missionGUIScript.MissionCount(0, 0, false, currentClearCount);
			} else {
				coinsMoveCount = 0;
				coinsMoveObjList.Clear();
			}
			
			Control.audioManager.PlaySound(AudioManager.SOUND_REPLACE);
			
			bool goodtips = false;
			if (currentClearCount >= 5 && currentClearCount <= 7) {
				goodtips = true;
				goodTipsIndex = 0;
			} else if (currentClearCount >= 8 && currentClearCount <= 9) {
				goodtips = true;
				goodTipsIndex = 1;
			} else if (currentClearCount >= 10) {
				goodtips = true;
				goodTipsIndex = 2;
			}
			
			if(goodtips) {
				isShowGoodTips = true;
				showGoodTipsTime = 2;
			}
		}
		return bool1;
	}
					
	/// <summary>
	/// Allocates the search buffers on first use and resets them for a new search: every mark is
	/// cleared and every findStack and saveResult slot set to x = y = -1. Without the reset,
	/// FindSameColorPearl would stop at cells marked by the last search.
	/// </summary>
	private void ClearAll() {
		if (saveResult == null) {
			saveResult = new SaveResult[50];
			for (int i = 0; i < saveResult.Length; i++) {
				saveResult[i] = new SaveResult();
			}
		}
		
		if (findStack == null) {
			findStack = new FindStack[40];
			for (int i = 0; i < findStack.Length; i++) {
				findStack[i] = new FindStack();
			}
		}
		
		for (int i = 0; i < SPACEH; i++) {
			for (int j = 0; j < SPACEW; j++) {
				spaceData[i, j].isMark = false;
			}
		}
		
		for (int i = 0; i < findStack.Length; i++) {
			findStack[i].y = -1;
			findStack[i].x = -1;
		}
		
		for (int i = 0; i < saveResult.Length; i++) {
			saveResult[i].x = -1;
			saveResult[i].y = -1;
		}
	}	
	
	/// <summary>
	/// Appends a cell at saveResultCount2, the counter that ClearSameColorCube resets to zero.
	/// </summary>
	private void AddSaveResult(int x, int y, int type) {
		saveResult[saveResultCount2].x = x;
		saveResult[saveResultCount2].y = y;
		saveResult[saveResultCount2].type = type;
		saveResultCount2++;
	}
}
