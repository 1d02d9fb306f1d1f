// Stand-in for the Unity player's build settings: the scenes it can load, each built from code.
using UnityEngine;

namespace Player
{
	public static class Scenes
	{
		public static void Register()
		{
			EngineHost.RegisterScene("Stage1", () => { Stage1World.Build(); Stage1Screens.Build(); });
			EngineHost.RegisterScene("Title", TitleScene.Build);
			EngineHost.RegisterScene("Inventory", InventoryScene.Build);
		}
	}
}
