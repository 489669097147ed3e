using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class RollLabel : MonoBehaviour 
{

	/// <summary>
	/// The start number, Meanless when SetTo
	/// </summary>
	private int startNum = 0;
	/// <summary>
	/// Number rolling on
	/// </summary>
	private int currentNum = 0;
	/// <summary>
	/// The target number
	/// </summary>
	private int targetNum = 0;
	
	/// <summary>
	/// User to calculate
	/// </summary>
	private float rollCounter = 0;
	
	/// <summary>
	/// How many seconds come to target
	/// </summary>
	public float rollSeconds = 1.5f;
	
	void Update()
	{
		// Rolls until the target is reached; truncating to int means the last step lands exactly
		// once the counter passes rollSeconds.
		if (currentNum != targetNum)
		{
			// Lerp clamps its factor, e.g. from 0 to 100 over 1.5 s, 0.75 s in shows 50.
			currentNum = (int)Mathf.Lerp(startNum, targetNum, rollCounter/rollSeconds);
			UpdateNumsToDisplay();
			rollCounter += Time.deltaTime;
		}
	}

	/// <summary>
	/// Set To the num
	/// </summary>
	/// <param name="num"></param>
	public void SetTo(int num)
	{
		// Jumps straight to the number without rolling.
		targetNum = num;
		currentNum = num;
		UpdateNumsToDisplay();
	}

	/// <summary>
	/// Rool to the num
	/// </summary>
	/// <param name="num"></param>
	public void RollTo(int num)
	{
		// Rolls from whatever is shown now, so a new call partway through continues from the
		// current value.
		startNum = currentNum;
		targetNum = num;
		rollCounter = 0;
	}
	
	void UpdateNumsToDisplay()
	{
	    GetComponent<UILabel>().text = currentNum.ToString();		
	}
}
