// The start: plays the engine's part. It boots the game (the first scene, whose GameData loads "MainMenu"
// after 2 s), then reads typed commands from standard input, one a line, and runs the frames they ask for.
using System;

namespace Player
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			var commands = new Commands();
			Console.Write(commands.Start(EditorScene.FirstScene(args, Scenes.First)));
			string line;
			while (!commands.Quit && (line = Console.ReadLine()) != null)
				Console.Write(commands.Run(line));
			return 0;
		}
	}
}
