/*
 * Equips the listed item IDs once at start and then removes itself, adding an InvEquipment
 * component if the object lacks one. Each ID found in InvDatabase becomes a new item with a random
 * quality and level; unknown IDs log a warning and are skipped.
 */
using UnityEngine;

/// <summary>
/// Version 2.0.0
/// This script will populate the inventory component with the appropriate NGUI items.
/// If you want the character to be able to acquire items and update its model, see UIItemInventory in UIItemInventoryExample.cs instead.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;

	void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment inv = GetComponent<InvEquipment>();
			if (inv == null) inv = gameObject.AddComponent<InvEquipment>();

			int max = 12;

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int id = itemIDs[i];
				InvBaseItem template = InvDatabase.FindByID(id);

				if (template != null)
				{
					InvGameItem item = new InvGameItem(id, template);
					// Random.Range with ints excludes the maximum, so quality is 0 to 11.
					item.quality = (InvGameItem.Quality)Random.Range(0, max);
					item.itemLevel = NGUITools.RandomRange(template.minItemLevel, template.maxItemLevel);
					inv.Equip(item);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + id);
			}
		}
		// Runs even when itemIDs is empty, so the script never acts twice.
		Destroy(this);
	}
}
