// Stand-in for the Unity player's executable: `UnityPlayer [LEVEL]` starts the game at the first
// level of the build (or the level named), then reads the player's commands from standard input.
using System;
using UnityEngine;

namespace UnityPlayer
{
	static class Program
	{
		static void Main(string[] args)
		{
			Player.Start(args.Length > 0 ? args[0] : null);
			string line;
			while (!Engine.Quitted && (line = Console.ReadLine()) != null)
			{
				try
				{
					Player.Run(line);
				}
				catch (Exception e)
				{
					Console.WriteLine("error: " + e.Message);
				}
			}
			if (!Engine.Quitted)
				Application.Quit();
		}
	}
}
