/*
 * Drives a chasing enemy each frame. Once the player is within followDistance, the enemy paths
 * toward the player at a speed scaled from the player's agent speed by speedCurve, and it attacks
 * when close enough. It reads the pause flag from GameMainLogic and its own state from the
 * PlayerFSM on the same object, and stops the agent when paused or dead. Attack pacing counts
 * frame time up to an interval taken from attackIntervalCurve over the enemy's unpaused lifetime.
 */
using UnityEngine;

public class Enemy : MonoBehaviour 
{
	NavMeshAgent agent;
	
	PlayerFSM fsm;
	
	public bool followPlayer = false;
	public float followDistance;
	private Player player;
	
	public AnimationCurve speedCurve;

	private float timeCounter =0;
	public float speedLoop;
	
	public float maxAttackDistance;
	public float attackInterval;
	private float attackCounter = 0;
	
	private float liveCounter = 0;
	
	private GameMainLogic logic;
	
	public AnimationCurve attackIntervalCurve;
	
	// Use this for initialization
	void Start () 
	{
		logic = FindObjectOfType(typeof(GameMainLogic)) as GameMainLogic;
		agent = GetComponent<NavMeshAgent>();
		fsm = GetComponent<PlayerFSM>();
		player = FindObjectOfType(typeof(Player)) as Player;
	}
	
	// Update is called once per frame
	void Update ()
	{
        // Paused frames neither advance liveCounter nor run the AI.
        if (logic.isPaused)
        {
            agent.Stop();
            return;
        }
		liveCounter += Time.deltaTime;
		if (fsm.currentState.GetStateMark() != BaseFSManager.StateMark.Dead)
		    StepAI();
		else
		{
			agent.Stop();
		}
	}
	
	public void SetDestination(Vector3 pos)
	{
		agent.SetDestination(pos);
	}
	
	void OnDrawGizmosSelected()
	{
		Gizmos.DrawWireSphere(transform.position, followDistance);
	}
	
	void StepAI()
	{
		// followPlayer is updated only after the chase block, so a frame chases or attacks using
		// the previous frame's range decision.
		float distanceToPlayer = Vector3.Distance(transform.position, player.transform.position);
		if (followPlayer)
		{
			timeCounter += Time.deltaTime;
			// Example: with a player agent speed of 5 and a speedLoop of 4, after 2 s of chasing
			// the curve is read at 0.5; a curve value of 0.8 there gives speed 4. timeCounter
			// resets to 0 whenever followPlayer is false.
			agent.speed = player.GetComponent<NavMeshAgent>().speed * speedCurve.Evaluate(timeCounter/speedLoop);
			agent.SetDestination(player.transform.position);
			if (distanceToPlayer <= maxAttackDistance)
			{
				ProcessAttack();
			}
		}
		else
		{
			timeCounter = 0;
		}
		if (distanceToPlayer > followDistance)
		{
		    followPlayer = false;
		    agent.Stop();
		}
		else
			followPlayer = true;
		
		// Overwritten every step, so the inspector value of attackInterval only holds until the
		// first StepAI.
		attackInterval = attackIntervalCurve.Evaluate(liveCounter);
	}
	
	void TowardsTo(Vector3 pos)
	{
		agent.SetDestination(pos);
	}
	
	public void OnDeadProcess()
	{
		// The object is removed 10.5 s after this call.
		Object.DestroyObject(this.gameObject, 10.5f);
	}
	
	void ProcessAttack()
	{
		// The counter only grows on frames spent in attack range while following, and it resets
		// after each RandomAttack.
		if (attackCounter < attackInterval)
		{
			attackCounter += Time.deltaTime;
		}
		else
		{
			GetComponent<Actor>().RandomAttack();
			attackCounter = 0;
		}
	}
}
