/*
 * Registers events under increasing ids, calls OnRun on every registered event each frame, and
 * calls OnRecvice when NotifyEvent gets a known id; DelEvent drops one. Ids run from 1 to
 * 99999999, then 0, and a reused id replaces its entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameEventManager : MonoBehaviour
{
	private Dictionary<long, IGameEvent> allGameEventDict = new Dictionary<long, IGameEvent>();
	private long guid;
	
	private void Start()
	{
	}
	
	private void Update()
	{
		foreach(IGameEvent e in allGameEventDict.Values) {
			e.OnRun();
		}
	}

	public long NewEvent(IGameEvent e)
	{
		guid ++;
		if (guid > 99999999) {
			guid = 0;
		}
		allGameEventDict[guid] = e;
		return guid;
	}
	
	public void NotifyEvent(long id)
	{
		if (allGameEventDict.ContainsKey(id)) {
			IGameEvent e = allGameEventDict[id];
			e.OnRecvice();
		}
	}
	
	public void DelEvent(long id)
	{
		if (allGameEventDict.ContainsKey(id)) {
			allGameEventDict.Remove(id);
		}
	}
}
