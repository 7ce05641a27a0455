/*
 * Tracks missions per score level. They are read from the "statItems" XML resource, and only the
 * current level's missions are copied into `filteredByLevelItems`, so all progress goes to that
 * list. Game events reach them through `includeAction`. When exactly three missions of the level
 * are done, the level goes up and the list is rebuilt for the new level. Progress is saved to a
 * binary file and replayed on load for the matching level only.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

public class StatisticsManager {

	private static StatisticsManager instance;

	public List<StatItem> statistics;

	public List<StatItem> filteredByLevelItems;

	private bool initialized;

	public static StatisticsManager Instance {
		get {
			if (instance == null) {
				instance = new StatisticsManager();
			}
			
			return instance;
		}
	}

	/// <summary>
	/// Parses the mission definitions, filters them by level, then restores saved progress. The
	/// saved values are replayed through `includeAction` with `installState` set, which clamps them
	/// at each goal without showing notifications. The replay must come after `filterByLevel`,
	/// because `includeAction` works only on the filtered list.
	/// </summary>
	public void initilaizeItems()
	{
		if (initialized)
		{
			return;
		}

		var textAsset = (TextAsset) Resources.Load("statItems");
		Stream stream = new MemoryStream(textAsset.bytes);
		
		XDocument xmlM = XDocument.Load(stream);
		var root = xmlM.Root;
		
		statistics = root
			.Element("statItems")
			.Elements("item")
			.Select(e => new StatItem
			{
				type = (string) e.Attribute("type"),
				subType = (string) e.Attribute("subtype"),
				goalValue = (int) e.Attribute("goal"),
				level = (int) e.Attribute("level"), 
				translates = e
					.Element("fields")
					.Elements("TranslatedString")
					.Select( p => new TranslatedString
					{
						lang = (string) p.Attribute("lang"),
						name = (string) p.Element("name")
					})
					.ToDictionary( p => p.lang)
			})
			.ToList();

		filterByLevel();

		if (File.Exists(Application.persistentDataPath + "/spacestatistics.dat"))
		{
			BinaryFormatter bf = new BinaryFormatter();
			using FileStream file = File.Open(Application.persistentDataPath + "/spacestatistics.dat", FileMode.Open);
			StatData data;
			try {
				data = (StatData)bf.Deserialize(file);
			} catch (SerializationException) {
				data = new StatData { items = new StatItemSerializable[0] };
			}
			
			foreach (var item in data.items)
			{
				// Progress saved under a different level is dropped.
				if (item.level == GameManager.Instance.ScoreCoefficient)
				{
					includeAction(item.itemType, item.subType, item.currentValue, true);
				}
			}
			file.Close();
		}
		
		initialized = true;
	}

	/// <summary>
	/// Resets unfinished "one_game" missions first, so partial single-game progress is never saved.
	/// Entries at zero are then skipped.
	/// </summary>
	public void saveStat()
	{
		if (filteredByLevelItems == null || filteredByLevelItems.Count == 0)
		{
			return;
		}
		ResetUnfinishedLevelMissions();
		
		BinaryFormatter bf = new BinaryFormatter();
		
		FileStream file = File.Create(Application.persistentDataPath + "/spacestatistics.dat");
		
		StatData data = new StatData();
		StatItemSerializable tempItem;
		
		List<StatItemSerializable> items = new List<StatItemSerializable>();
		foreach (var item in filteredByLevelItems)
		{
			if (item.Value == 0.0f)
			{
				continue;
			}

			tempItem = new StatItemSerializable();
			tempItem.itemType = item.type;
			tempItem.subType = item.subType;
			tempItem.currentValue = item.Value;
			tempItem.level = GameManager.Instance.ScoreCoefficient;
			
			items.Add(tempItem);
		}
		data.items = items.ToArray();

		bf.Serialize(file, data);
		file.Close();
	}

	/// <summary>
	/// Rebuilds the current level's list from the full definitions. Level 13's "buy_police" mission
	/// counts as done if the "police_taxi" car is owned. Level 14's "up_shiled_to_max" mission
	/// counts as done if the shield upgrade is at level 5, which needs the inventory started first.
	/// </summary>
	public void filterByLevel()
	{
		filteredByLevelItems = new List<StatItem>();
		foreach (var item in statistics)
		{
			if (item.level == GameManager.Instance.ScoreCoefficient)
			{
				if (GameManager.Instance.ScoreCoefficient == 13 && item.type == "buy_police" && InventoryManager.Instance.carExist("police_taxi"))
				{
					item.Value = 1.0f;
				}
				else if (GameManager.Instance.ScoreCoefficient == 14 && item.type == "up_shiled_to_max" && 
					InventoryManager.Instance.upgradeItemValue("upgrade_shield") == 5)
				{
					item.Value = 1.0f;
				}

				filteredByLevelItems.Add(item);
			}
		}
	}

	/// <summary>
	/// Returns null for any index outside 0 to Count − 1.
	/// </summary>
	public StatItem getItemInCurrentLevel(int itemId)
	{
		if (itemId < 0 || itemId > filteredByLevelItems.Count - 1)
		{
			return null;
		}

		return filteredByLevelItems[itemId];
	}

	/// <summary>
	/// Adds `value` to every current mission whose type contains `type`. If a mission has a
	/// subtype, the incoming subtype must be non-empty and contained in it. Missions without a
	/// subtype accept any subtype. For example, goal 5 and value 4 plus 3 clamps to 5 and marks the
	/// mission complete. Finished missions are left alone.
	/// </summary>
	public void includeAction(string type, string subtype, float value, bool installState = false)
	{
		int id = 0;
		foreach (var item in filteredByLevelItems)
		{
			// Counted before any check, so `id` is the mission's 1-based position in the filtered
			// list, used in the notification text.
			id ++;
			// mismatch type
			if(!item.type.Contains(type))
			{
				continue;
			}

			// mismatch subtype
			if (item.subType != string.Empty)
			{
				if (subtype == string.Empty || !item.subType.Contains(subtype))
				{
					continue;
				}
			}

			if (item.Value >= item.goalValue)
			{
				continue;
			}

			if (item.Value + value >= item.goalValue)
			{
				item.Value = item.goalValue;
				
				// Each mission notifies once, and never while saved progress is being restored.
				if (!item.isShown && !installState)
				{
					NotificationManager.Instance.showNotification("You finish Mission  " + id.ToString(), null);
					
					item.isShown = true;
				}
			}
			else
			{
				item.Value += value;
			}
		}

		checkIsFinisehd();
	}

	/// <summary>
	/// Missions meant to be done within one game lose any progress short of the goal.
	/// </summary>
	public void ResetUnfinishedLevelMissions()
	{
		foreach (var item in filteredByLevelItems)
		{
			if (item.type.Contains("one_game") && item.Value < item.goalValue)
			{
				item.Value = 0.0f;
			}
		}
	}

	/// <summary>
	/// Marks the indexed mission as complete, for example after it is paid for. It notifies using
	/// the 1-based number.
	/// </summary>
	public void CloseMissionByMoney(int missionId)
	{
		if (missionId > filteredByLevelItems.Count - 1)
		{
			return;
		}
		StatItem missionItem = filteredByLevelItems[missionId];
		missionItem.Value = missionItem.goalValue;
		NotificationManager.Instance.showNotification("You finish Mission " + (missionId + 1).ToString(), null);
	
		missionItem.isShown = true;

		checkIsFinisehd();
	}

	/// <summary>
	/// Exactly three missions reporting done raise the score level, announce it, save the game
	/// manager and reload the list for the new level. The new list then shows the next level's
	/// missions.
	/// </summary>
	private void checkIsFinisehd()
	{
		int finishedCount = 0;
		foreach (var item in filteredByLevelItems)
		{
			if (item.isDone)
			{
				finishedCount++;
			}
		}
		
		if (finishedCount == 3)
		{
			GameManager.Instance.ScoreCoefficient ++;
			NotificationManager.Instance.showNotification("Level UP!", null);
			GameManager.Instance.save();

			filterByLevel();
		}
	}
}

[System.Serializable]
class StatData {
	public StatItemSerializable[] items;
}

[System.Serializable]
class StatItemSerializable {
	public string itemType;
	public string subType;
	public float currentValue;
	public int level;
}
