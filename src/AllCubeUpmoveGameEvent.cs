/*
 * Counts OnRecvice calls; once OnRun finds the count at or above the target, it resets the count
 * and removes this event from the game event manager by the ID set through SetID.
 */
using UnityEngine;

public class AllCubeUpmoveGameEvent : IGameEvent {

    private int count;
    private int target;
    private long guid;

    public AllCubeUpmoveGameEvent() 
    {
    }

	public void OnInit()
    {
        count = 0;
    }

    public void OnRun()
    {
        if(count >= target)
        {
            count = 0;
            Control.gameEventManager.DelEvent(guid);
        }
    }
    
    public void OnRecvice()
    {
        count++;
    }

    public void SetID(long id)
    {
        guid = id;
    }
    
    public void SetTarget(int v)
    {
        target = v;
    }
}
