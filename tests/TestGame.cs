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
	public static Host Start(string aPlatform = "PC")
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
		EngineLoop.Reset();
		UnityEngine.Random.InitState(1);
		// Ambient keeps its scene objects across starts, as its statics outlive a scene.
		Ambient.initialized = false;
		Ambient.currentAmbientData = null;
		return new Host(aPlatform);
	}
}
