// Does the host's part, as Unity and the level editor do: creates the component, loads a level file
// into it, runs the editor's load steps and prints what the game asks of it.
using System;
using System.IO;

public static class Program
{
	public static int Main(string[] args)
	{
		if (args.Length != 1)
		{
			Console.Error.WriteLine("usage: dotnet run --project example -- level.json");
			return 2;
		}
		var level = new LevelConfig { name = Path.GetFileNameWithoutExtension(args[0]) };
		LevelConfig.Deserialize(File.ReadAllText(args[0]), level);
		level.FixLevelFormat();
		level.Check();

		Console.WriteLine("Full target: " + level.GetFullTargetText());
		Console.WriteLine("Short target: " + level.GetShortTargetText());
		Console.WriteLine("Lost target (MovesOut): " + level.GetLostTargetText(LostCondition.MovesOut));
		Console.WriteLine("Integrity: " + (level.GetIntegrityCheckError() ?? "OK"));
		Console.WriteLine("Structure hash: " + level.GetStructureHash());
		Console.WriteLine("Full hash: " + level.GetFullHash());
		Console.WriteLine(level.Serialize());
		return 0;
	}
}
