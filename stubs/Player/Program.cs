// Stand-in for the Unity player: loads scene "Stage1", then runs the typed commands (standard input or a
// file given as argument), one a line; see Commands. GAME_API_URL points the game at its web API.
using System;
using System.IO;
using UnityEngine;

namespace Player
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			string api = Environment.GetEnvironmentVariable("GAME_API_URL");
			if (!string.IsNullOrEmpty(api)) Property.ApiUrl = api.EndsWith("/") ? api : api + "/";
			Scenes.Register();
			EngineHost.LoadScene("Stage1");
			Commands commands = new Commands();
			TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
			bool echo = args.Length > 0 || Console.IsInputRedirected;
			Console.WriteLine("Scene Stage1 loaded. Commands: " + Commands.Help);
			string line;
			while (!commands.Quit && (line = input.ReadLine()) != null)
			{
				line = line.Trim();
				if (line.Length == 0 || line.StartsWith("#")) continue;
				if (echo) Console.WriteLine("> " + line);
				Console.WriteLine(commands.Run(line));
			}
			return 0;
		}
	}
}
