using UnityEngine;

public class TemplateManager : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
		// Hides the template object as soon as it starts.
		gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update()
	{}
}
