// The host that plays Unity's part: reads typed commands from standard input and prints what they give.
using System;
using System.Globalization;

/// <summary>
/// dotnet run --project example [PC|WebGL|Android|iOS], from the repository root. Commands, one a
/// line: click NAME, key NAME, touch NAME, wait SECONDS, screen, quit. The end of input quits too.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		Host host;
		try
		{
			host = new Host(args.Length > 0 ? args[0] : "PC");
		}
		catch (ArgumentException e)
		{
			Console.WriteLine(e.Message);
			return 1;
		}
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(new[] { ' ' }, 2);
			string argument = words.Length > 1 ? words[1].Trim() : "";
			if (words[0] == "")
			{
				continue;
			}
			Console.WriteLine("> " + line.Trim());
			try
			{
				switch (words[0])
				{
					case "click": host.Click(argument); break;
					case "key": host.Key(argument); break;
					case "touch": host.Touch(argument); break;
					case "wait": host.Wait(float.Parse(argument, CultureInfo.InvariantCulture)); break;
					case "screen": Console.Write(host.Screen()); break;
					case "quit": host.Quit(); return 0;
					default: Console.WriteLine("Unknown command. Commands: click NAME, key NAME, touch NAME, wait SECONDS, screen, quit"); break;
				}
			}
			catch (Exception e)
			{
				Console.WriteLine("Error: " + e.Message);
			}
		}
		host.Quit();
		return 0;
	}
}
