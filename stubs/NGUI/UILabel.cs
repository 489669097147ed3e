// Stand-in for NGUI's UILabel: what it shows is written to the console as a line.
using System;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	string shown;

	public string text
	{
		get => shown;
		set { shown = value; Console.WriteLine(name + ": " + value); }
	}
}
