/*
 * Connects a slot UI to a storage container, where slot is an index into UIItemStorage read
 * through GetItem and written through Replace. With no storage, the slot looks empty and Replace
 * returns the given item, leaving it with the caller.
 */
using UnityEngine;

/// <summary>
/// Version 2.0.0
/// Inventory 2.0 slot specifically tailored to interact with an Item Storage.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Storage Slot")]
public class UIStorageSlot : UIItemSlot
{
	public UIItemStorage	storage;
	public int				slot = 0;

	/// <summary>
	/// Get the observed inventory item: should be overwritten by derived classes.
	/// </summary>
	protected override InvGameItem observedItem
	{
		get { return storage != null ? storage.GetItem(slot) : null; }
	}

	/// <summary>
	/// Convenience function that replaces the contents of this slot with the specified item, returning the item that was replaced.
	/// </summary>
	protected override InvGameItem Replace (InvGameItem item)
	{
		return (storage != null) ? storage.Replace(slot, item) : item;
	}
}
