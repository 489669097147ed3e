/*
 * Hit collider: when another actor's AttackZone enters the trigger, it forwards the hit to its own
 * Fight and plays the child particle system if there is one.
 */
using UnityEngine;

public class UnderAttackZone : MonoBehaviour
{
	public Fight fight;
	public string underattackName;
	
	private ParticleSystem blood;
	
	public UnderAttackZone()
	{}
	
	void Start()
	{
		blood = GetComponentInChildren<ParticleSystem>();
	}
	
	void OnTriggerEnter(Collider other)
	{
		AttackZone attackZone = other.gameObject.GetComponent<AttackZone>();
		// Comparing fight skips this actor's own attack zone.
		if (attackZone && attackZone.fight != fight)
		{
		    fight.OnUnderattack(attackZone);	
			if (blood)
			{
				blood.Play();
			}
		}
	}
}
