// Stand-in for NGUI's inventory example classes (item templates, items, databases, equipment, storage
// and the clickable item slot) as the four example scripts use them.
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class InvBaseItem
{
	public enum Slot { None, Weapon, Shield, Body, Shoulders, Bracers, Boots, Trinket }

	public int id16;            // unique within its database
	public string name;
	public Slot slot = Slot.None;
	public int minItemLevel = 1;
	public int maxItemLevel = 50;
	public string iconName;
}

public class InvGameItem
{
	public enum Quality { Broken, Cursed, Damaged, Worn, Sturdy, Polished, Improved, Crafted, Superior, Enchanted, Epic, Legendary }

	int m_ID;
	InvBaseItem m_BaseItem;
	public Quality quality = Quality.Sturdy;
	public int itemLevel = 1;

	public InvGameItem(int id, InvBaseItem baseItem)
	{
		m_ID = id;
		m_BaseItem = baseItem;
	}

	public int baseItemID { get { return m_ID; } }
	public InvBaseItem baseItem { get { return m_BaseItem; } }
	public string name { get { return m_BaseItem == null ? null : quality + " " + m_BaseItem.name; } }
}

// The item databases in the scene. An item ID holds the database ID in its upper 16 bits and the
// item's id16 in the lower 16.
public class InvDatabase : MonoBehaviour
{
	static readonly List<InvDatabase> s_All = new List<InvDatabase>();
	public int databaseID = 0;
	public List<InvBaseItem> items = new List<InvBaseItem>();

	public static InvDatabase[] list
	{
		get
		{
			s_All.RemoveAll(d => d == null);
			return s_All.ToArray();
		}
	}

	void Awake()
	{
		if (!s_All.Contains(this)) s_All.Add(this);
	}

	public static InvBaseItem FindByID(int id32)
	{
		foreach (InvDatabase db in list)
			if (db.databaseID == (id32 >> 16))
				return db.items.Find(item => item.id16 == (id32 & 0xFFFF));
		return null;
	}
}

// One item per slot; an item only goes into the slot its template names.
public class InvEquipment : MonoBehaviour
{
	InvGameItem[] m_Items = new InvGameItem[System.Enum.GetValues(typeof(InvBaseItem.Slot)).Length];

	public InvGameItem Equip(InvGameItem item)
	{
		return (item != null && item.baseItem != null) ? Replace(item.baseItem.slot, item) : item;
	}

	public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item)
	{
		if (slot == InvBaseItem.Slot.None || (item != null && (item.baseItem == null || item.baseItem.slot != slot))) return item;
		InvGameItem prev = m_Items[(int)slot];
		m_Items[(int)slot] = item;
		return prev;
	}

	public InvGameItem GetItem(InvBaseItem.Slot slot)
	{
		return m_Items[(int)slot];
	}
}

public class UIItemStorage : MonoBehaviour
{
	public int maxItemCount = 8;
	readonly List<InvGameItem> m_Items = new List<InvGameItem>();

	public InvGameItem GetItem(int slot)
	{
		return slot >= 0 && slot < m_Items.Count ? m_Items[slot] : null;
	}

	public InvGameItem Replace(int slot, InvGameItem item)
	{
		if (slot < 0 || slot >= maxItemCount) return item;
		while (m_Items.Count <= slot) m_Items.Add(null);
		InvGameItem prev = m_Items[slot];
		m_Items[slot] = item;
		return prev;
	}
}

// A slot shows its item's name and icon; a click swaps the slot's item with the one held in hand.
public abstract class UIItemSlot : MonoBehaviour
{
	public static InvGameItem heldItem;
	public UISprite icon;
	public UILabel label;

	protected abstract InvGameItem observedItem { get; }
	protected abstract InvGameItem Replace(InvGameItem item);

	void OnClick()
	{
		heldItem = Replace(heldItem);
		UpdateView();
		Debug.Log("Slot " + name + ": " + (observedItem != null ? observedItem.name : "empty") + ", in hand: " + (heldItem != null ? heldItem.name : "nothing"));
	}

	void Update()
	{
		UpdateView();
	}

	void UpdateView()
	{
		InvGameItem item = observedItem;
		if (label != null) label.text = item != null ? item.name : "";
		if (icon != null)
		{
			icon.spriteName = item != null ? item.baseItem.iconName : null;
			icon.enabled = item != null;
		}
	}
}
