/*
 * Holds one match-3 level's settings and board grid, with conversion to and from JSON through the
 * Boomlagoon library. DeserializeJson writes into an existing instance, field by field, and
 * SerializeJson builds the reverse object; Serialize and Deserialize wrap them with text. Grid
 * access goes through offsetX and offsetY, which shift playable coordinates into the rows list.
 * Check and FixLevelFormat repair or migrate the grid. The counters, hashes and target-text
 * builders read the grid and the fields, so they depend on rows already covering the playable
 * area.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using UnityEngine;

using Boomlagoon.JSON;

/// <summary>
/// Serializable lets Unity store the fields, and the Header attributes group them in the Inspector.
/// </summary>
[System.Serializable]
public class LevelConfig : LevelConfigBoard
{

	[Header("Match3")]
	public int numberOfColumns;
	/// <summary>
	/// Defaults to 6 only on construction; DeserializeJson overwrites it unconditionally with
	/// GetLong.
	/// </summary>
	public int numberOfColours = 6;
	public int numberOfRows;
	public float addTimeForEveryMove = 0;
	public bool ignoreComboOnMove = false;
	/// <summary>
	/// Any value above zero makes IsChocolateTimer true.
	/// </summary>
	public float ChocolateSpawnDelay = 0;
	/// <summary>
	/// Grid storage, indexed rows[row + offsetY].cells[column + offsetX] by GetCell.
	/// </summary>
	public List<Row> rows;

	public List<Gate> gate = new List<Gate>();

	/// <summary>
	/// Shifts playable column indices into cells; with offsetX = 1, playable column 0 reads
	/// cells[1].
	/// </summary>
	public int offsetX;
	public int offsetY;

	public List<CandyWeight> ChangelingWeights = new List<CandyWeight>();

	public int defaultBombLife = 0;
	public List<BoosterCount> freeBoosters = new List<BoosterCount>();

	/// <summary>
	/// Parallel grid read by GetTestCell, which builds it on demand to match rows.
	/// </summary>
	public Test test;

	[Header("Milk Monsters")]
	public List<WinTarget> winTargets;
	public ItemKind follow;
	public List<ItemKind> follows;

	public bool doNotGenerateNormalCandies;
	public bool disableDynamicBorderGenerators;

	public List<Checkpoint> checkpoints;

	public LevelConfig()
	{
	}

	/// <summary>
	/// Parses the text into a JsonObject and hands it to DeserializeJson, so the same precondition
	/// on result applies.
	/// </summary>
	public static LevelConfig Deserialize(string s, LevelConfig result = null)
	{
		var config = JsonObject.Parse(s);
		return DeserializeJson(config, result);
	}

	/// <summary>
	/// Writes into the given result rather than creating one, so callers must pass an existing
	/// instance; a null source returns null before anything is touched. Int and bool fields are
	/// always overwritten. A float field changes only when GetNumber gives a non-NaN value. A list
	/// or nested object is replaced only when its key yields a non-null array or object, so
	/// otherwise the instance's current value survives.
	/// </summary>
	public static LevelConfig DeserializeJson(JsonObject source, LevelConfig result = null)
	{
		if (source == null)
			return null;
		result.numberOfColumns = (int)source.GetLong("numberOfColumns");
		result.numberOfRows = (int)source.GetLong("numberOfRows");
		result.numberOfColours = (int)source.GetLong("numberOfColours");
		// A NaN here leaves the field at its current value, so a fresh instance keeps 0.
		var tempValue1 = (float)source.GetNumber("addTimeForEveryMove");
		if (float.IsNaN(tempValue1) == false)
			result.addTimeForEveryMove = tempValue1;
		result.ignoreComboOnMove = source.GetBoolean("ignoreComboOnMove");
		var tempValue2 = (float)source.GetNumber("ChocolateSpawnDelay");
		if (float.IsNaN(tempValue2) == false)
			result.ChocolateSpawnDelay = tempValue2;
		{
			var array = source.GetArray("gate");
			if (array != null)
			{
				// A new list replaces the old one instead of appending, so loading twice doesn't
				// duplicate gates.
				result.gate = new List<Gate>();
				foreach (var sValue in array)
				{
					var value = Gate.DeserializeJson(sValue.Obj);
					result.gate.Add(value);
				}
			}
		}
		{
			var array = source.GetArray("rows");
			if (array != null)
			{
				result.rows = new List<Row>();
				foreach (var sValue in array)
				{
					var value = Row.DeserializeJson(sValue.Obj);
					result.rows.Add(value);
				}
			}
		}
		result.offsetX = (int)source.GetLong("offsetX");
		result.offsetY = (int)source.GetLong("offsetY");
		{
			var array = source.GetArray("ChangelingWeights");
			if (array != null)
			{
				result.ChangelingWeights = new List<CandyWeight>();
				foreach (var sValue in array)
				{
					var value = CandyWeight.DeserializeJson(sValue.Obj);
					result.ChangelingWeights.Add(value);
				}
			}
		}
		result.defaultBombLife = (int)source.GetLong("defaultBombLife");
		{
			var array = source.GetArray("freeBoosters");
			if (array != null)
			{
				result.freeBoosters = new List<BoosterCount>();
				foreach (var sValue in array)
				{
					var value = BoosterCount.DeserializeJson(sValue.Obj);
					result.freeBoosters.Add(value);
				}
			}
		}
		{
			var obj = source.GetObject("test");
			if (obj != null)
			{
				result.test = Test.DeserializeJson(obj);
			}
		}
		{
			var array = source.GetArray("winTargets");
			if (array != null)
			{
				result.winTargets = new List<WinTarget>();
				foreach (var sValue in array)
				{
					var value = WinTarget.DeserializeJson(sValue.Obj);
					result.winTargets.Add(value);
				}
			}
		}
		// Reset to the default first, so a missing or empty string, or a name that fails to parse,
		// leaves None. Enum.Parse throws before the assignment, and the catch only logs.
		result.follow = ItemKind.None;
		try	{
			var s = Utils.DecodeEncodedNonAsciiCharacters(source.GetString("follow"));
			if (s != String.Empty)
				result.follow = (ItemKind)Enum.Parse(typeof(ItemKind), s);

		} catch (Exception e) {
			Debug.LogError("Enum parse error " + e);
		}
		{
			var array = source.GetArray("follows");
			if (array != null)
			{
				// Each element follows the same rule as follow: an entry that fails to parse is
				// still added, as None, so the list length matches the JSON array.
				result.follows = new List<ItemKind>();
				foreach (var sValue in array)
				{
					var value = ItemKind.None;
					try	{
						var s = Utils.DecodeEncodedNonAsciiCharacters(sValue.Str);
						if (s != String.Empty)
							value = (ItemKind)Enum.Parse(typeof(ItemKind), s);

					} catch (Exception e) {
						Debug.LogError("Enum parse error " + e);
					}
					result.follows.Add(value);
				}
			}
		}
		result.doNotGenerateNormalCandies = source.GetBoolean("doNotGenerateNormalCandies");
		result.disableDynamicBorderGenerators = source.GetBoolean("disableDynamicBorderGenerators");
		{
			var array = source.GetArray("checkpoints");
			if (array != null)
			{
				result.checkpoints = new List<Checkpoint>();
				foreach (var sValue in array)
				{
					var value = Checkpoint.DeserializeJson(sValue.Obj);
					result.checkpoints.Add(value);
				}
			}
		}
		// secondStarKoef and the fields that follow are declared in LevelConfigBoard but are
		// filled by this same method.
		var tempValue = (float)source.GetNumber("secondStarKoef");
		if (float.IsNaN(tempValue) == false)
			result.secondStarKoef = tempValue;
		var tempValue3 = (float)source.GetNumber("thirdStarKoef");
		if (float.IsNaN(tempValue3) == false)
			result.thirdStarKoef = tempValue3;
		{
			var array = source.GetArray("TargetCandies");
			if (array != null)
			{
				result.TargetCandies = new List<ItemCount>();
				foreach (var sValue in array)
				{
					var value = ItemCount.DeserializeJson(sValue.Obj);
					result.TargetCandies.Add(value);
				}
			}
		}
		{
			var array = source.GetArray("ItemGenerator");
			if (array != null)
			{
				result.ItemGenerator = new List<ItemGeneratorConfig>();
				foreach (var sValue in array)
				{
					var value = ItemGeneratorConfig.DeserializeJson(sValue.Obj);
					result.ItemGenerator.Add(value);
				}
			}
		}
		{
			var array = source.GetArray("tutorial");
			if (array != null)
			{
				result.tutorial = new List<TutorialStep>();
				foreach (var sValue in array)
				{
					var value = TutorialStep.DeserializeJson(sValue.Obj);
					result.tutorial.Add(value);
				}
			}
		}
		result.tutorialRandomSeed = (int)source.GetLong("tutorialRandomSeed");
		result.IndexTotal = (int)source.GetLong("IndexTotal");
		// The Campaign, levelType, actionAfterLevelKind, levelDifficultyCategory, WinCondition and
		// backgroundKind blocks each set their default before parsing, so a bad or absent value
		// never keeps an older value.
		result.Campaign = Campaign.None;
		try	{
			var s = Utils.DecodeEncodedNonAsciiCharacters(source.GetString("Campaign"));
			if (s != String.Empty)
				result.Campaign = (Campaign)Enum.Parse(typeof(Campaign), s);

		} catch (Exception e) {
			Debug.LogError("Enum parse error " + e);
		}
		result.Index = (int)source.GetLong("Index");
		result.levelType = LevelType.Normal;
		try	{
			var s = Utils.DecodeEncodedNonAsciiCharacters(source.GetString("levelType"));
			if (s != String.Empty)
				result.levelType = (LevelType)Enum.Parse(typeof(LevelType), s);

		} catch (Exception e) {
			Debug.LogError("Enum parse error " + e);
		}
		result.actionAfterLevelKind = ActionAfterLevelKind.NextLevel;
		try	{
			var s = Utils.DecodeEncodedNonAsciiCharacters(source.GetString("actionAfterLevelKind"));
			if (s != String.Empty)
				result.actionAfterLevelKind = (ActionAfterLevelKind)Enum.Parse(typeof(ActionAfterLevelKind), s);

		} catch (Exception e) {
			Debug.LogError("Enum parse error " + e);
		}
		// Taken as GetString returns it, without the non-ASCII decoding that the enum names get.
		result.IntroScene = source.GetString("IntroScene");
		{
			var obj = source.GetObject("requirements");
			if (obj != null)
			{
				var value = LevelRequirements.DeserializeJson(obj);
				result.requirements = value;
			}
		}
		{
			var obj = source.GetObject("requirementsAutomatic");
			if (obj != null)
			{
				var value = LevelRequirements.DeserializeJson(obj);
				result.requirementsAutomatic = value;
			}
		}
		{
			var array = source.GetArray("rewards");
			if (array != null)
			{
				result.rewards = new List<Reward>();
				foreach (var sValue in array)
				{
					var value = Reward.DeserializeJson(sValue.Obj);
					result.rewards.Add(value);
				}
			}
		}
		var tempValue4 = (float)source.GetNumber("dynamicDifficultyBonus");
		if (float.IsNaN(tempValue4) == false)
			result.dynamicDifficultyBonus = tempValue4;
		var tempValue5 = (float)source.GetNumber("dynamicDifficultyFailInterval");
		if (float.IsNaN(tempValue5) == false)
			result.dynamicDifficultyFailInterval = tempValue5;
		result.levelDifficultyCategory = LevelDifficultyCategory.None;
		try	{
			var s = Utils.DecodeEncodedNonAsciiCharacters(source.GetString("levelDifficultyCategory"));
			if (s != String.Empty)
				result.levelDifficultyCategory = (LevelDifficultyCategory)Enum.Parse(typeof(LevelDifficultyCategory), s);

		} catch (Exception e) {
			Debug.LogError("Enum parse error " + e);
		}
		result.TargetScore = (int)source.GetLong("TargetScore");
		result.author = source.GetString("author");
		result.authorEmail = source.GetString("authorEmail");
		result.id = source.GetString("id");
		result.description = source.GetString("description");
		result.WinCondition = WinCondition.None;
		try	{
			var s = Utils.DecodeEncodedNonAsciiCharacters(source.GetString("WinCondition"));
			if (s != String.Empty)
				result.WinCondition = (WinCondition)Enum.Parse(typeof(WinCondition), s);

		} catch (Exception e) {
			Debug.LogError("Enum parse error " + e);
		}
		result.MoveLimit = (int)source.GetLong("MoveLimit");
		result.TimeLimit = (int)source.GetLong("TimeLimit");
		result.version = (int)source.GetLong("version");
		result.patchVersion = (int)source.GetLong("patchVersion");
		result.backgroundKind = BackgroundKind.None;
		try	{
			var s = Utils.DecodeEncodedNonAsciiCharacters(source.GetString("backgroundKind"));
			if (s != String.Empty)
				result.backgroundKind = (BackgroundKind)Enum.Parse(typeof(BackgroundKind), s);

		} catch (Exception e) {
			Debug.LogError("Enum parse error " + e);
		}
		return result;
	}

	/// <summary>
	/// Text form of SerializeJson, used through the base class override.
	/// </summary>
	public override string Serialize()
	{
		return SerializeJson().ToString();
	}


	/// <summary>
	/// Omits fields that hold their zero, false or null value. Enum fields are always written, by
	/// name and with non-ASCII characters encoded. A list is written when it is non-null, and a
	/// null entry becomes a JSON null, so element positions are kept.
	/// </summary>
	public JsonObject SerializeJson()
	{
		var result = new JsonObject();
		if (numberOfColumns != 0)
			result.Add("numberOfColumns", (long)numberOfColumns);
		if (numberOfRows != 0)
			result.Add("numberOfRows", (long)numberOfRows);
		if (numberOfColours != 0)
			result.Add("numberOfColours", (long)numberOfColours);
		if (addTimeForEveryMove != 0)
			result.Add("addTimeForEveryMove", (double)addTimeForEveryMove);
		if (ignoreComboOnMove != false)
			result.Add("ignoreComboOnMove", ignoreComboOnMove);
		if (ChocolateSpawnDelay != 0)
			result.Add("ChocolateSpawnDelay", (double)ChocolateSpawnDelay);
		if (gate != null)
		{
			var arrayvalue = new JSONArray();
			foreach (var svalue in gate)
			{
				if (svalue != null)
					arrayvalue.Add(svalue.SerializeJson());
				else
					arrayvalue.Add(new JSONValue((JsonObject)null));
			}
			result.Add("gate", arrayvalue);
		}
		if (rows != null)
		{
			var arrayvalue = new JSONArray();
			foreach (var svalue in rows)
			{
				if (svalue != null)
					arrayvalue.Add(svalue.SerializeJson());
				else
					arrayvalue.Add(new JSONValue((JsonObject)null));
			}
			result.Add("rows", arrayvalue);
		}
		if (offsetX != 0)
			result.Add("offsetX", (long)offsetX);
		if (offsetY != 0)
			result.Add("offsetY", (long)offsetY);
		if (ChangelingWeights != null)
		{
			var arrayvalue = new JSONArray();
			foreach (var svalue in ChangelingWeights)
			{
				if (svalue != null)
					arrayvalue.Add(svalue.SerializeJson());
				else
					arrayvalue.Add(new JSONValue((JsonObject)null));
			}
			result.Add("ChangelingWeights", arrayvalue);
		}
		if (defaultBombLife != 0)
			result.Add("defaultBombLife", (long)defaultBombLife);
		if (freeBoosters != null)
		{
			var arrayvalue = new JSONArray();
			foreach (var svalue in freeBoosters)
			{
				if (svalue != null)
					arrayvalue.Add(svalue.SerializeJson());
				else
					arrayvalue.Add(new JSONValue((JsonObject)null));
			}
			result.Add("freeBoosters", arrayvalue);
		}
		if (test != null)
			result.Add("test", test.SerializeJson());
		if (winTargets != null)
		{
			var arrayvalue = new JSONArray();
			foreach (var svalue in winTargets)
			{
				if (svalue != null)
					arrayvalue.Add(svalue.SerializeJson());
				else
					arrayvalue.Add(new JSONValue((JsonObject)null));
			}
			result.Add("winTargets", arrayvalue);
		}
		// Written unconditionally, even when None; DeserializeJson maps that name back through
		// Enum.Parse.
		result.Add("follow", Utils.EncodeNonAsciiCharacters(follow.ToString()));
		if (follows != null)
		{
			var arrayvalue = new JSONArray();
			foreach (var svalue in follows)
			{
				// Elements are written with plain ToString, while DeserializeJson passes each one
				// through the non-ASCII decoder.
				arrayvalue.Add(svalue.ToString());
			}
			result.Add("follows", arrayvalue);
		}
		if (doNotGenerateNormalCandies != false)
			result.Add("doNotGenerateNormalCandies", doNotGenerateNormalCandies);
		if (disableDynamicBorderGenerators != false)
			result.Add("disableDynamicBorderGenerators", disableDynamicBorderGenerators);
		if (checkpoints != null)
		{
			var arrayvalue = new JSONArray();
			foreach (var svalue in checkpoints)
			{
				if (svalue != null)
					arrayvalue.Add(svalue.SerializeJson());
				else
					arrayvalue.Add(new JSONValue((JsonObject)null));
			}
			result.Add("checkpoints", arrayvalue);
		}
		if (secondStarKoef != 0)
			result.Add("secondStarKoef", (double)secondStarKoef);
		if (thirdStarKoef != 0)
			result.Add("thirdStarKoef", (double)thirdStarKoef);
		if (TargetCandies != null)
		{
			var arrayvalue = new JSONArray();
			foreach (var svalue in TargetCandies)
			{
				if (svalue != null)
					arrayvalue.Add(svalue.SerializeJson());
				else
					arrayvalue.Add(new JSONValue((JsonObject)null));
			}
			result.Add("TargetCandies", arrayvalue);
		}
		if (ItemGenerator != null)
		{
			var arrayvalue = new JSONArray();
			foreach (var svalue in ItemGenerator)
			{
				if (svalue != null)
					arrayvalue.Add(svalue.SerializeJson());
				else
					arrayvalue.Add(new JSONValue((JsonObject)null));
			}
			result.Add("ItemGenerator", arrayvalue);
		}
		if (tutorial != null)
		{
			var arrayvalue = new JSONArray();
			foreach (var svalue in tutorial)
			{
				if (svalue != null)
					arrayvalue.Add(svalue.SerializeJson());
				else
					arrayvalue.Add(new JSONValue((JsonObject)null));
			}
			result.Add("tutorial", arrayvalue);
		}
		if (tutorialRandomSeed != 0)
			result.Add("tutorialRandomSeed", (long)tutorialRandomSeed);
		if (IndexTotal != 0)
			result.Add("IndexTotal", (long)IndexTotal);
		result.Add("Campaign", Utils.EncodeNonAsciiCharacters(Campaign.ToString()));
		if (Index != 0)
			result.Add("Index", (long)Index);
		result.Add("levelType", Utils.EncodeNonAsciiCharacters(levelType.ToString()));
		result.Add("actionAfterLevelKind", Utils.EncodeNonAsciiCharacters(actionAfterLevelKind.ToString()));
		if (IntroScene != null)
			result.Add("IntroScene", IntroScene);
		if (requirements != null)
			result.Add("requirements", requirements.SerializeJson());
		if (requirementsAutomatic != null)
			result.Add("requirementsAutomatic", requirementsAutomatic.SerializeJson());
		if (rewards != null)
		{
			var arrayvalue = new JSONArray();
			foreach (var svalue in rewards)
			{
				if (svalue != null)
					arrayvalue.Add(svalue.SerializeJson());
				else
					arrayvalue.Add(new JSONValue((JsonObject)null));
			}
			result.Add("rewards", arrayvalue);
		}
		if (dynamicDifficultyBonus != 0)
			result.Add("dynamicDifficultyBonus", (double)dynamicDifficultyBonus);
		if (dynamicDifficultyFailInterval != 0)
			result.Add("dynamicDifficultyFailInterval", (double)dynamicDifficultyFailInterval);
		result.Add("levelDifficultyCategory", Utils.EncodeNonAsciiCharacters(levelDifficultyCategory.ToString()));
		if (TargetScore != 0)
			result.Add("TargetScore", (long)TargetScore);
		if (author != null)
			result.Add("author", author);
		if (authorEmail != null)
			result.Add("authorEmail", authorEmail);
		if (id != null)
			result.Add("id", id);
		if (description != null)
			result.Add("description", description);
		result.Add("WinCondition", Utils.EncodeNonAsciiCharacters(WinCondition.ToString()));
		if (MoveLimit != 0)
			result.Add("MoveLimit", (long)MoveLimit);
		if (TimeLimit != 0)
			result.Add("TimeLimit", (long)TimeLimit);
		if (version != 0)
			result.Add("version", (long)version);
		if (patchVersion != 0)
			result.Add("patchVersion", (long)patchVersion);
		result.Add("backgroundKind", Utils.EncodeNonAsciiCharacters(backgroundKind.ToString()));
		return result;
	}

	/// <summary>
	/// Larger of the two dimensions; 9 columns by 7 rows gives 9.
	/// </summary>
	public int MaxSize	{
		get { return numberOfColumns > numberOfRows ? numberOfColumns : numberOfRows; }
	}

	public bool IsChocolateTimer	{
		get { return ChocolateSpawnDelay > 0f; }
	}

	/// <summary>
	/// Converts playable coordinates into storage indices; with offsetX = 1 and offsetY = 2,
	/// GetCell(0, 0) reads rows[2].cells[1]. Indexes outside the padded lists throw.
	/// </summary>
	public CellConfig GetCell(int column, int row)
	{
		return rows[row + offsetY].cells[column + offsetX];
	}

	/// <summary>
	/// Builds the test grid first when it is absent or has no rows, then applies the same offset
	/// mapping as GetCell.
	/// </summary>
	public TestCell GetTestCell(int column, int row)
	{
		if ((test == null) || (test.rows.Count == 0))
			CreateTest();
		return test.rows[row + offsetY].cells[column + offsetX];
	}

	/// <summary>
	/// Replaces any existing test with one TestRow per stored row, each as wide as that row's cells
	/// list, so offset indices line up with rows.
	/// </summary>
	void CreateTest()
	{
		test = new Test();
		for (int i = 0; i < rows.Count; i++)	{
			var newTestRow = new TestRow(i, rows[i].cells.Count);
			test.rows.Add(newTestRow);
		}
	}

	/// <summary>
	/// Builds a localization key from the win condition and the active limits. For example,
	/// WinCondition Scores with TimeLimit 60 and MoveLimit 0 gives "WinConditionScoresTimeLimit",
	/// and having both limits gives "...TimeLimitMoveLimit". The localized pattern receives {0}
	/// item descriptions, {1} TargetScore, {2} time text and {3} move text.
	/// </summary>
	public override string GetFullTargetText()
	{
		string resultString = string.Empty;

		var limitKeys = string.Empty;
		if (TimeLimit > 0)
			limitKeys += "TimeLimit";
		if (MoveLimit > 0)
			limitKeys += "MoveLimit";

		string statementKey = "WinCondition" + WinCondition + limitKeys;
		StringBuilder itemCountDescription = new StringBuilder();

		switch (WinCondition)	{
			case WinCondition.None:
				break;

			case WinCondition.Scores:
				break;

			case WinCondition.DestroyTargetItems:
			case WinCondition.CollectTargetItems:
			case WinCondition.ShowTargetItems:
				// Only target-item conditions fill {0}, one line per TargetCandies entry, so
				// TargetCandies must be non-null for them.
				foreach (var itemCount in TargetCandies)	{
					Utils.AppendLine(itemCountDescription, CandyHelper.GetItemCountDescription(itemCount));
				}
			break;

			case WinCondition.DestroyAllJelly:
			case WinCondition.DestroyAllChocolate:
			case WinCondition.DestroyAllMovingJelly:
			case WinCondition.DestroyAllCakeCandy:
			case WinCondition.DestroyAllCreme:
			case WinCondition.DestroyAllChangeling:
				break;
		}

		string time = string.Empty;
		if (TimeLimit > 0)
			time = LanguageUtils.ToFullStringTime(GlobalLogic.GetLimitUsingDynamicDifficulty(this, TimeLimit));

		string moves = string.Empty;
		if (MoveLimit > 0)	{
			var moveCount = GlobalLogic.GetLimitUsingDynamicDifficulty(this, MoveLimit);
			moves = LanguageUtils.GetUnits(moveCount, moveCount.ToString(), "Moves", "{0} {1}");
		}

		// Patterns that don't use every placeholder simply ignore the extra arguments; Trim drops
		// leading and trailing whitespace left by empty ones.
		resultString = string.Format(Localization.Get(statementKey), itemCountDescription, TargetScore, time, moves);

		return resultString.Trim();
	}

	/// <summary>
	/// Uses the key suffix "Short" and passes only {0} descriptions and {1} TargetScore.
	/// </summary>
	public override string GetShortTargetText()
	{

		string resultString = string.Empty;
		string statementKey = "WinCondition" + WinCondition + "Short";
		string itemCountDescription = string.Empty;
		switch (WinCondition)
		{
			case WinCondition.None:
			break;

			case WinCondition.Scores:
				break;

			case WinCondition.DestroyTargetItems:
			case WinCondition.CollectTargetItems:
				case WinCondition.ShowTargetItems:
				foreach (var itemCount in TargetCandies)
				{
					// Each description is prefixed with a newline and one more follows the loop;
					// the final Trim removes them only at the very start and end of the formatted
					// text.
					itemCountDescription += "\n" + CandyHelper.GetItemCountDescription(itemCount);
				}
				itemCountDescription += "\n";

				break;

				case WinCondition.DestroyAllJelly:
				case WinCondition.DestroyAllChocolate:
				case WinCondition.DestroyAllMovingJelly:
				case WinCondition.DestroyAllCakeCandy:
				case WinCondition.DestroyAllCreme:
				case WinCondition.DestroyAllChangeling:
				break;
		}

		resultString = string.Format(Localization.Get(statementKey), itemCountDescription, (TargetScore));

		return resultString.Trim();
	}

	/// <summary>
	/// Like GetShortTargetText, with the "Failed" key suffix, but it skips empty item descriptions
	/// and puts a localized reason line first.
	/// </summary>
	public override string GetLostTargetText(LostCondition lostCondition)
	{

		string resultString = string.Empty;
		string statementKey = "WinCondition" + WinCondition + "Failed";
		string itemCountDescription = string.Empty;
		switch (WinCondition)
		{
			case WinCondition.None:
			break;

			case WinCondition.Scores:
			break;

			case WinCondition.DestroyTargetItems:
			case WinCondition.CollectTargetItems:
			case WinCondition.ShowTargetItems:
			foreach (var itemCount in TargetCandies)	{
				var itemDescription = CandyHelper.GetItemCountDescription(itemCount);
				if (!string.IsNullOrEmpty (itemDescription)) {
					itemCountDescription += "\n" + itemDescription;
				}
			}
			itemCountDescription += "\n";
			break;

			case WinCondition.DestroyAllJelly:
			case WinCondition.DestroyAllChocolate:
			case WinCondition.DestroyAllMovingJelly:
			case WinCondition.DestroyAllCakeCandy:
			case WinCondition.DestroyAllCreme:
			case WinCondition.DestroyAllChangeling:
			break;
		}

		resultString = string.Format(Localization.Get(statementKey), itemCountDescription, (TargetScore));

		// Only TimeOut, MovesOut and ManualLost add a prefix; any other LostCondition leaves the
		// text unchanged.
		switch (lostCondition)
		{
			case LostCondition.TimeOut:
				resultString = Localization.Get("TimeOut") + "\n" + resultString;
				break;

			case LostCondition.MovesOut:
				resultString = Localization.Get("MovesOut") + "\n" + resultString;
				break;

			case LostCondition.ManualLost:
				resultString = Localization.Get("ManualLost") + "\n" + resultString;
				break;
		}
		return resultString.Trim();
	}

	/// <summary>
	/// Pads the grid so GetCell covers the whole playable area plus offsets. It only adds, and
	/// never trims extra rows or cells.
	/// </summary>
	public void Check()
	{
		if (rows.Count < numberOfRows + offsetY)
		{
			Debug.LogWarning(this.transform.name + ": rows.Count < numberOfRows - Adding missing rows");
			// With numberOfRows 8, offsetY 1 and 7 stored rows, 2 empty rows are added.
			var count = numberOfRows + offsetY - rows.Count;
			for (int i = 0; i < count; i++)	{
				rows.Add(new Row { cells = new List<CellConfig>() });
			}
		}

		// Runs after row padding, so newly added empty rows are also filled with default cells up
		// to numberOfColumns + offsetX.
		foreach (var row in rows)
		{
			if (row.cells.Count < numberOfColumns + offsetX)
			{
				Debug.LogWarning(this.transform.name + ": rows[].cells.Count < numberOfColumns - Adding missing columns");
				var count = numberOfColumns + offsetX - row.cells.Count;
				for (int i = 0; i < count; i++)	{
					row.cells.Add(GetDefaultCell());
				}
			}
		}

		if (IsMoveLimit == IsTimeLimit)
		{
		}
	}

	public override int GetScene()
	{
		return 2;
	}

	/// <summary>
	/// Hashes only the cell layout and win condition, one serialized cell per line, as Base64
	/// SHA-1. Reordering or changing any cell changes the result.
	/// </summary>
	public override string GetStructureHash()
	{
		StringBuilder summaryStringB = new StringBuilder();
		foreach (var row in rows)	{
			foreach (var cell in row.cells)	{
				Utils.AppendLine(summaryStringB, cell.Serialize());
			}
		}
		Utils.AppendLine(summaryStringB, WinCondition.ToString());
		return Encryption.Sha1ToBase64(summaryStringB.ToString());
	}

	/// <summary>
	/// Extends the structure hash with scoring, tutorial, generator and board settings. The order
	/// of appended lines is part of the hash, and every list iterated here must be non-null.
	/// </summary>
	public override string GetFullHash()
	{
		StringBuilder summaryStringB = new StringBuilder();
		foreach (var row in rows)	{
			foreach (var cell in row.cells)	{
				Utils.AppendLine(summaryStringB, cell.Serialize());
			}
		}
		Utils.AppendLine(summaryStringB, WinCondition.ToString());
		Utils.AppendLine(summaryStringB, TargetScore.ToString());
		Utils.AppendLine(summaryStringB, backgroundKind.ToString());
		Utils.AppendLine(summaryStringB, secondStarKoef.ToString());
		Utils.AppendLine(summaryStringB, thirdStarKoef.ToString());
		foreach (var targetCandy in TargetCandies)	{
			Utils.AppendLine(summaryStringB, targetCandy.Serialize());
		}
		foreach (var itemGenerator in ItemGenerator)	{
			Utils.AppendLine(summaryStringB, itemGenerator.Serialize());
		}
		foreach (var tutorialStep in tutorial)	{
			Utils.AppendLine(summaryStringB, tutorialStep.Serialize());
		}
		Utils.AppendLine(summaryStringB, tutorialRandomSeed.ToString());
		Utils.AppendLine(summaryStringB, numberOfColumns.ToString());
		Utils.AppendLine(summaryStringB, numberOfRows.ToString());
		Utils.AppendLine(summaryStringB, numberOfColours.ToString());
		Utils.AppendLine(summaryStringB, addTimeForEveryMove.ToString());
		Utils.AppendLine(summaryStringB, ignoreComboOnMove.ToString());
		Utils.AppendLine(summaryStringB, ChocolateSpawnDelay.ToString());
		foreach (var gateItem in gate)	{
			Utils.AppendLine(summaryStringB, gateItem.Serialize());
		}
		Utils.AppendLine(summaryStringB, offsetX.ToString());
		Utils.AppendLine(summaryStringB, offsetY.ToString());
		foreach (var changelingWeight in ChangelingWeights)	{
			Utils.AppendLine(summaryStringB, changelingWeight.Serialize());
		}
		Utils.AppendLine(summaryStringB, defaultBombLife.ToString());
		foreach (var freeBooster in freeBoosters)	{
			Utils.AppendLine(summaryStringB, freeBooster.Serialize());
		}
		foreach (var winTarget in winTargets)	{
			Utils.AppendLine(summaryStringB, winTarget.Serialize());
		}
		foreach (var gateItem in gate)	{
			Utils.AppendLine(summaryStringB, gateItem.Serialize());
		}
		Utils.AppendLine(summaryStringB, follow.ToString());
		foreach (var followItem in follows)	{
			Utils.AppendLine(summaryStringB, followItem.ToString());
		}
		Utils.AppendLine(summaryStringB, doNotGenerateNormalCandies.ToString());
		Utils.AppendLine(summaryStringB, disableDynamicBorderGenerators.ToString());
		foreach (var checkpoint in checkpoints)	{
			Utils.AppendLine(summaryStringB, checkpoint.Serialize());
		}
		return Encryption.Sha1ToBase64(summaryStringB.ToString());
	}
	
	/// <summary>
	/// Scans only the playable area through GetCell, so offset margins are excluded, and counts
	/// available cells of any of the four jelly kinds.
	/// </summary>
	internal int GetTotalNoOfJellies()
	{
		int noOfJellyCells = 0;

		for (int column = 0; column < numberOfColumns; column++)
		{
			for (int row = 0; row < numberOfRows; row++)
			{
				var cellConfig = GetCell(column, row);

				if (cellConfig.isAvalable)
				{
					switch (cellConfig.cellKind)
					{
						case CellKind.Jelly1:
						case CellKind.Jelly2:
						case CellKind.Jelly3:
						case CellKind.Jelly4:
						noOfJellyCells++;
						break;
					}
				}
			}
		}

		return noOfJellyCells;
	}

	/// <summary>
	/// Chocolate is counted by start item, not cell kind, which matches the form FixLevelFormat
	/// converts to.
	/// </summary>
	internal int GetTotalNoOfChocolate()
	{
		int noOfChocolateCells = 0;

		for (int column = 0; column < numberOfColumns; column++)
		{
			for (int row = 0; row < numberOfRows; row++)
			{
				var cellConfig = GetCell(column, row);

				if (cellConfig.isAvalable && cellConfig.startItem == ItemKind.Chocolate)
				{
					noOfChocolateCells++;
				}
			}
		}

		return noOfChocolateCells;
	}


	internal int GetTotalNoOfMovingJellies()
	{
		int noOfMovingCells = 0;

		for (int column = 0; column < numberOfColumns; column++)
		{
			for (int row = 0; row < numberOfRows; row++)
			{
				var cellConfig = GetCell(column, row);

				if (cellConfig.isAvalable)
				{
					switch (cellConfig.cellKind)
					{
						case CellKind.MovingJelly:
							noOfMovingCells++;
							break;
					}
				}
			}
		}

		return noOfMovingCells;
	}



	/// <summary>
	/// Counts available cells whose start item is Cake.
	/// </summary>
	internal int GetTotalNoOfCakes()
	{
		int noOfCakeCells = 0;

		for (int column = 0; column < numberOfColumns; column++)
		{
			for (int row = 0; row < numberOfRows; row++)
			{
				var cellConfig = GetCell(column, row);

				if (cellConfig.isAvalable)
				{
					switch (cellConfig.startItem)
					{
						case ItemKind.Cake:
							noOfCakeCells++;
							break;
					}
				}
			}
		}

		return noOfCakeCells;
	}

	/// <summary>
	/// Creme is read from startItem levels 1 to 4; CellKind creme values are converted by
	/// FixLevelFormat.
	/// </summary>
	internal int GetTotalNoOfCreme()
	{
		int noOfCreamCells = 0;

		for (int column = 0; column < numberOfColumns; column++)
		{
			for (int row = 0; row < numberOfRows; row++)
			{
				var cellConfig = GetCell(column, row);

				if (cellConfig.isAvalable)
				{
					switch (cellConfig.startItem)
					{
						case ItemKind.Creme1:
						case ItemKind.Creme2:
						case ItemKind.Creme3:
						case ItemKind.Creme4:
							noOfCreamCells++;
							break;
					}
				}
			}
		}

		return noOfCreamCells;
	}

	/// <summary>
	/// Accepts either the changeling flag or the NormalWithChangeling start item, so the count is
	/// correct before and after FixLevelFormat.
	/// </summary>
	internal int GetTotalNoOfChangelings()
	{
		int noOfChangelings = 0;

		for (int column = 0; column < numberOfColumns; column++)
		{
			for (int row = 0; row < numberOfRows; row++)
			{
				var cellConfig = GetCell(column, row);

				if (cellConfig.isAvalable && (cellConfig.changeling || cellConfig.startItem == ItemKind.NormalWithChangeling))
					noOfChangelings++;
			}
		}

		return noOfChangelings;
	}

	/// <summary>
	/// Rewrites cells that use the NormalWithChangeling start item or the Chocolate,
	/// ChocolateGenerator and Creme cell kinds into the cell-kind plus start-item form. It returns
	/// true when any cell changed so the caller knows to save. It scans every stored cell, offset
	/// margins included.
	/// </summary>
	public bool FixLevelFormat()
	{
		bool needSaveAsset = false;
		for (int row = 0; row < rows.Count; row++)
		{
			for (int column = 0; column < rows[row].cells.Count; column++)
			{
				var cell = rows[row].cells[column];
				if (cell.startItem == ItemKind.NormalWithChangeling)
				{
					cell.startItem = ItemKind.Normal;
					cell.changeling = true;
					needSaveAsset = true;
				}

				switch (cell.cellKind)
				{
					case CellKind.Chocolate:
						cell.cellKind = CellKind.Normal;
						cell.startItem = ItemKind.Chocolate;
						needSaveAsset = true;
						break;

					case CellKind.ChocolateGenerator:
						cell.cellKind = CellKind.Normal;
						cell.startItem = ItemKind.ChocolateGenerator;
						needSaveAsset = true;
						break;

					case CellKind.Creme3:
					{
						cell.cellKind = CellKind.Normal;
						cell.startItem = ItemKind.Creme1;
						needSaveAsset = true;
					}
					break;

					// This case sets both a creme start item and a Jelly2 cell kind, so the jelly
					// count and the creme count each include the cell afterwards.
					case CellKind.Creme12:
					{
						cell.startItem = ItemKind.Creme1;
						cell.cellKind = CellKind.Jelly2;
						needSaveAsset = true;
					}
					break;

					case CellKind.Creme14:
					{
						cell.startItem = ItemKind.Creme2;
						cell.cellKind = CellKind.Jelly2;
						needSaveAsset = true;
					}
					break;
				}
			}
		}
		return needSaveAsset;
	}

	/// <summary>
	/// Inserts a row at storage index i into rows, test and each tutorial step, then grows
	/// numberOfRows. The width comes from the first row, or numberOfColumns when rows is empty.
	/// test and tutorial must be non-null.
	/// </summary>
	public void AddRow(int i)
	{
		var newRow = new Row(rows.Count, rows.Count > 0 ? rows[0].cells.Count : numberOfColumns);
		rows.Insert(i, newRow);

		// Insert accepts an index up to Count, so grids shorter than i are left as they are rather
		// than failing.
		if (test.rows.Count >= i)
		{
			var newTestRow = new TestRow(rows.Count, rows.Count > 0 ? rows[0].cells.Count : numberOfColumns);
			test.rows.Insert(i, newTestRow);
		}

		foreach (var tutorialStep in tutorial)	{
			if (tutorialStep.rows.Count >= i)	{
				var newTutorialRow = new TutorialRow(rows.Count, rows.Count > 0 ? rows[0].cells.Count : numberOfColumns);
				tutorialStep.rows.Insert(i, newTutorialRow);
			}
		}

		numberOfRows++;
	}

	/// <summary>
	/// Removes storage row i from rows, and from test and each tutorial step only where that index
	/// exists. Nothing happens when either rows or numberOfRows is empty. i must be a valid index
	/// into rows.
	/// </summary>
	public void RemoveRow(int i)
	{
		if (rows.Count > 0 && numberOfRows > 0)
		{
			rows.RemoveAt(i);

			if (test.rows.Count > i)	{
				test.rows.RemoveAt(i);
			}

			foreach (var tutorialStep in tutorial)	{
				if (tutorialStep.rows.Count > i)	{
					tutorialStep.rows.RemoveAt(i);
				}
			}

			numberOfRows--;
		}
	}

	/// <summary>
	/// For DestroyAllChocolate levels, reports an error when the playable area has no available
	/// chocolate start items. Otherwise, and when chocolate is present, it returns the base class
	/// result.
	/// </summary>
	public string GetIntegrityCheckError()
	{
		if (WinCondition == WinCondition.DestroyAllChocolate)
		{
			var noOfChocolateCells = GetTotalNoOfChocolate();

			if (noOfChocolateCells <= 0)	{
				return "0 chocolate in " + this.name;
			}
		}

		return base.GetIntegrityCheckError();
	}
}
