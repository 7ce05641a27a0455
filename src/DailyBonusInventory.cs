/*
 * Holds the fixed, ordered list of daily bonus rewards. initialize builds the list, and
 * getDailyBonus reads it by index, so initialize must run before any lookup.
 */
using System.Collections.Generic;

public class DailyBonusInventory {
	
	public static List<DailyBonusItem> items = new List<DailyBonusItem>(); 
	
	private static bool initialized = false;
	
	public static void initialize()
	{
		// This guard keeps repeated calls from appending the five entries again, which would shift
		// nothing but would grow the list.
		if(initialized) return;
		DailyBonusItem item = new DailyBonusItem();
		item.cost = 3;
		item.prizeType = "coins";
		item.prizeValue = 500;
		items.Add(item);
		
		item = new DailyBonusItem();
		item.cost = 5;
		item.prizeType = "coins";
		item.prizeValue = 700;
		items.Add(item);
		
		item = new DailyBonusItem();
		item.cost = 7;
		item.prizeType = "coins";
		item.prizeValue = 1000;
		items.Add(item);
		
		item = new DailyBonusItem();
		item.cost = 10;
		item.prizeType = "coins";
		item.prizeValue = 1500;
		items.Add(item);
		
		
		item = new DailyBonusItem();
		item.cost = 10;
		item.prizeType = "cosmicBox";
		item.prizeValue = 1;
		items.Add(item);
		
		initialized = true;
	}
	
	/// <summary>
	/// id is a list index from 0 to 4. An index past the end, or any index before initialize has
	/// run, makes the List indexer throw ArgumentOutOfRangeException.
	/// </summary>
	public static DailyBonusItem getDailyBonus(int id)
	{
		return DailyBonusInventory.items[id];
	}
}
