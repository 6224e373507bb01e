using System;
using System.Collections.Concurrent;

public static class GlobalLogic
{
	/// <summary>
	/// The failed tries of each level, by level id, as the game records them.
	/// </summary>
	public static readonly ConcurrentDictionary<string, int> failedTries = new ConcurrentDictionary<string, int>();

	/// <summary>
	/// The limit grows by dynamicDifficultyBonus, a fraction of the limit, for every
	/// dynamicDifficultyFailInterval failed tries of the level. No bonus while the interval is 0.
	/// </summary>
	public static int GetLimitUsingDynamicDifficulty(LevelConfigBoard level, int limit)
	{
		if (level.dynamicDifficultyFailInterval <= 0)
			return limit;
		int fails;
		failedTries.TryGetValue(level.id ?? string.Empty, out fails);
		var steps = (int)(fails / level.dynamicDifficultyFailInterval);
		return limit + (int)Math.Round(limit * level.dynamicDifficultyBonus * steps);
	}
}
