// Stand-in for the NGUI example inventory system: item database, items and equipment.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class InvBaseItem
{
	public enum Slot { None, Weapon, Shield, Body, Shoulders, Bracers, Boots, Trinket, _LastDoNotUse }

	public int id16;
	public string name;
	public Slot slot = Slot.None;
	public int minItemLevel = 1;
	public int maxItemLevel = 50;
	public GameObject attachment;
	public Color color = Color.white;
}

[Serializable]
public class InvGameItem
{
	public enum Quality { Broken, Cursed, Damaged, Worn, Sturdy, Polished, Improved, Crafted, Superior, Enchanted, Epic, Legendary }

	[SerializeField] int mBaseItemID = 0;

	public Quality quality = Quality.Sturdy;
	public int itemLevel = 1;

	InvBaseItem mBaseItem;

	public InvGameItem (int id, InvBaseItem bi) { mBaseItemID = id; mBaseItem = bi; }

	public int baseItemID { get { return mBaseItemID; } }

	public InvBaseItem baseItem
	{
		get
		{
			if (mBaseItem == null) mBaseItem = InvDatabase.FindByID(baseItemID);
			return mBaseItem;
		}
	}

	public string name { get { return baseItem == null ? null : quality.ToString() + " " + baseItem.name; } }
}

public class InvDatabase : MonoBehaviour
{
	static List<InvDatabase> mList = new List<InvDatabase>();

	public int databaseID = 0;
	public List<InvBaseItem> items = new List<InvBaseItem>();

	public static InvDatabase[] list { get { mList.RemoveAll(db => db == null); return mList.ToArray(); } }

	void OnEnable () { if (!mList.Contains(this)) mList.Add(this); }

	void OnDisable () { mList.Remove(this); }

	InvBaseItem GetItem (int id16)
	{
		foreach (InvBaseItem item in items) if (item.id16 == id16) return item;
		return null;
	}

	static InvDatabase GetDatabase (int dbID)
	{
		foreach (InvDatabase db in list) if (db.databaseID == dbID) return db;
		return null;
	}

	public static InvBaseItem FindByID (int id32)
	{
		InvDatabase db = GetDatabase(id32 >> 16);
		return (db != null) ? db.GetItem(id32 & 0xFFFF) : null;
	}
}

public class InvEquipment : MonoBehaviour
{
	InvGameItem[] mItems;

	public InvGameItem Replace (InvBaseItem.Slot slot, InvGameItem item)
	{
		InvBaseItem baseItem = (item != null) ? item.baseItem : null;
		if (slot == InvBaseItem.Slot.None)
		{
			if (item != null) Debug.LogWarning("Can't equip \"" + item.name + "\" because it doesn't specify an item slot");
			return item;
		}
		if (baseItem != null && baseItem.slot != slot) return item;
		if (mItems == null) mItems = new InvGameItem[(int)InvBaseItem.Slot._LastDoNotUse];
		InvGameItem prev = mItems[(int)slot - 1];
		mItems[(int)slot - 1] = item;

		// The attachment points (InvAttachmentPoint) live with the game's scripts: found by their slot field and Attach method.
		foreach (MonoBehaviour mb in GetComponentsInChildren<MonoBehaviour>())
		{
			// Attachment points are looked up again on every call here; NGUI's InvEquipment finds
			// them once and keeps them.
			FieldInfo slotField = mb.GetType().GetField("slot");
			MethodInfo attach = mb.GetType().GetMethod("Attach", new Type[] { typeof(GameObject) });
			if (slotField == null || attach == null || slotField.FieldType != typeof(InvBaseItem.Slot)) continue;
			if ((InvBaseItem.Slot)slotField.GetValue(mb) != slot) continue;
			GameObject go = attach.Invoke(mb, new object[] { baseItem != null ? baseItem.attachment : null }) as GameObject;
			if (baseItem != null && go != null)
			{
				Renderer ren = go.GetComponent<Renderer>();
				if (ren != null) ren.material.color = baseItem.color;
			}
		}
		return prev;
	}

	public InvGameItem Equip (InvGameItem item)
	{
		if (item == null) return null;
		InvBaseItem baseItem = item.baseItem;
		if (baseItem != null) return Replace(baseItem.slot, item);
		Debug.LogWarning("Can't resolve the item ID of " + item.baseItemID);
		return item;
	}

	public InvGameItem GetItem (InvBaseItem.Slot slot)
	{
		int index = (int)slot - 1;
		if (slot != InvBaseItem.Slot.None && mItems != null && index < mItems.Length) return mItems[index];
		return null;
	}
}

public abstract class UIItemSlot : MonoBehaviour
{
	public UILabel label;

	InvGameItem mItem;
	string mText = "";

	static InvGameItem mDraggedItem;

	protected abstract InvGameItem observedItem { get; }

	protected abstract InvGameItem Replace (InvGameItem item);

	protected void OnClick ()
	{
		if (mDraggedItem != null)
		{
			OnDrop(null);
		}
		else if (mItem != null)
		{
			// No grab sound plays and no drag cursor appears here, unlike NGUI's UIItemSlot.
			mDraggedItem = Replace(null);
		}
	}

	protected void OnDrag (Vector2 delta)
	{
		if (mDraggedItem == null && mItem != null) mDraggedItem = Replace(null);
	}

	protected void OnDrop (GameObject go)
	{
		mDraggedItem = Replace(mDraggedItem);
	}

	protected void Update ()
	{
		InvGameItem i = observedItem;
		if (mItem == i) return;
		mItem = i;
		// Only the label follows the item here; NGUI's UIItemSlot also updates the icon sprite and
		// the background colour.
		if (label != null)
		{
			string itemName = (i != null) ? i.name : null;
			if (string.IsNullOrEmpty(mText)) mText = label.text;
			label.text = (itemName != null) ? itemName : mText;
		}
	}
}

public class UIItemStorage : MonoBehaviour
{
	public int maxItemCount = 8;
	public GameObject template;

	List<InvGameItem> mItems = new List<InvGameItem>();

	public List<InvGameItem> items
	{
		get
		{
			while (mItems.Count < maxItemCount) mItems.Add(null);
			return mItems;
		}
	}

	public InvGameItem GetItem (int slot) { return (slot >= 0 && slot < items.Count) ? mItems[slot] : null; }

	public InvGameItem Replace (int slot, InvGameItem item)
	{
		if (slot < 0 || slot >= maxItemCount) return item;
		InvGameItem prev = items[slot];
		mItems[slot] = item;
		return prev;
	}

	void Start ()
	{
		if (template == null) return;
		// Copies are made but not placed here, so they keep AddChild's zero position; NGUI's
		// UIItemStorage lays them out in rows and columns and sizes its background.
		for (int count = 0; count < maxItemCount; ++count) Bind(NGUITools.AddChild(gameObject, template), count);
	}

	// The storage slot (UIStorageSlot) lives with the game's scripts: its storage and slot fields are set by name.
	void Bind (GameObject go, int index)
	{
		foreach (UIItemSlot slot in go.GetComponents<UIItemSlot>())
		{
			FieldInfo storageField = slot.GetType().GetField("storage");
			FieldInfo indexField = slot.GetType().GetField("slot");
			if (storageField == null || storageField.FieldType != typeof(UIItemStorage) || indexField == null || indexField.FieldType != typeof(int)) continue;
			storageField.SetValue(slot, this);
			indexField.SetValue(slot, index);
		}
	}
}
