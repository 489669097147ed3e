/*
 * Keeps health within 0 and maxHealth. Every assignment to currentHealth redraws the bar and
 * checks for death, which sends deadTriggerFunction to deadTriggerObject at most once.
 */
using UnityEngine;

public class Health : MonoBehaviour 
{
	public float maxHealth;
	[SerializeField]
	private float _currentHealth;
	public Transform bar;
	
	public GameObject deadTriggerObject;
	public string deadTriggerFunction;
	private bool deadTriggered = false;
	
	public float currentHealth
	{
		get 
		{
		  return _currentHealth;
		}
		set
		{
			// With a maxHealth of 100, setting -20 stores 0 and setting 150 stores 100.
			_currentHealth = Mathf.Min(value, maxHealth);
			_currentHealth = Mathf.Max(_currentHealth, 0);
			UpdateBar();
			DeadTriggerDetect();
		}
	}
	
	public void DecreaseHealth(int i)
	{
		Debug.Log("Decrease Health:" + i);
		currentHealth -= i;		
	}
	
	void DeadTriggerDetect()
	{
		// Fires on the first set at zero health only.
		if (_currentHealth <= 0 && !deadTriggered)
		{
			if (deadTriggerObject)
			{
				deadTriggerObject.SendMessage(deadTriggerFunction, SendMessageOptions.DontRequireReceiver);
			}
			deadTriggered = true;
		}
	}
	
	void UpdateBar()
	{
		if (bar)
		{
			float per = _currentHealth/ maxHealth;
			Vector3 pos = bar.localPosition;
			Vector3 scale = bar.localScale;
			// At per 0.4, scale.x becomes 0.4 and x becomes 0.3, so a unit-width bar keeps its
			// edge at x = 0.5 while it shrinks.
			pos.x = (1-per)/2;
			scale.x = per;
			bar.localScale = scale;
			bar.localPosition = pos;
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		// Filling health here also sizes the bar.
		this.currentHealth = maxHealth;
	}
}
