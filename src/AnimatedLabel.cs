using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class AnimatedLabel : MonoBehaviour
{
	public float floatSeconds = 1;
	public float floatSpeed = 1;
	private Vector3 startPosition;
	private float floatCounter = 0;
	
	// Use this for initialization
	void Start ()
	{
		startPosition = transform.localPosition;
	}
	
	/// <summary>
	/// Shows the message and floats it up for floatSeconds, then clears it.
	/// </summary>
	public void ShowMessageFloat(string message)
	{
		GetComponent<UILabel>().text = message;
		transform.localPosition = startPosition;
		floatCounter = floatSeconds;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (floatCounter <= 0)
		{
			return;
		}
		floatCounter -= Time.deltaTime;
		transform.localPosition = transform.localPosition + Vector3.up * floatSpeed * Time.deltaTime;
		if (floatCounter <= 0)
		{
			GetComponent<UILabel>().text = string.Empty;
			transform.localPosition = startPosition;
		}
	}
}
