/*
 * Test base that resets the engine, installs scenes and captures console output in Log; helpers
 * send commands through Host and read objects, components, active flags and saved ints.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a clean world and plays through the example's own scenes and commands.
public abstract class World
{
	protected readonly StringWriter Log = new StringWriter();

	protected World()
	{
		Engine.Reset();
		Scenes.Install();
		// Console.SetOut is process-wide, which is why the assembly turns off parallel tests.
		Console.SetOut(Log);
	}

	protected static void Play(params string[] commands)
	{
		foreach (string command in commands) Host.Do(command);
	}

	protected static GameObject Find(string name) { return Host.Find(name); }
	protected static T C<T>(string name) { return Find(name).GetComponent<T>(); }
	protected static bool On(string name) { return Find(name).activeInHierarchy; }
	/// <summary>
	/// Checks only the child's own flag, while the overload above also counts inactive parents.
	/// </summary>
	protected static bool On(string name, string child) { return Find(name).transform.Find(child).gameObject.activeSelf; }
	protected static int Pref(string key) { return PlayerPrefs.GetInt(key); }
}
