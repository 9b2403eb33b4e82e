using UnityEngine;

/// <summary>
/// Very simple script showing how easy it is to create your own item slot logic.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Storage Slot")]
public class UIStorageSlot : UIItemSlot
{
	public UIItemStorage storage;
	public int slot;

	/// <summary>
	/// Shows an empty slot when no storage is assigned.
	/// </summary>
	protected override InvGameItem observedItem { get { return (storage != null) ? storage.GetItem(slot) : null; } }

	protected override InvGameItem Replace (InvGameItem item)
	{
		// With no storage, the item is returned unchanged and the slot stays empty.
		return (storage != null) ? storage.Replace(slot, item) : item;
	}
}
