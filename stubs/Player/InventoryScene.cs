// Stand-in for the Unity scene "Inventory": NGUI's inventory examples (EquipItems, EquipRandomItem,
// UIEquipmentSlot, UIStorageSlot) with a small item database, a character's equipment and a storage.
using UnityEngine;

namespace Player
{
	public static class InventoryScene
	{
		public static void Build()
		{
			InvDatabase db = new GameObject("Database").AddComponent<InvDatabase>();
			db.databaseID = 0;
			Item(db, 0, "Sword", InvBaseItem.Slot.Weapon, 1, 10);
			Item(db, 1, "Axe", InvBaseItem.Slot.Weapon, 5, 20);
			Item(db, 2, "Round Shield", InvBaseItem.Slot.Shield, 1, 15);
			Item(db, 3, "Leather Armor", InvBaseItem.Slot.Body, 1, 10);
			Item(db, 4, "Pauldrons", InvBaseItem.Slot.Shoulders, 10, 30);
			Item(db, 5, "Bracers", InvBaseItem.Slot.Bracers, 1, 20);
			Item(db, 6, "Boots", InvBaseItem.Slot.Boots, 1, 20);
			Item(db, 7, "Ring", InvBaseItem.Slot.Trinket, 20, 50);

			GameObject character = new GameObject("Character");
			InvEquipment equipment = character.AddComponent<InvEquipment>();
			character.AddComponent<EquipItems>().itemIDs = new int[] { 0, 2, 3, 6 };

			GameObject ui = new GameObject("UI");
			GameObject equipRoot = Child(ui, "Equipment", 0, 0);
			int row = 0;
			foreach (InvBaseItem.Slot slot in System.Enum.GetValues(typeof(InvBaseItem.Slot)))
			{
				if (slot == InvBaseItem.Slot.None) continue;
				UIEquipmentSlot s = SlotObject(equipRoot, slot.ToString(), -100, 150 - 50 * row++).AddComponent<UIEquipmentSlot>();
				s.equipment = equipment;
				s.slot = slot;
				Show(s);
			}

			UIItemStorage storage = Child(ui, "Storage", 0, 0).AddComponent<UIItemStorage>();
			storage.maxItemCount = 8;
			storage.Replace(0, new InvGameItem(1, db.items[1]));
			for (int i = 0; i < storage.maxItemCount; i++)
			{
				UIStorageSlot s = SlotObject(storage.gameObject, "Slot" + i, 60 + 60 * (i % 4), 150 - 60 * (i / 4)).AddComponent<UIStorageSlot>();
				s.storage = storage;
				s.slot = i;
				Show(s);
			}

			Child(ui, "RandomButton", 100, -200).AddComponent<EquipRandomItem>().equipment = equipment;
		}

		static void Item(InvDatabase db, int id, string name, InvBaseItem.Slot slot, int min, int max)
		{
			db.items.Add(new InvBaseItem { id16 = id, name = name, slot = slot, minItemLevel = min, maxItemLevel = max, iconName = name.Replace(" ", "") });
		}

		static GameObject Child(GameObject parent, string name, float x, float y)
		{
			GameObject go = new GameObject(name);
			go.transform.parent = parent.transform;
			go.transform.localPosition = new Vector3(x, y, 0);
			return go;
		}

		static GameObject SlotObject(GameObject parent, string name, float x, float y)
		{
			GameObject go = Child(parent, name, x, y);
			Child(go, "Icon", 0, 0).AddComponent<UISprite>();
			Child(go, "Label", 0, -20).AddComponent<UILabel>();
			return go;
		}

		static void Show(UIItemSlot s)
		{
			s.icon = s.transform.Find("Icon").GetComponent<UISprite>();
			s.label = s.transform.Find("Label").GetComponent<UILabel>();
		}
	}
}
