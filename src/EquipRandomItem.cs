using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Attach this script to a button in order to add random items to the equipment when it gets clicked.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	/// <summary>
	/// NGUI calls this when the button is clicked.
	/// </summary>
	void OnClick ()
	{
		// Does nothing without an equipment target.
		if (equipment == null) return;

		// Assume that the equipment will use the game database
		List<InvBaseItem> items = InvDatabase.list[0].items;
		// Does nothing on an empty list. The list index becomes the item ID, so the first
		// database's IDs must match list positions.
		if (items.Count == 0) return;

		// Values used to generate random attributes
		int maxQuality = 12; //(int)InvGameItem.Quality.Fragile -- don't make fragile items random.

		// Randomly pick an item ID
		int index = Random.Range(0, items.Count);

		// Get the item base
		InvBaseItem baseItem = items[index];

		// The item's ID should match the retrieved index
		InvGameItem item = new InvGameItem(index, baseItem);

		// Give it a random quality
		item.quality = (InvGameItem.Quality)Random.Range(0, maxQuality);

		// Item level is at least what the item specifies, but it can be modified by having a higher monster level.
		item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);

		// Equip the item
		equipment.Equip(item);
	}
}
