using UnityEngine;

/// <summary>
/// Very simple script showing how easy it is to create your own item slot logic.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	public InvEquipment equipment;
	public InvBaseItem.Slot slot;

	/// <summary>
	/// Shows an empty slot when no equipment is assigned.
	/// </summary>
	protected override InvGameItem observedItem { get { return (equipment != null) ? equipment.GetItem(slot) : null; } }

	protected override InvGameItem Replace (InvGameItem item)
	{
		// With no equipment, the item is handed back unchanged, so nothing is stored.
		return (equipment != null) ? equipment.Replace(slot, item) : item;
	}
}
