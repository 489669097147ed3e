using UnityEngine;

public class FaceToCamera : MonoBehaviour 
{
	public Camera m_Camera;
	
	// Use this for initialization
	void Start () 
	{
		if (m_Camera == null)
		{
			m_Camera = Camera.main;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Turns the object to match the camera's facing, so labels stay readable from the camera.
		transform.LookAt(transform.position +  m_Camera.transform.rotation * Vector3.back,
		m_Camera.transform.rotation * Vector3.up);
	}
}
