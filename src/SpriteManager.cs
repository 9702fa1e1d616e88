/*
 * Loads the eight cube prefabs into allCube, indexed by the CUBE_* colour constants, and creates
 * randomly rotated instances of them. It also maps a screen click to a cube by raycasting from the
 * input manager's camera and reading the hit object's name as a number.
 */
using UnityEngine;

//精灵管理，创建刷新精灵
public class SpriteManager : MonoBehaviour {
	
	//预设方块
	public GameObject[] allCube;
	//颜色类型
	public static int CUBE_RED = 0;
	public static int CUBE_GREEN = 1;
	public static int CUBE_BLUE = 2;
	public static int CUBE_YELLOW = 3;
	public static int CUBE_ORANGE = 4;
	public static int CUBE_PURPLE = 5;
	public static int CUBE_GRAY = 6;
	public static int CUBE_COLORFUL = 7;
	
	/// <summary>
	/// Seven positions from x = -3 to 3 in steps of 1, all at y 0.5 and z 0. cubeXY below uses the
	/// same X values at y 7.5.
	/// </summary>
	public static float[,] cubeXY2 = {
		{-3,	0.5f,	0}, {-2,	0.5f,	0}, {-1,	0.5f,	0}, {0,		0.5f,	0}, {1,		0.5f,	0}, {2,		0.5f,	0}, {3,		0.5f,	0}};
	public static float[,] cubeXY = {
		{-3,	7.5f,	0}, {-2,	7.5f,	0}, {-1,	7.5f,	0}, {0,		7.5f,	0}, {1,		7.5f,	0}, {2,		7.5f,	0}, {3,		7.5f,	0}};

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	//检测点中精灵
	public int HitSprite()
	{
		RaycastHit hit;

		// Casts a ray from the current mouse position through the camera, up to 1000 units.
		Ray ray = Control.inputManager.camera.ScreenPointToRay (Input.mousePosition);
		if (Physics.Raycast(ray, out hit, 1000))
		{        
			if(hit.collider.gameObject == null)
			{
				return -1;
			}

			string face = hit.collider.gameObject.name;
			// Only names shorter than 4 characters are read as an index. A longer name returns -1,
			// and a short name that is not a number makes int.Parse throw.
			if(face.Length < 4)
			{
				//类型
				int index = int.Parse(face);
				return index;
			}
		}
		
		return -1;
	}
	
	//加载精灵
	public void LoadAllCube()
	{
		// Eight slots, each filled at the index given by its colour constant, so load order does
		// not matter.
		allCube = new GameObject[8];
		allCube[CUBE_RED] = Resources.Load("RedCube", typeof(GameObject)) as GameObject;
		allCube[CUBE_GREEN] = Resources.Load("GreenCube", typeof(GameObject)) as GameObject;
		allCube[CUBE_BLUE] = Resources.Load("BlueCube", typeof(GameObject)) as GameObject;
		allCube[CUBE_YELLOW] = Resources.Load("YellowCube", typeof(GameObject)) as GameObject;
		allCube[CUBE_PURPLE] = Resources.Load("PurpleCube", typeof(GameObject)) as GameObject;
		allCube[CUBE_ORANGE] = Resources.Load("OrangeCube", typeof(GameObject)) as GameObject;
		allCube[CUBE_GRAY] = Resources.Load("GrayCube", typeof(GameObject)) as GameObject;
		allCube[CUBE_COLORFUL] = Resources.Load("ColorfulCube", typeof(GameObject)) as GameObject;
	}

	//创建精灵
	public GameObject NewCube(int type, Vector3 pos)
	{
		// Clamps type into 0..7 so the array lookup stays in range.
		if(type < 0)
		{
			type = 0;
		}
		if(type > CUBE_COLORFUL)
		{
			type = CUBE_COLORFUL;
		}
		
		float tempAngle = 0;
		// Random.Range with ints excludes the maximum, so a value in 5..9 gives 1..9 degrees and
		// 1..4 gives 350..359. Adding 180 tilts each cube within 10 degrees of 180.
		if(Random.Range(1, 10) >= 5)
		{
			tempAngle = Random.Range(1, 10);
		}
		else
		{
			tempAngle = Random.Range(350, 360);
		}
		tempAngle += 180;
		
		return Instantiate(allCube[type], pos, Quaternion.Euler(270, tempAngle, 0)) as GameObject;
	}

}
