/*
 * Base state for BaseFSManager. Subclasses set animationName and useAnimation before calling
 * entryState, which plays that clip on the manager's animator. inState then flags animationFinish
 * once the clip on layer 0 has played through, and checkTransitionCondition by default stays on
 * this state's own mark.
 */
using UnityEngine;

public class FSMState : MonoBehaviour
{
	protected Animator animator;
	protected bool useAnimation;
	protected string animationName;
	protected bool animationFinish = false;
	protected GameMainLogic logic;
	
	public FSMState()
	{
			
	}
	
	public virtual BaseFSManager.StateMark GetStateMark()
	{
		return BaseFSManager.StateMark.Idle;
	}
	
	public virtual void entryState(BaseFSManager fsmManager)
	{
		logic = FindObjectOfType(typeof(GameMainLogic)) as GameMainLogic;
		// animator is assigned only here, so inState relies on entryState having run with
		// useAnimation set.
		if (this.useAnimation && fsmManager)
		{
			animator = fsmManager.animator;
			animationFinish = false;
            animator.Play(animationName);
		}
	}
	
	public virtual void inState(BaseFSManager fsmManager)
	{
		if (this.useAnimation)
		{
			AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(0);
			
			if (info.IsName(animationName))
			{
				// normalizedTime reaches 1 at the end of the clip's first pass.
				if (info.normalizedTime >= 1.0f)
					animationFinish = true;
			}
		}
	}
	
	public virtual void exitState(BaseFSManager fsmManager)
	{
			
	}
	
	public virtual BaseFSManager.StateMark checkTransitionCondition(BaseFSManager fsmManager)
	{
		return GetStateMark();
	}

}
