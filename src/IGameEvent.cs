using UnityEngine;

/// <summary>
/// Lifecycle callbacks: OnInit, OnRun, and OnRecvice for recycling.
/// </summary>
public interface IGameEvent {	//纯借口，所有实现此接口的类都可以被接收kknow event
	
	void OnInit();
	
	void OnRun();
	
	void OnRecvice();			//回收

}
