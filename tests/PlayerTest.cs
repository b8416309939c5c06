using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in keeps one scene and one clock, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on an empty scene with its own save folder, and drives the Player.</summary>
public abstract class PlayerTest {
	protected PlayerTest() {
		Scenes.Register();
		Host.Register("Empty", () => { });
		Host.LoadScene("Empty");
		Environment.SetEnvironmentVariable("PLAYER_DATA_PATH", Directory.CreateTempSubdirectory("player").FullName);
		Environment.SetEnvironmentVariable("WEBTEXT_URL", null);
		Time.timeScale = 1;
		Host.errors.Clear();
	}

	/// <summary>Loads the scene (unless null), runs the Player's commands and returns what they print.</summary>
	protected static string Play(string scene, params string[] commands) {
		TextWriter console = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		try {
			if (scene != null) Host.LoadScene(scene);
			foreach (string command in commands) Player.Run(command);
		} finally {
			Console.SetOut(console);
		}
		Assert.Empty(Host.errors);
		return output.ToString();
	}

	protected static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

	protected static string Text(string name) { return Find<UILabel>(name).text; }
}
