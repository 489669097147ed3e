/*
 * Idle state: plays the "Idle" clip and runs the Actor's smoke effect while active. The base
 * transition returns Idle, so it never leaves on its own.
 */
using UnityEngine;

public class Player_Idle : FSMState
{
	Actor actor;
	public Player_Idle()
	{}
	
	public override void entryState(BaseFSManager fsmManager)
	{
		animationName = "Idle";
		useAnimation = true;
		base.entryState(fsmManager);
		actor = fsmManager.gameObject.GetComponent<Actor>();
		actor.StartSmoke();
	}
	
	public override void exitState(BaseFSManager fsmManager)
	{
		base.exitState(fsmManager);
		actor.StopSmoke();
	}
}
