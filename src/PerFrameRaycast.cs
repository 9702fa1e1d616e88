/*
 * Casts a ray along the object's forward axis every frame and keeps the latest hit for callers.
 */
using UnityEngine;

public class PerFrameRaycast : MonoBehaviour {	// 当对象移动时重新计算光线投射
	private RaycastHit hitInfo;
	private Transform tr;
	
	void Start() {
		tr = transform;
	}

	void Update() {
		hitInfo=new RaycastHit();
		Physics.Raycast(tr.position, tr.forward, out hitInfo);
	}
	
	//获得光线投射击中的信息
	public RaycastHit GetHitInfo(){
		return hitInfo;
	}
}
