using UnityEngine;

public class Actor : MonoBehaviour
{
	public int damage;
	public ParticleSystem knifeEffect;
	public ParticleSystem smoke;
	public ParticleSystem blood;
	
	private static string[] attackNames = {"Attack-1", "Attack-2", "Attack-3", "Attack-4"};
	
	public void RandomAttack()
	{
		GetComponent<Fight>().Attack(attackNames[Random.Range(0, attackNames.Length)]);
	}
	
	public void StartKnifeEffect()
	{
		knifeEffect.Play();
	}
	
	public void StopKnifeEffect()
	{
		knifeEffect.Stop();
	}
	
	public void StartSmoke()
	{
		smoke.Play();
	}
	
	public void StopSmoke()
	{
		smoke.Stop();
	}
	
	public void StartBlood()
	{
		blood.Play();
	}
	
	/// <summary>
	/// Takes the attacker's damage, then tells the attacker of the hit, or of the kill when this
	/// hit empties the health; an actor already dead takes no more.
	/// </summary>
	public void OnUnderattack(AttackZone attackZone)
	{
		BaseFSManager fsm = GetComponent<BaseFSManager>();
		if (fsm.currentState.GetStateMark() == BaseFSManager.StateMark.Dead) return;
		Health health = GetComponent<Health>();
		health.DecreaseHealth(attackZone.fight.GetComponent<Actor>().damage);
		if (health.currentHealth <= 0)
		{
			fsm.ChangeToState(BaseFSManager.StateMark.Dead);
			attackZone.fight.gameObject.SendMessage("OnPlayerKilledOther", SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			attackZone.fight.gameObject.SendMessage("OnPlayerHitOther", SendMessageOptions.DontRequireReceiver);
		}
	}
}
