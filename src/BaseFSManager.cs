using UnityEngine;

public class BaseFSManager : MonoBehaviour
{
	public enum StateMark
	{
		Idle,
		Attack,
		UnderAttack,
		Dead
	}
	
	public Animator animator;
	public FSMState currentState;
	public bool pause = false;
	
	// Use this for initialization
	void Start () 
	{
		ChangeToState(StateMark.Idle);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (pause)
		{
			return;
		}
		currentState.inState(this);
		StateMark next = currentState.checkTransitionCondition(this);
		if (next != currentState.GetStateMark())
		{
			ChangeToState(next);
		}
	}
	
	/// <summary>
	/// Leaves the current state and enters the state on this object with that mark; a state that is
	/// already current keeps running, and a Dead actor stays dead.
	/// </summary>
	public void ChangeToState(StateMark mark)
	{
		if (currentState && (currentState.GetStateMark() == mark || currentState.GetStateMark() == StateMark.Dead))
		{
			return;
		}
		foreach (FSMState state in GetComponents<FSMState>())
		{
			if (state.GetStateMark() == mark)
			{
				if (currentState)
				{
					currentState.exitState(this);
				}
				currentState = state;
				currentState.entryState(this);
				return;
			}
		}
	}
}
