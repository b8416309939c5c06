using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in keeps one scene and one clock, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on an empty scene with its own save folder.</summary>
public abstract class PlayerTest {
	protected PlayerTest() {
		Environment.SetEnvironmentVariable("PLAYER_DATA_PATH", Directory.CreateTempSubdirectory("player").FullName);
		Time.timeScale = 1;
		Host.Register("Empty", () => { });
		Host.LoadScene("Empty");
		Host.errors.Clear();
	}

	protected static void Wait(float seconds) {
		for (int i = 0; i < seconds * 60; i++) Host.Step();
	}
}
