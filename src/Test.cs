/*
 * Scratch scene driver with three OnGUI buttons that spawn tagged cube primitives and slide them
 * upward. The up button adds a row of eight cubes, snapshots every cube-tagged object and sets
 * isrun. Update then raises those cubes 0.05 units per frame until they have moved 1 unit. The
 * fire button spawns eight more cubes at y = -3.
 */
using UnityEngine;

public class Test : MonoBehaviour {
	GameObject cube;
	GameObject test;
	
	GameObject [] allCube;
	/// <summary>
	/// Set by the up button and cleared by CubeMoveUp after one unit of travel.
	/// </summary>
	bool isrun=false;
	
	float moveLength=0;
	void Start () {
		
	}
	
	void Update () {
		if(isrun){
			CubeMoveUp();
		}
	}
	
	

	void OnGUI(){
	 
		if(GUI.Button(new Rect(0,0,100,100), "start")){
			
			
		}
			
		
		
		if(GUI.Button(new Rect(110,0,100,100), "up")){
			NewBottomLine();
			FindCube();
			isrun=true;
		}
		
		if(GUI.Button(new Rect(210,0,100,100), "fire")){
			NewGameObject(new Vector3(0, -3,0), GetAngle());
			NewGameObject(new Vector3(1, -3,0), GetAngle());
			NewGameObject(new Vector3(2, -3,0), GetAngle());
			NewGameObject(new Vector3(3, -3,0), GetAngle());
			
			NewGameObject(new Vector3(-1, -3,0), GetAngle());
			NewGameObject(new Vector3(-2, -3,0), GetAngle());
			NewGameObject(new Vector3(-3, -3,0), GetAngle());
			NewGameObject(new Vector3(-4, -3,0), GetAngle());
		}
		
	}
	
	void NewGameObject(Vector3 pos, float angle)
	{
		GameObject temp=GameObject.CreatePrimitive(PrimitiveType.Cube);
		
		temp.transform.position = pos;
		// The tag is how FindCube finds these cubes later.
		temp.tag = "cube";
		temp.transform.rotation = Quaternion.Euler(0,angle,0);
		// A default Rigidbody uses gravity, so every spawned cube falls unless something holds it.
		SetData(temp.AddComponent<Rigidbody>());		
	}
	
	void SetData(Rigidbody rb)
	{
	}
	
	void FindCube(){
		// Called after NewBottomLine, so the new row is in the snapshot; cubes spawned later are
		// not moved.
		allCube=GameObject.FindGameObjectsWithTag("cube");
	}
	
	void CubeMoveUp(){
		for(int i=0;i<allCube.Length;i++){
			// Movement is per frame, not per second, so the climb speed depends on the frame rate.
			allCube[i].transform.position+=new Vector3(0, 0.05f, 0);
		}
		
		moveLength+=0.05f;
		
		// After about 20 frames the total reaches 1, and the counter resets for the next press.
		if(moveLength>=1){
			moveLength=0;
			isrun=false;
		}
	}
	
	void NewBottomLine()
	{
		NewGameObject(new Vector3(0, -11.72939f,0), GetAngle());
		NewGameObject(new Vector3(1, -11.72939f,0), GetAngle());
		NewGameObject(new Vector3(2, -11.72939f,0),  GetAngle());
		NewGameObject(new Vector3(3, -11.72939f,0), GetAngle());
		
		NewGameObject(new Vector3(-1, -11.72939f,0), GetAngle());
		NewGameObject(new Vector3(-2, -11.72939f,0), GetAngle());
		NewGameObject(new Vector3(-3, -11.72939f,0), GetAngle());
		NewGameObject(new Vector3(-4, -11.72939f,0), GetAngle());
	}
	
	float GetAngle()
	{
		// Integer Random.Range excludes its maximum, so angle is 10 to 19 and the roll is 1 to 9;
		// a roll above 5 flips the angle to 341–350.
		float angle=Random.Range(10, 20);
		
		if(Random.Range(1, 10)>5)
		{
			angle=360-angle;
		}
		
		// Callers receive 0, not the computed angle.
		return 0;
	}
}
