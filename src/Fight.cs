/*
 * Links an actor's attack and hit zones. Attack records the attack name on the child AttackZone
 * and switches the PlayerFSM to Attack. When another actor's zone hits this one, OnUnderattack
 * maps that name to a hit animation, stores it on the UnderAttackZone and switches to UnderAttack
 * before telling the Actor.
 */
using UnityEngine;

public class Fight : MonoBehaviour 
{
	public AttackZone attackZone;
	public UnderAttackZone underattackZone;
	private Actor actor;
	
	// Use this for initialization
	void Start () 
	{
		actor = GetComponent<Actor>();
		attackZone = GetComponentInChildren<AttackZone>();
		underattackZone = GetComponentInChildren<UnderAttackZone>();
		// The back references let UnderAttackZone tell this actor's own attack zone apart from
		// others.
		attackZone.fight = this;
		underattackZone.fight = this;
	}
	
	public void OnAttackFinish()
	{
		attackZone.attackName = string.Empty;
	}
	
	public void Attack(string attackName)
	{
		attackZone.attackName = attackName;
		GetComponent<PlayerFSM>().ChangeToState(BaseFSManager.StateMark.Attack);
	}
	
	public void OnUnderattack(AttackZone attackZone)
	{
		// An empty name means the attacker is not mid-attack, so contact outside an attack causes
		// no hit.
		if (attackZone.attackName.Equals(string.Empty)) return;
		string underattackName = GetUnderattackNameFromAttack(attackZone.attackName);
		this.underattackZone.underattackName = underattackName;
		GetComponent<BaseFSManager>().ChangeToState(BaseFSManager.StateMark.UnderAttack);
		
		actor.OnUnderattack(attackZone);
	}
	
	string GetUnderattackNameFromAttack(string attackName)
	{
		// Any name not listed maps to an empty hit animation name.
		if (attackName.Equals("Attack-1")) return "Underattack-1";
		if (attackName.Equals("Attack-2")) return "Underattack-2";
		if (attackName.Equals("Attack-3")) return "Underattack-3";
		if (attackName.Equals("Attack-4")) return "Underattack-4";
		return string.Empty;
	}
}
