using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// What every kind of level shares: its goal, its limits, its tutorial and its place in the game.
/// </summary>
[System.Serializable]
public abstract class LevelConfigBoard : MonoBehaviour
{
	public float secondStarKoef;
	public float thirdStarKoef;
	public List<ItemCount> TargetCandies;
	public List<ItemGeneratorConfig> ItemGenerator;
	public List<TutorialStep> tutorial;
	public int tutorialRandomSeed;

	public int IndexTotal;
	public Campaign Campaign;
	public int Index;
	public LevelType levelType;
	public ActionAfterLevelKind actionAfterLevelKind;
	public string IntroScene;
	public LevelRequirements requirements;
	public LevelRequirements requirementsAutomatic;
	public List<Reward> rewards;

	public float dynamicDifficultyBonus;
	public float dynamicDifficultyFailInterval;
	public LevelDifficultyCategory levelDifficultyCategory;

	public int TargetScore;
	public string author;
	public string authorEmail;
	public string id;
	public string description;
	public WinCondition WinCondition;
	public int MoveLimit;
	public int TimeLimit;
	public int version;
	public int patchVersion;
	public BackgroundKind backgroundKind;

	public abstract string Serialize();

	public abstract string GetFullTargetText();

	public abstract string GetShortTargetText();

	public abstract string GetLostTargetText(LostCondition lostCondition);

	public abstract int GetScene();

	public abstract string GetStructureHash();

	public abstract string GetFullHash();

	public bool IsMoveLimit	{
		get { return MoveLimit > 0; }
	}

	public bool IsTimeLimit	{
		get { return TimeLimit > 0; }
	}

	/// <summary>
	/// An available Normal cell whose start item is a Normal candy.
	/// </summary>
	public static CellConfig GetDefaultCell()
	{
		return new CellConfig { cellKind = CellKind.Normal, startItem = ItemKind.Normal, isAvalable = true };
	}

	/// <summary>
	/// A win condition that asks for target items cannot be won without any, so it is reported.
	/// Returns null when nothing is wrong.
	/// </summary>
	public string GetIntegrityCheckError()
	{
		switch (WinCondition)
		{
			case WinCondition.DestroyTargetItems:
			case WinCondition.CollectTargetItems:
			case WinCondition.ShowTargetItems:
				if (TargetCandies.Count == 0)
					return "0 target candies in " + this.name;
				break;
		}
		return null;
	}
}
