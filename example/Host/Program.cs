// The start: runs the game in GameHost and reads commands on standard input, one a line:
// wait N · tap X Y · drag X1 Y1 X2 Y2 · key Escape · text STRING · screen · quit
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static void Main(string[] p_args)
	{
		string dataPath = p_args.Length > 0 ? p_args[0] : Path.Combine(Path.GetTempPath(), "game-data");
		Directory.CreateDirectory(dataPath);
		GameHost host = new GameHost(dataPath);
		string line;
		while (!host.quit && null != (line = Console.ReadLine()))
		{
			string[] words = line.Trim().Split(' ', 2);
			string[] numbers = words.Length > 1 ? words[1].Split(' ') : new string[0];
			switch (words[0])
			{
				case "wait":
					host.wait(int.Parse(numbers[0]));
					break;
				case "tap":
					host.tap(float.Parse(numbers[0]), float.Parse(numbers[1]));
					break;
				case "drag":
					host.drag(float.Parse(numbers[0]), float.Parse(numbers[1]), float.Parse(numbers[2]), float.Parse(numbers[3]));
					break;
				case "key":
					host.key((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
					break;
				case "text":
					Console.WriteLine(host.text(words.Length > 1 ? words[1] : string.Empty) ? "text answered" : "no text input is open");
					break;
				case "screen":
					Console.Write(host.screen());
					Console.WriteLine("--");
					break;
				case "quit":
					return;
				case "":
					break;
				default:
					Console.WriteLine("unknown command: " + words[0]);
					break;
			}
		}
		Console.WriteLine(host.quit ? "the game quit" : "end of input");
	}
}
