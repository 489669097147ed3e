using UnityEngine;

public class EnemyCreator : MonoBehaviour 
{
	public GameObject perfabEnemy;
	public AnimationCurve createEnemyCurve;
	
	public float maxPlayTime;
	public float maxCreateInterval;
	
	private float nextCreateInterval;
	private float playTime;
	
	// Use this for initialization
	void Start () 
	{
		GetNextInterval();
	}
	
	/// <summary>
	/// Spawn interval follows the curve over this level's unpaused play time divided by maxPlayTime,
	/// e.g. 30 s of 300 s evaluates the curve at 0.1.
	/// </summary>
	void GetNextInterval()
	{
		nextCreateInterval = maxCreateInterval * createEnemyCurve.Evaluate(playTime/maxPlayTime);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (GameMainLogic.GetLogic().isPaused)
		{
			return ;
		}
		playTime += Time.deltaTime;
		// Spawns one enemy whenever the countdown runs out, then starts the next countdown.
		if (nextCreateInterval <= 0)
		{
			GetNextInterval();
			CreateEnemy();
		}
		else
		{
			nextCreateInterval -= Time.deltaTime;
		}
	}
	
	void CreateEnemy()
	{
		// Int Range excludes 50, so spawn positions run from -50 to 49.
		float x_pos = Random.Range(-50, 50);
		float z_pos = Random.Range(-50, 50);
		Object.Instantiate(perfabEnemy, new Vector3(x_pos, 0, z_pos), Quaternion.identity);
		GetComponent<AudioSource>().Play();
	}
}
