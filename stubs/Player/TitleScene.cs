// Stand-in for the Unity scene "Title" of the old flow: the sound manager (kept into Stage1) and a title
// object with ButtonAction and CameraFade whose start button sends PlayStart (fade, then Stage1 loads).
using UnityEngine;

namespace Player
{
	public static class TitleScene
	{
		public static void Build()
		{
			GameObject sound = new GameObject("SoundManager");
			sound.tag = "SoundManager";
			Stage1World.Sounds(sound.AddComponent<SoundManager>());

			GameObject title = new GameObject("Title");
			title.AddComponent<ButtonAction>();
			title.AddComponent<CameraFade>();
			GameObject start = new GameObject("StartButton");
			start.transform.SetParent(title.transform, false);
			UIButtonMessage button = start.AddComponent<UIButtonMessage>();
			button.target = title;
			button.functionName = "PlayStart";
		}
	}
}
