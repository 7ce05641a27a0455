/*
 * Holds the player's garage catalogue, owned cars and selected missile as one lazily created
 * shared instance, and saves or loads them through a binary file under the persistent data path.
 * The `initilaize` method builds the fixed catalogue, overlays saved counts and cars on it, then
 * marks the selected missile; most other members read or change those same `StoreItem` objects.
 * Missiles are counted in packs and one of them is flagged as selected. Upgrades use
 * `amountInInventory` as their level, which sets both their next price and the ratio the ratio
 * getters return.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

public class InventoryManager {

	/// <summary>
	/// Created on first access to `Instance` and never replaced.
	/// </summary>
	private static InventoryManager instance;

	/// <summary>
	/// Car ids the player owns; `addCarToInventory` keeps it free of duplicates.
	/// </summary>
	public List<string> carsInventoryList = new List<string>();

	private bool initialized;

	/// <summary>
	/// Catalogue keyed by item type, such as "missile_syringe" or "upgrade_nitro". Stays null until
	/// `generateGarageItems` runs, and the methods that loop over it need it built.
	/// </summary>
	private Dictionary<string, StoreItem> garageInventoryDictioanry;

	private string currentMissile;

	/// <summary>
	/// Setting this re-flags which missile entry is selected, so the dictionary must already exist.
	/// </summary>
	public string CurrentMissile {
		get {
			return currentMissile;
		}
		set {
			currentMissile = value;
			updateMissiles();
		}
	}

	public static InventoryManager Instance {
		get {
			if (instance == null) {
				instance = new InventoryManager();
			}
			
			return instance;
		}
	}

	/// <summary>
	/// Runs its body only once. The catalogue must be built before `loadInventory`, which writes
	/// saved counts into the existing entries and ignores types it cannot find. The missile flags
	/// are refreshed only after the saved missile has been read.
	/// </summary>
	public void initilaize()
	{
		if (initialized)
		{
			return;
		}

		generateGarageItems();
		loadInventory();

		updateMissiles();
		
		initialized = true;

		// On a first run this adds one syringe pack, which also makes the syringe the current
		// missile.
		if (GameManager.Instance.IsFirstRun)
		{
			Instance.addToInventory("missile_syringe");
		}
	}

	/// <summary>
	/// Only items whose type contains "missile" are touched: the one that exactly equals
	/// `currentMissile` is flagged and the others are cleared. If `currentMissile` is null, no
	/// missile ends up selected.
	/// </summary>
	public void updateMissiles()
	{
		foreach (var storeItem in garageInventoryDictioanry.Values)
		{
			if (storeItem.type.Contains("missile"))
			{
				if (storeItem.type == currentMissile)
				{
					storeItem.isSelected = true;
				}
				else
				{
					storeItem.isSelected = false;
				}
			}
		}
	}

	/// <summary>
	/// Adds a whole pack: `amount` is the pack size, so buying a syringe pack moves 0 to 10. A
	/// missile you gain becomes the selected one.
	/// </summary>
	public StoreItem addToInventory(StoreItem item)
	{
		item.amountInInventory += item.amount;

		if (item.type.Contains("missile"))
		{
			currentMissile = item.type;
			updateMissiles();
		}

		return item;
	}

	/// <summary>
	/// Returns null and changes nothing when the type is not in the catalogue or the catalogue has
	/// not been built.
	/// </summary>
	public StoreItem addToInventory(string storeType)
	{
		StoreItem storeItem = getItem(storeType);
		if (storeItem != null)
		{
			return addToInventory(storeItem);
		}

		return null;
	}

	/// <summary>
	/// For upgrades the count is the level, so each purchase raises the level by one and then
	/// reprices the next step.
	/// </summary>
	public void updateUpgradeItem(StoreItem item)
	{
		item.amountInInventory++;

		updateCost(item);
	}

	/// <summary>
	/// Prices the next level and swaps the last three characters of the description, which the
	/// catalogue starts as "30%", for that step's percentage. For example, level 1 gives cost 3000
	/// and "...on 23%". Level 5 or higher matches no case, so cost and text keep their last values.
	/// </summary>
	private void updateCost(StoreItem sItem)
	{
		switch (sItem.amountInInventory)
		{
			case 0:
				sItem.cost = 1000;
				sItem.description = sItem.description.Remove(sItem.description.Length - 3) + "30%";
			break;
			case 1:
				sItem.cost = 3000;
				sItem.description = sItem.description.Remove(sItem.description.Length - 3) + "23%";
			break;
			case 2:
				sItem.cost = 5500;
				sItem.description = sItem.description.Remove(sItem.description.Length - 3) + "19%";
			break;
			case 3:
				sItem.cost = 11000;
				sItem.description = sItem.description.Remove(sItem.description.Length - 3) + "26%";
			break;
			case 4:
				sItem.cost = 15000;
				sItem.description = sItem.description.Remove(sItem.description.Length - 3) + "21%";
			break;
		}
	}

	/// <summary>
	/// Returns 0 when the catalogue is not built yet or the name is unknown, so callers cannot tell
	/// either case from level 0.
	/// </summary>
	public int upgradeItemValue(string upgradeItemName)
	{
		if (garageInventoryDictioanry == null)
		{
			return 0;
		}
		StoreItem storeItem;
		if (!garageInventoryDictioanry.TryGetValue(upgradeItemName, out storeItem))
		{
			return 0;
		}

		return storeItem.amountInInventory;
	}

	/// <summary>
	/// A linear check keeps each car id in the list only once.
	/// </summary>
	public void addCarToInventory(string carItem)
	{
		foreach (var item in carsInventoryList)
		{
			if (item == carItem)
			{
				return;
			}
		}

		carsInventoryList.Add(carItem);
	}

	public bool carExist(string carItem)
	{
		foreach (var item in carsInventoryList)
		{
			if (item == carItem)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Uses up one missile, but never takes the count below zero. During the tutorial, firing while
	/// it is on step 4 moves the tutorial on.
	/// </summary>
	public void fire(StoreItem sItem)
	{
		if (sItem.amountInInventory > 0)
		{
			sItem.amountInInventory--;
		}

		if (GameManager.Instance.tutorialState && TutotialControler.Instance != null && TutotialControler.Instance.currentStep == 4)
		{
			TutotialControler.Instance.nextStep();
		}
	}

	/// <summary>
	/// Returns null when the catalogue is missing or the type is not in it.
	/// </summary>
	public StoreItem getItem(string iType)
	{
		StoreItem storeItem = null;
		if (garageInventoryDictioanry != null)
		{
			garageInventoryDictioanry.TryGetValue(iType, out storeItem);
		}

		return storeItem;
	}

	/// <summary>
	/// Converts the nitro upgrade level into a ratio; the magnet and shield getters below do the
	/// same for their items. A missing item gives 0.
	/// </summary>
	public float getNitroUpgradeRatio()
	{
		StoreItem storeItem = getItem("upgrade_nitro");
		if (storeItem == null)
		{
			return 0.0f;
		}

		return getUpgradeValueByLevel(storeItem.amountInInventory);
	}

	public float getMagnetUpgradeRatio()
	{
		StoreItem storeItem = getItem("upgrade_magnet");
		if (storeItem == null)
		{
			return 0.0f;
		}

		return getUpgradeValueByLevel(storeItem.amountInInventory);
	}

	public float getShieldUpgradeRatio()
	{
		StoreItem storeItem = getItem("upgrade_shield");
		if (storeItem == null)
		{
			return 0.0f;
		}

		return getUpgradeValueByLevel(storeItem.amountInInventory);
	}

	/// <summary>
	/// Maps levels 0–5 to 0, 3, 6, 9, 14 and 19. Any other level, including a negative one or 6,
	/// falls through to 0.
	/// </summary>
	private float getUpgradeValueByLevel(int level)
	{
		switch (level)
		{
			case 0:
				return 0.0f;
			case 1:
				return 3.0f;
			case 2:
				return 6.0f;
			case 3:
				return 9.0f;
			case 4:
				return 14.0f;
			case 5:
				return 19.0f;
		}

		return 0.0f;
	}

	/// <summary>
	/// Reads the file written by `saveInventory`. If the file cannot be deserialized, it is treated
	/// as empty, which leaves every count as built and only adds the default car.
	/// </summary>
	public void loadInventory()
	{
		string fileName = Application.persistentDataPath + "/inventory.dat";

		if (File.Exists(fileName))
		{
			BinaryFormatter bf = new BinaryFormatter();

			using FileStream file = File.Open(Application.persistentDataPath + "/inventory.dat", FileMode.Open);
			InventoryData data;
			try {
				data = (InventoryData)bf.Deserialize(file);
			} catch (SerializationException) {
				data = new InventoryData { inventory = new InventoryItem[0], carItems = new string[0] };
			}

			// A null saved missile leaves any current selection in place.
			if (data.currentMissile != null)
			{
				currentMissile = data.currentMissile;
			}

			if (data.inventory.Count() > 0)
			{
				StoreItem datagarageItem;
			
				// inventory
				foreach (var item in data.inventory)
				{
					// Saved types that are no longer in the catalogue are skipped without notice.
					if (garageInventoryDictioanry.TryGetValue(item.type, out datagarageItem))
					{
						datagarageItem.type = item.type;
						datagarageItem.amountInInventory = item.amountInInventory;

						if (datagarageItem.type.Contains("upgrade"))
						{
							// Reprices each restored upgrade so its cost and description match the
							// loaded level.
							updateCost(datagarageItem);
						}
					}
				}
			}
			// cars
			if (data.carItems.Count() > 0)
			{
				// A non-empty saved car list replaces the in-memory list. An empty one adds "taxi"
				// to the existing list instead.
				carsInventoryList.Clear();
				foreach (var carItem in data.carItems)
				{
					carsInventoryList.Add(carItem);
				}
			}
			else
			{
				carsInventoryList.Add("taxi");
			}
			// close file
			file.Close();
		}
		else
		{
			// With no save file, the player starts owning only the taxi car.
			carsInventoryList.Add("taxi");
		}
	}

	/// <summary>
	/// Overwrites the inventory file with the selected missile, every catalogue item whose count is
	/// above zero, and the full car list. Items with zero are left out, which is fine because
	/// `loadInventory` leaves them at the built default of 0.
	/// </summary>
	public void saveInventory()
	{
		BinaryFormatter bf = new BinaryFormatter();
		
		FileStream file = File.Create(Application.persistentDataPath + "/inventory.dat");
		
		InventoryData data = new InventoryData();

		if (currentMissile != null)
		{
			data.currentMissile = currentMissile;
		}
		
		// save inventory
		InventoryItem temp;
		List<InventoryItem> items = new List<InventoryItem>();
		foreach (var garageItem in garageInventoryDictioanry.Values)
		{
			if (garageItem.amountInInventory > 0)
			{
				temp = new InventoryItem();
				temp.type = garageItem.type;
				temp.amountInInventory = garageItem.amountInInventory;
				
				items.Add(temp);
			}
		}
		data.inventory = items.ToArray();
		
		// save car inventory
		data.carItems = carsInventoryList.ToArray();

		bf.Serialize(file, data);
		file.Close();
	}

	/// <summary>
	/// Builds the catalogue once; later calls return at once. Each type key must be unique, because
	/// `Dictionary.Add` throws on a repeated key. Icons are loaded from Resources by sprite name.
	/// </summary>
	private void generateGarageItems()
	{
		if (garageInventoryDictioanry != null)
		{
			return;
		}

		garageInventoryDictioanry = new Dictionary<string, StoreItem>();
		StoreItem item;

		item = new StoreItem();
		item.title = "Syringe";
		item.cost = 400;
		item.type = "missile_syringe";
		item.amountInInventory = 0;
		item.amount = 10;
		item.icon = Resources.Load<Sprite>("missle1_icon");
		item.description = "Air-to-air missile. Short-range missile. Damage effect – low. 10 items.";
		garageInventoryDictioanry.Add(item.type, item);
		
		item = new StoreItem();
		item.title = "Ticket to hell";
		item.cost = 800;
		item.type = "missile_ticket";
		item.amountInInventory = 0;
		item.amount = 10;
		item.icon = Resources.Load<Sprite>("missle5_icon");
		item.description = "Air-to-air missile. Medium-range missile with one high-explosive missile. Damage effect – high. 10 items.";
		garageInventoryDictioanry.Add(item.type, item);

		item = new StoreItem();
		item.title = "Cosmic Box";
		item.cost = 500;
		item.type = "spacebox";
		item.amountInInventory = 0;
		item.amount = 1;
		item.icon = Resources.Load<Sprite>("spacebox_icon");
		item.description = "You can win: coins, rockets, lives.";
		garageInventoryDictioanry.Add(item.type, item);

		// missions
		item = new StoreItem();
		item.title = "skip mission";
		item.cost = 8000;
		item.type = "mission_1";
		item.amountInInventory = 0;
		item.amount = 0;
		item.icon = Resources.Load<Sprite>("mission1");
		item.description = "Skip first mission";
		garageInventoryDictioanry.Add(item.type, item);
		
		item = new StoreItem();
		item.title = "skip mission";
		item.cost = 8000;
		item.type = "mission_2";
		item.amountInInventory = 0;
		item.amount = 1;
		item.icon = Resources.Load<Sprite>("mission2");
		item.description = "Skip second mission";
		garageInventoryDictioanry.Add(item.type, item);
		
		item = new StoreItem();
		item.title = "skip mission";
		item.cost = 8000;
		item.type = "mission_3";
		item.amountInInventory = 0;
		item.amount = 2;
		item.icon = Resources.Load<Sprite>("mission3");
		item.description = "Skip third mission";
		garageInventoryDictioanry.Add(item.type, item);

		// upgrade items
		item = new StoreItem();
		item.title = "SHIELD";
		item.cost = 1000;
		item.type = "upgrade_shield";
		item.amountInInventory = 0;
		item.amount = 10;
		item.icon = Resources.Load<Sprite>("icon_shield");
		// Each upgrade description must end in a three-character percentage, because `updateCost`
		// cuts the last three characters and adds the new value.
		item.description = "Increase the duration of the Shield on 30%";
		garageInventoryDictioanry.Add(item.type, item);

		item = new StoreItem();
		item.title = "NITRO";
		item.cost = 1000;
		item.type = "upgrade_nitro";
		item.amountInInventory = 0;
		item.amount = 10;
		item.icon = Resources.Load<Sprite>("icon_nitro");
		item.description = "Increase the duration of the Nitro on 30%";
		garageInventoryDictioanry.Add(item.type, item);

		item = new StoreItem();
		item.title = "MAGNET";
		item.cost = 1000;
		item.type = "upgrade_magnet";
		item.amountInInventory = 0;
		item.amount = 10;
		item.icon = Resources.Load<Sprite>("icon_magnet");
		item.description = "Increase the duration of the Magnet on 30%";
		garageInventoryDictioanry.Add(item.type, item);
	}

	/// <summary>
	/// The list is new on each call, but it holds the same `StoreItem` objects, so changes made
	/// through it reach the catalogue.
	/// </summary>
	public List<StoreItem> getGarageItems()
	{
		List<StoreItem> garageItems = garageInventoryDictioanry.Values.ToList<StoreItem>();

		return garageItems;
	}
}

/// <summary>
/// Binary-serialized layout of the inventory file. Renaming or retyping its fields breaks reading
/// files that already exist.
/// </summary>
[System.Serializable]
class InventoryData {
	public InventoryItem[] inventory;
	public string[] carItems;
	public string currentMissile;
}

/// <summary>
/// Saved pair of item type and its count or level.
/// </summary>
[System.Serializable]
class InventoryItem {
	public int amountInInventory;
	public string type;
}
