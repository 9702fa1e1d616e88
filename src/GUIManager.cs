/*
 * Keeps a stack of open GUI panels in allGUI; the last element is the top panel and has focus.
 * Opening by object or by id, and closing by object, only enqueue a request. Update applies at
 * most one request from each queue per frame and assigns a fresh guid at that point. It then calls
 * Run on every panel, while OnGUI calls Show on them from bottom to top. Closing the top panel, or
 * closing by id or guid, acts at once and gives focus to the new top panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GUIManager : MonoBehaviour
{
	public static float MASK_ALPHA = 0.5f;
	
	/// <summary>
	/// Ordered bottom to top; the last element is the panel in front.
	/// </summary>
	private List<IGUIBase> allGUI;
	private IGUIBase currentGUI;
	private Control control;

	private Queue guiQueue;
	private Queue guiQueue2;
	private Queue closeQueue;

	public static bool is43Screen;
	public static int iGuiWidth;
	public static int iGuiHeight;
	
	public void SetControlObject(Control control)
	{
		this.control = control;
	}
	
	private void Awake()
	{
		// Keeps this manager alive across scene loads, so the stack survives them.
		DontDestroyOnLoad(this);
		allGUI = new List<IGUIBase>();
		LoadCommonGUI();

		guiQueue = new Queue();
		guiQueue2 = new Queue();
		closeQueue = new Queue();
	}
	
	private void Start()
	{
		
	}
	
	private void Update()
	{
		if (guiQueue.Count > 0) {
			IGUIBase gui = (IGUIBase)guiQueue.Dequeue();
			if (gui != null) {
				// The guid is set only here, so a panel passed to OpenGUI has no valid iGuid until
				// the frame after the call.
				gui.SetGUID(NewGUID());
				OpenGUI2(gui);
			}
		}

		if (guiQueue2.Count > 0) {
			int type = (int)guiQueue2.Dequeue();
			IGUIBase gui = GetGUIFromID(type);
			if (gui != null) {
				gui.SetGUID(NewGUID());
				OpenGUI2(gui);
			}
		}

		if (closeQueue.Count > 0) {
			IGUIBase gui = (IGUIBase)closeQueue.Dequeue();
			if (gui != null) {
				// A deferred close goes through the guid overload, which removes the first panel
				// with that guid.
				CloseGUI(gui.iGuid);
			}
		}

		DoAction();
	}
	
	private void OnGUI()
	{
		Show();
	}

	private long guid = 0;
	
	public void OpenGUI(IGUIBase gui)
	{
		guiQueue.Enqueue (gui);
	}

	public void OpenGUI(int id)
	{
		guiQueue2.Enqueue(id);
	}
	
	private void OpenGUI2(IGUIBase gui)
	{
		if (gui != null) {
			currentGUI = gui;
			if (allGUI.Count > 0) {
				// The panel being covered gets its focus from GetFoucs before the new one is
				// pushed on top.
				IGUIBase gui2 = allGUI [allGUI.Count - 1];
				gui2.SetFoucs (GetFoucs (gui2.iId));
			}
			gui.SetMask(GetMaskType(gui.iId));
			gui.Open();
			allGUI.Add(gui);
		}
	}

	public void CloseAllGUI()
	{
		foreach(IGUIBase gui in allGUI) {
			gui.Close();
		}
		allGUI.Clear();
		currentGUI = null;
	}
	
	public void CloseGUI()
	{
		if (allGUI.Count > 0) {
			IGUIBase gui = allGUI[allGUI.Count - 1];
			gui.Close();
			allGUI.Remove(gui);
			
			currentGUI = null;
			if (allGUI.Count > 0) {
				gui = allGUI[allGUI.Count - 1];
				// The id and guid overloads always clear the mask; this one instead reapplies the
				// type's mask setting to the panel now on top.
				gui.SetMask(GetMaskType(gui.iId));
				gui.SetFoucs(true);
				currentGUI = gui;
			}
		}
	}

	public void CloseGUI(IGUIBase gui)
	{
		closeQueue.Enqueue (gui);
	}
	
	public void CloseGUI(int id)
	{
		if (allGUI.Count > 0) {
			foreach(IGUIBase gui in allGUI) {
				if (gui.iId == id) {
					gui.Close();
				    allGUI.Remove(gui);
					break;
				}
			}
			
			currentGUI = null;
			
			if (allGUI.Count > 0) {
				IGUIBase gui = allGUI[allGUI.Count - 1];
				gui.SetMask(false);
				gui.SetFoucs(true);
				currentGUI = gui;
			}
		}
	}
	
	public void CloseGUI(long guid)
	{
		if (allGUI.Count > 0) {
			for (int i = 0;i < allGUI.Count;i++) {
				if (allGUI[i].iGuid == guid) {
					allGUI[i].Close();
					allGUI.Remove(allGUI[i]);
					break;
				}
			}
			
			currentGUI = null;
			
			if (allGUI.Count > 0) {
				IGUIBase gui = allGUI[allGUI.Count - 1];
				gui.SetMask(false);
				gui.SetFoucs(true);
				currentGUI = gui;
			}
		}
	}
	
	public int GetGUICount()
	{
		return allGUI.Count;
	}
		
	public bool IsHaveOpenGUI()
	{
		return allGUI.Count > 0;
	}

	public IGUIBase FindGUI(int id)
	{
		foreach(IGUIBase gui in allGUI) {
			if (gui.iId == id) {
				return gui;
			}
		}
		return null;
	}
	
	public IGUIBase FindGUI(long id)
	{
		foreach(IGUIBase gui in allGUI) {
			if (gui.iGuid == id) {
				return gui;
			}
		}
		return null;
	}
	
	public IGUIBase GetLastGUI()
	{
		if (allGUI.Count >= 2) {
			// Second from the top, the panel directly under the current one; null when fewer than
			// two are open.
			return allGUI[allGUI.Count - 2];
		}
		return null;
	}
	
	public IGUIBase GetCurrentGUI()
	{
		return currentGUI;
	}

	public Rect GetGUIRect()
	{
		// Zero rect when no panel is current.
		Rect rect = new Rect(0,0,0,0);
		IGUIBase gui = GetCurrentGUI();
		if (gui != null) {
			rect.x = gui.x;
			rect.y = gui.y;
			rect.width = gui.iWidth;
			rect.height = gui.iHeight;
		}
		return rect;
	}

	private void Show()
	{
		foreach(IGUIBase gui in allGUI) {
			gui.Show();
		}
	}
	
	private void DoAction()
	{
		foreach(IGUIBase gui in allGUI) {
			gui.Run();
		}
	}

	private void LoadCommonGUI()
	{
	}

	private IGUIBase GetGUIFromID(int id)
	{
		return null;
	}

	private bool GetFoucs(int type)
	{
		bool foucs = false;

		return foucs;
	}
	
	private bool GetMaskType(int type)
	{
		bool maskType= false;

		return maskType;
	}

	public void SetFilterEvent(int guitype, int eventtype)
	{
	}
	
	private void SetFilterData(IGUIBase gui)
	{
	}

	private long NewGUID()
	{
		// Pre-increment, so the first guid handed out is 1.
		guid ++;
		if (guid > long.MaxValue) {
			guid = 0;
		}
		return guid;
	}
}
