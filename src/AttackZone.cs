using UnityEngine;

public class AttackZone : MonoBehaviour
{
	public Fight fight;
	/// <summary>
	/// The attack under way, empty while not attacking.
	/// </summary>
	public string attackName = string.Empty;
}
