using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Example script showing how to add random items to an InvEquipment in run-time.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	/// <summary>
	/// List of item IDs to equip. For the sake of demonstration these correspond to the ones
	/// specified in the provided InvDatabase asset, but normally you would need to add all
	/// necessary items to the database yourself as the other script examples demonstrate.
	/// </summary>

	public int[] itemIDs;

	/// <summary>
	/// A one-shot setup: it equips a random item for each ID, then removes itself, even when the
	/// list is empty.
	/// </summary>
	void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			// Make sure there is an InvEquipment present
			InvEquipment equip = GetComponent<InvEquipment>();
			// If no InvEquipment is present, one is added so Equip always has a target.
			if (equip == null) equip = gameObject.AddComponent<InvEquipment>();

			// Values used to generate random attributes, defined here for performance reasons.
			int maxQuality = 12; //(int)InvGameItem.Quality.Fragile -- don't make fragile items random.

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int itemID = itemIDs[i];
				// Unknown IDs are logged and skipped, and the other items are still equipped.
				InvBaseItem baseItem = InvDatabase.FindByID(itemID);

				// Random.Range with ints excludes its upper bound, so quality falls in 0..11 and
				// 12 never appears.
				if (baseItem != null)
				{
					// Create the item
					InvGameItem item = new InvGameItem(itemID, baseItem);

					// Random quality item
					item.quality = (InvGameItem.Quality)Random.Range(0, maxQuality);

					// Item level is at least what the item specifies, but it can be modified by having a higher monster level.
					item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);

					// Equip the item
					equip.Equip(item);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + itemID);
			}
		}

		// Script is a one-time operation, so it can be removed at this point
		Destroy(this);
	}
}
