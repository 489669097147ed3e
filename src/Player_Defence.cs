/*
 * Has no behaviour; both Unity callbacks are empty.
 */
using UnityEngine;

public class Player_Defence : MonoBehaviour
{
	
	void Start()
	{}
	
	void Update()
	{}
}
