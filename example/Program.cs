// The start: `dotnet run --project example` plays the game on typed commands (see Commands);
// `dotnet run --project example -- helpers` runs the example of the scene helpers.
using System;

public static class Program {
	public static void Main(string[] args) {
		if (args.Length > 0 && args[0] == "helpers") {
			Helpers.Run(Console.Out);
			return;
		}
		Game_Scene.Load(Environment.TickCount);
		Commands.real_time = true;
		Commands.Run(Console.In, Console.Out);
	}
}
