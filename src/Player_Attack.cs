/*
 * Attack state: plays the clip named by the Fight's current attack and starts the knife effect. It
 * returns to Idle once the clip ends or 3.5 s have passed, and on exit it clears the attack name
 * and stops the effect.
 */
using UnityEngine;

public class Player_Attack : FSMState
{
	Fight fight;
	float startTime;
	Actor actor;
	float outTime = 3.5f;
	
	public Player_Attack()
	{}
	
	public override BaseFSManager.StateMark GetStateMark()
	{
		return BaseFSManager.StateMark.Attack;
	}
	
	public override void entryState(BaseFSManager fsmManager)
	{
		fight = fsmManager.gameObject.GetComponent<Fight>();
		// Must be set before base.entryState, which plays it.
		animationName = fight.attackZone.attackName;
		useAnimation = true;
		base.entryState(fsmManager);
		actor = fsmManager.gameObject.GetComponent<Actor>();
		actor.StartKnifeEffect();
		startTime = Time.time;
	}
	
	public override void inState(BaseFSManager fsmManager)
	{
		base.inState(fsmManager);
		// Ends the state even when the clip never reports that it has finished.
		if(Time.time-startTime > outTime)
		{
			animationFinish = true;
		}
	}
	
	public override void exitState(BaseFSManager fsmManager)
	{
		base.exitState(fsmManager);
		fight.OnAttackFinish();
		actor.StopKnifeEffect();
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
