using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the host does, on a fresh engine and without saved files, from the repository
/// root (the game reads and writes Assets/ under the working folder).
/// </summary>
public static class TestGame
{
	/// <summary>
	/// anAbsoluteURL, when given, is the page the game runs on (set after the engine reset, which
	/// clears it).
	/// </summary>
	public static Host Start(string aPlatform = "PC", string anAbsoluteURL = null)
	{
		string folder = System.AppContext.BaseDirectory;
		while (!Directory.Exists(Path.Combine(folder, "Assets", "Project Assets")))
		{
			folder = Path.GetDirectoryName(folder);
		}
		Directory.SetCurrentDirectory(folder);
		if (Directory.Exists("Assets/User"))
		{
			Directory.Delete("Assets/User", true);
		}
		return Restart(aPlatform, anAbsoluteURL);
	}

	/// <summary>
	/// A new run of the program on the files that the last one saved. The statics of a run outlive
	/// its scene here, so those that a run only sets once are set back as a new process has them.
	/// </summary>
	public static Host Restart(string aPlatform = "PC", string anAbsoluteURL = null)
	{
		EngineLoop.Reset();
		if (anAbsoluteURL != null)
		{
			Application.absoluteURL = anAbsoluteURL;
		}
		UnityEngine.Random.InitState(1);
		Ambient.initialized = false;
		Ambient.currentAmbientData = null;
		Settings.saveLocation = Settings.SaveLocations.DataPath;
		User.saveLocation = User.SaveLocations.DataPath;
		return new Host(aPlatform);
	}
}
