// The start: runs the game's scenes from scene 0 and carries out typed commands, one a line.
using System;

public static class Program
{
	public static void Main()
	{
		var session = new Session();
		Console.WriteLine(session.Begin());
		string line;
		while (!session.Over && (line = Console.ReadLine()) != null)
		{
			string printed = session.Execute(line);
			if (printed != "") Console.WriteLine(printed);
		}
	}
}
