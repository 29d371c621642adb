// The start: `dotnet run --project example [-- --seed N]`, then one command a line on stdin.
using System;

public static class Program {
	public static int Main(string[] args) {
		int? seed = null;
		for (int i = 0; i + 1 < args.Length; i++)
			if (args[i] == "--seed") seed = int.Parse(args[i + 1]);
		Host.Start(seed: seed);
		string line;
		while ((line = Console.ReadLine()) != null)
			if (!Host.Command(line)) break;
		return 0;
	}
}
