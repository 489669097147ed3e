/*
 * Hit-reaction state: plays the animation name that Fight stored on the UnderAttackZone and starts
 * blood on the Actor. It returns to Idle when the clip finishes and clears the name on exit.
 */
using UnityEngine;

public class Player_Underattack : FSMState
{
	Fight fight;
	Actor actor;
	public Player_Underattack()
	{}
	
	public override BaseFSManager.StateMark GetStateMark()
	{
		return BaseFSManager.StateMark.UnderAttack;
	}
	
	public override void entryState(BaseFSManager fsmManager)
	{
		fight = fsmManager.gameObject.GetComponent<Fight>();
		// Fight.OnUnderattack writes this name just before switching here.
		animationName = fight.underattackZone.underattackName;
		useAnimation = true;
		base.entryState(fsmManager);
		actor = fsmManager.gameObject.GetComponent<Actor>();
		actor.StartBlood();
	}
	public override void exitState(BaseFSManager fsmManager)
	{
		base.exitState(fsmManager);
		fight.underattackZone.underattackName = string.Empty;
	}
	public override BaseFSManager.StateMark checkTransitionCondition(BaseFSManager fsmManager)
	{
		if(animationFinish)
		{
			return BaseFSManager.StateMark.Idle;
		}
		return GetStateMark();
	}
}
