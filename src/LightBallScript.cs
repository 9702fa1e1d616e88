using UnityEngine;


public class LightBallScript : MonoBehaviour {
	

	void Start () {
	}
	
	void Update () {				
	}
	
	/// <summary>
	/// 设置地板格子的可视性
	/// </summary>
	/// <param name="ok"></param>
	public void SetVisable(bool ok){
		// Deactivating the object stops both its drawing and its Update.
		gameObject.SetActive(ok);
	}
	
	
}
