/*
 * On click, equips a random template from the first database's item list with quality 0 to 11 and
 * a random level. Nothing happens without an equipment target or when the list is empty.
 */
using UnityEngine;

/// <summary>
/// Version 2.0.0
/// Random item equip script example -- see EquipItems.cs for more information.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;

		// List of items from the database
		var data = InvDatabase.list[0].items;
		if (data.Count == 0) return;

		int max = 12;
		
		int id = Random.Range(0, data.Count);
		InvBaseItem template = data[id];
		
		// The list index, not a database ID, is passed as the item ID.
		InvGameItem item = new InvGameItem(id, template);
		item.quality = (InvGameItem.Quality)Random.Range(0, max);
		item.itemLevel = NGUITools.RandomRange(template.minItemLevel, template.maxItemLevel);
		
		equipment.Equip(item);
	}
}
