/*
 * Connects a slot UI to one equipment slot: it shows whatever equipment holds in slot, and Replace
 * swaps the new item in and returns the old one. Without equipment, the slot shows nothing and
 * Replace hands the offered item back, leaving it with the caller.
 */
using UnityEngine;

/// <summary>
/// Version 2.0.0
/// Inventory 2.0 slot specifically tailored to interact with an Equipment slot.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	public  InvEquipment	equipment;
	public  InvBaseItem.Slot	slot;

	/// <summary>
	/// Get the observed inventory item: should be overwritten by derived classes.
	/// </summary>
	protected override InvGameItem observedItem
	{
		get { return equipment != null ? equipment.GetItem(slot) : null; }
	}

	/// <summary>
	/// Convenience function that replaces the contents of this slot with the specified item, returning the item that was replaced.
	/// </summary>
	protected override InvGameItem Replace (InvGameItem item)
	{
		return (equipment != null) ? equipment.Replace(slot, item) : item;
	}
}
