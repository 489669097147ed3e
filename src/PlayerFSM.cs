/*
 * Adds the OnPause receiver that GameMainLogic broadcasts; it sets the inherited pause flag.
 */
using UnityEngine;

public class PlayerFSM : BaseFSManager
{
	public PlayerFSM()
	{}
	
	public void OnPause()
	{
		pause = true;
	}
}
