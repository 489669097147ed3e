/*
 * Drives the level through Program and captures what it writes to the console. Tests share this
 * static state, so the assembly turns off parallel test runs.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the level as the start loads it, and reads what it shows.</summary>
static class Game
{
	public const int Port = 8765;

	/// <summary>
	/// Runs before any test, so every HTTP request, including those of child processes, goes to the
	/// proxy on Port.
	/// </summary>
	[ModuleInitializer]
	internal static void ProxySetting() => Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + Port);

	public static string Shown(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter shown = new StringWriter();
		Console.SetOut(shown);
		// The finally block puts the real console back even when the action throws.
		try { action(); } finally { Console.SetOut(console); }
		return shown.ToString();
	}

	/// <summary>
	/// The empty Play after loading runs one step, so output from the level's start is captured.
	/// </summary>
	public static string Load() => Shown(() => { Program.Load(); Program.Play(""); });

	public static string Play(string line) => Shown(() => Program.Play(line));

	public static T Find<T>() where T : Object => (T)Object.FindObjectOfType(typeof(T));

	public static BaseFSManager.StateMark State(GameObject actor) => actor.GetComponent<PlayerFSM>().currentState.GetStateMark();

	public static float Health(GameObject actor) => actor.GetComponent<Health>().currentHealth;
}
