/*
 * Dead state: plays the "Dead" clip and moves the object along the local iTween path "RidderDrop"
 * over dropTime seconds with bounce easing. Its inherited transition keeps it Dead.
 */
using UnityEngine;

public class Player_Dead : FSMState
{
	public float dropTime;
	public Player_Dead()
	{}
	
	public override BaseFSManager.StateMark GetStateMark()
	{
		return BaseFSManager.StateMark.Dead;
	}
	
	public override void entryState(BaseFSManager fsmManager)
	{
		animationName = "Dead";
		useAnimation = true;
		base.entryState(fsmManager);
		
		RidderDrop();
		
	}
	
	void RidderDrop()
	{
		iTween.MoveTo(gameObject, iTween.Hash("Path", iTweenPath.GetPath("RidderDrop"), 
		"islocal", true,
		"time", dropTime,
		"oncompletetarget", gameObject,
		"oncomplete", "OnDropFinish",
		"easetype", iTween.EaseType.easeOutBounce));
		}
	
	public void OnDropFinish()
	{
		
	}
}
