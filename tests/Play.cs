/*
 * Each test starts from a blank save: xUnit builds a new instance per test, so the constructor
 * wipes PlayerPrefs, resets Time.timeScale to 1 and captures console text for the Count and
 * Contains checks. Level loads scene 3 and then sets the level; Playing also waits one second and
 * hides the instructions.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scenes through its own commands, from a new game each time.
/// </summary>
public class Play {
	protected StringWriter output = new StringWriter ();

	protected Play () {
		PlayerPrefs.DeleteAll ();
		Time.timeScale = 1;
		Console.SetOut (output);
	}

	protected void Load (int scene) {
		Program.Start (scene);
	}

	protected void Level (int level) {
		Load (3);
		GameManager.Instance.CurrentLevel = level;
	}

	protected void Playing (int level) {
		Level (level);
		Run ("wait 1", "call LevelManager.HideInstruction");
	}

	protected static void Run (params string[] lines) {
		foreach (string line in lines)
			Program.Run (line);
	}

	protected static object Get (string path) {
		return Program.Value (path);
	}

	protected int Count (string text) {
		// Splitting gives one more piece than there are matches, so "a x a" split on "a" yields 3
		// pieces, a count of 2.
		return output.ToString ().Split (text).Length - 1;
	}

	protected static bool Shown (string name) {
		return (bool)Get (name + ".activeSelf");
	}
}
