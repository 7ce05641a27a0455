using UnityEngine;

/// <summary>
/// One item of the store or the garage: its price, how many one purchase gives and how many the
/// player holds.
/// </summary>
public class StoreItem {

	public string title;
	public int cost;
	public string type;
	public int amountInInventory;
	public int amount;
	public Sprite icon;
	public string description;
	public bool isSelected;
}
