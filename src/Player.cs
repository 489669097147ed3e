/*
 * Steers the player and turns arrow presses into attacks. On each unpaused frame, A and D rotate
 * the player and the NavMeshAgent moves forward at the agent's speed. An arrow key pressed that
 * frame is looked up in tList and, if it is found, Fight.Attack plays the mapped attack. Public
 * callbacks report hits, kills and death, and they update GameMainLogic's kill count, the floating
 * labels and the delayed lose screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Player : MonoBehaviour
{
	public float minPressInterval;
	public float maxPressInterval;
	private float pressCounter = 0;
	
	/// <summary>
	/// Maps a direction name to an attack animation name; the joined keyList must match a key
	/// exactly.
	/// </summary>
	private Hashtable tList;
	private List<string> keyList;
	
	public float speed = 5;
	public float turnSpeed = 60;
	NavMeshAgent agent;
	
	public string stringOnHit;
	public string stringOnKill;
	
	private GameMainLogic logic;
	void Start() 
	{
	    logic = FindObjectOfType(typeof(GameMainLogic)) as GameMainLogic;	
        tList = new Hashtable();
		tList.Add("up", "Attack-1");
		tList.Add("left", "Attack-2");
		tList.Add("right", "Attack-4");
		tList.Add("down", "Attack-3");
		keyList = new List<string>();
		
		agent = GetComponent<NavMeshAgent>();
	}

	bool Detect()
	{
		string key = string.Empty;
		for (int i=0;i<keyList.Count;i++)
		{
			// keyList is cleared after every press, so the key is a single direction name.
			key += keyList[i];
		}
		if (tList.ContainsKey(key))
		{
			GetComponent<Fight>().Attack(tList[key].ToString());
			return true;
		}
		return false;
	}
    
    void Update() 
	{
		if (logic.isPaused)
		{
			agent.Stop();
			return;
		}
		if (Input.GetKey("a"))
		{
			transform.Rotate(0, -turnSpeed*Time.deltaTime, 0);
		}
		if (Input.GetKey("d"))
		{
			transform.Rotate(0, turnSpeed*Time.deltaTime, 0);
		}
		// Uses agent.speed rather than the speed field.
		agent.Move(transform.forward * agent.speed * Time.deltaTime);
		
		string key = string.Empty;
		bool roll = false;
		// When several arrows go down in the same frame, the later check wins: right over left
		// over down over up.
		if(Input.GetKeyDown(KeyCode.UpArrow))
		{
			key = "up";
			roll = true;
		}
		if (Input.GetKeyDown(KeyCode.DownArrow))
		{
			key = "down";
			roll = true;
		}
		if (Input.GetKeyDown(KeyCode.LeftArrow))
		{
			key = "left";
			roll = true;
		}
		if (Input.GetKeyDown(KeyCode.RightArrow))
		{
			key = "right";
			roll = true;
		}
		if (roll)
		{
			keyList.Add(key);
			Detect();
			keyList.Clear();
		}
	}
	
	void GetRandomDest()
	{
		float distance = float.PositiveInfinity;
		Vector3 temp = Vector3.zero;
		// Rerolls whole-number points from -50 to 49 until one lies within 80 units of the player.
		while(distance> 80)
		{
		    float x_pos = Random.Range(-50, 50);
		    float z_pos = Random.Range(-50, 50);
		    temp = new Vector3(x_pos, 0 , z_pos);
		    distance = Vector3.Distance(transform.position, temp);
		}
		TowardsTo(temp);
	}
	
	public void OnPlayerBeenKilled()
	{
		// The lose screen appears 2.5 s later, called by name through Invoke.
		logic.Invoke("OnLose", 2.5f);
	}
	
	public void OnPlayerUnderattack()
	{
	}
	
	public void OnPlayerHitOther()
	{
	    GetComponentInChildren<AnimatedLabel>().ShowMessageFloat(stringOnHit);
		Debug.Log("hit other");
	}
	
	public void OnPlayerKilledOther()
	{
		logic.AddKilled();
		GetComponentInChildren<AnimatedLabel>().ShowMessageFloat(stringOnKill);
		Debug.Log("killed other");
	}
	
	void TowardsTo(Vector3 pos)
	{
		agent.SetDestination(pos);
	}
	
	Enemy FindFarthestEnemy()
	{
		Enemy[] enemies = FindObjectsOfType(typeof(Enemy)) as Enemy[];
		Enemy enemy = null;
		float maxDistance = 0; 
		foreach (Enemy e in enemies)
		{
			float d = Vector3.Distance(transform.position, e.transform.position);
			// Because of >=, ties go to the later enemy; with no enemies the result stays null.
			if (d >= maxDistance)
			{
				enemy = e;
				maxDistance = d;
			}
		}
		
		// The farthest enemy must be more than 34 units away, or none is returned.
		if (maxDistance <= 34)
			return null;
		
		return enemy;
	}
}
