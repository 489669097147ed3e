/*
 * Holds level-wide state: the kill count and its label, the pause flag, the start time and the
 * background music. Other components reach it through GetLogic or FindObjectOfType and poll
 * isPaused. Setting isPaused to true broadcasts OnPause through every root hierarchy, while
 * setting it to false only clears the flag. OnLose pauses the game, shows the lose panel with the
 * kill count, and logs the score and level duration through CustomAnalytics.
 */
using UnityEngine;

public class GameMainLogic : MonoBehaviour
{
	public GameObject losePanel;
	public UILabel losePanelScorelabel;
	
	public string killperfix;
	public UILabel killedLabel;
	private int killedCount = 0;
	
	public bool _isPaused = false;
	
	public float startTime;
	
	private CustomAnalytics ca;
	
	/// <summary>
	/// Filled lazily by GetLogic.
	/// </summary>
	private static GameMainLogic _instance = null;
	
	public AudioSource bgm;
	
	// Use this for initialization
	void Start () 
	{
	    ca = FindObjectOfType(typeof(CustomAnalytics)) as CustomAnalytics;
		startTime = Time.time;
		bgm.Play();
	}
	
	public void AddKilled()
	{
		killedCount ++;
		killedLabel.text = killperfix + killedCount;
	}
	
	public bool isPaused
	{
		get
		{
			return _isPaused;
		}
		set
		{
			_isPaused = value;
			if (_isPaused)
			{
				Pause();
			}
		}
	}
	
	void Pause()
	{
		GameObject[] objects = FindObjectsOfType(typeof(GameObject)) as GameObject[];
		foreach(GameObject go in objects)
		{
			// Broadcasting only to roots still reaches every child, because BroadcastMessage walks
			// the whole hierarchy; this way nested objects do not receive OnPause twice.
			if (go && go.transform.parent == null)
			{
				go.gameObject.BroadcastMessage("OnPause", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	public void RestartLevel()
	{
		Application.LoadLevel(Application.loadedLevel);
	}
	
	public void OnLose()
	{
		isPaused = true;
		losePanel.SetActive(true);
		losePanelScorelabel.text = killedCount + "";
		ca.LogEvent("MaxScore", "OnLose", killedCount+"");
		float endTime = Time.time;
		// Seconds since Start: a start of 3.0 and a loss at 93.5 logs "90.5".
		float duration = endTime - startTime;
		ca.LogEvent("MaxLevelDuration", "Level-1", duration + "");
	}
	
	public static GameMainLogic GetLogic()
	{
		if (_instance == null)
		{
			_instance = FindObjectOfType(typeof(GameMainLogic)) as GameMainLogic;
		}
		return _instance;
	}
}
