using UnityEngine;

/// <summary>
/// Listener for dialog buttons; ShowInfoGUI calls ProcessOK after closing itself.
/// </summary>
public interface IGUIEvent {	//纯借口，所有实现此接口的类都可以被接收know event
	
	void ProcessOK();		//ok键处理
	
	void ProcessCancel();	//cancel键处理
}
