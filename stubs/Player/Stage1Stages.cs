// Stand-in for the Unity scene "Stage1" (continued): the stage prefabs and their geometry, Param's values,
// and the steward machinery (manager, tower parents, steward prefab).
// Geometry: every platform is 2A wide, its object at the middle of its top edge (Steward.Landing stands
// stewards at the stage's y + 1), its top corners LeftUp/RightUp at height T = 0. A tower of n
// stewards (1.081 apart) stands at RightUp - 0.1 and rotates over the gap; the next LeftUp is placed
// Reach(n) from there, inside the top steward, so exactly n (or more) bridge it and n - 1 fall short.
using UnityEngine;

namespace Player
{
	public static partial class Stage1World
	{
		public const float A = 3.07f, T = 0f, StewardStep = 1.081f;
		// stages 1..14 (Param.clearNum), time limits of stages 1..15 (stage 15's clear number is always 3)
		public static readonly int[] ClearNum = { 3, 3, 4, 2, 5, 3, 6, 4, 7, 5, 8, 6, 9, 7 };
		public static readonly int[] TimeLimit = { 5, 5, 5, 4, 6, 5, 6, 5, 7, 6, 7, 6, 8, 7, 5 };
		static readonly float[] Angle = { 80, 100, 75, 105, 85, 95, 70, 110, 90, 80, 100, 75, 105, 90 };

		public static float Reach(int n) { return StewardStep * (n - 1) + 0.3f; }

		// Centre of the next platform: a tower of n from this one's RightUp, tilted angle degrees from upright,
		// ends on the next LeftUp.
		static Vector3 Next(Vector3 c, int n, float angle)
		{
			float r = Reach(n), a = angle * Mathf.Deg2Rad;
			return c + new Vector3(2f * A - 0.1f + r * Mathf.Sin(a), r * Mathf.Cos(a), 0f);
		}

		// Centre of the first gap (stage1 RightUp to stage2 LeftUp), where the camera starts.
		static Vector3 Gap1()
		{
			Vector3 next = Next(Vector3.zero, ClearNum[0], Angle[0]);
			return new Vector3(next.x / 2f, T + next.y / 2f, 0f);
		}

		static GameObject Platform(string name, GameObject parent, Vector3 local)
		{
			GameObject g = Obj(name, parent, local.x, local.y, local.z);
			g.AddComponent<SpriteRenderer>().sprite = S("stage_block", 2f * A, 6f, 1f);
			Obj("LeftUp", g, -A, T);
			Obj("RightUp", g, A, T);
			return g;
		}

		static void StagePrefabs(StageConstructer sc)
		{
			GameObject first = Obj("Stage1", null);
			Vector3 c = Vector3.zero;
			for (int i = 1; i <= 15; i++)
			{
				Platform("stage" + i, first, c);
				if (i < 15) c = Next(c, ClearNum[i - 1], Angle[i - 1]);
			}
			EngineHost.Prefab(first);
			sc.FirstPrefab = first;
			sc.EasyModePrefabs = new GameObject[] { Pattern("PatternEasyA", 6f, -11f, 2, 3, 4, 3), Pattern("PatternEasyB", 6f, -11f, 3, 4, 2, 5) };
			sc.MiddleModePrefabs = new GameObject[] { Pattern("PatternMiddleA", 7f, -12f, 4, 5, 6, 5), Pattern("PatternMiddleB", 7f, -12f, 5, 6, 4, 7) };
			sc.HardModePrefabs = new GameObject[] { Pattern("PatternHardA", 8f, -13f, 6, 8, 7, 9), Pattern("PatternHardB", 8f, -13f, 8, 7, 10, 9) };
			sc.RappidFarRandomPrefabs = new GameObject[0];
		}

		// A random-stage pattern: five platforms "1".."5"; its last gap comes back to the first one's height.
		// Between patterns StageConstructer leaves a flat gap of 8.6 (8.2 after stage 15, 30, ...) centre to
		// centre, which fits the 3 stewards those stages ask for.
		static GameObject Pattern(string name, float timeLimit, float camZ, params int[] clear)
		{
			GameObject root = Obj(name, null);
			root.tag = "StageUnit";
			StageParam p = root.AddComponent<StageParam>();
			p.ClearNum = clear;
			p.TimeLimit = timeLimit;
			p.CamPosZ = camZ;
			Vector3 c = Vector3.zero;
			float[] angles = { 80f, 100f, 80f, 0f };
			for (int i = 0; i < 5; i++)
			{
				Platform((i + 1).ToString(), root, c);
				if (i == 4) break;
				float angle = angles[i];
				if (i == 3) angle = Mathf.Acos(Mathf.Clamp(-c.y / Reach(clear[3]), -0.9f, 0.9f)) * Mathf.Rad2Deg;
				c = Next(c, clear[i], angle);
			}
			EngineHost.Prefab(root);
			return root;
		}

		// The steward manager, the tower's parent (less: up to the clear number, over: the rest), where
		// stewards land, fly away and fall, and the steward prefab.
		static void StewardWorld(GameObject root)
		{
			GameObject prefab = Obj("StewardPrefab", null);
			prefab.tag = "Steward";
			prefab.layer = StewardLayer;
			Spr(prefab, "steward_coming", 1f, StewardStep);
			prefab.AddComponent<BoxCollider2D>().size = new Vector2(1f, StewardStep);
			Animation anim = prefab.AddComponent<Animation>();
			anim.playAutomatically = false;
			anim.AddClip(AnimClip("FlyAwayStar", 1f, "DestroyObj"), "FlyAwayStar");
			StewardGoAwayController away = prefab.AddComponent<StewardGoAwayController>();
			away.FlyAwayStar = S("fly_away_star", 0.5f, 0.5f);
			EngineHost.Prefab(prefab);

			GameObject g = Obj("Steward", root);
			Steward s = g.AddComponent<Steward>();
			s.Steward_prefab = prefab;
			s.StewardLayer = 1 << StewardLayer;
			s.StewardLimit = new int[] { 15 };
			float h = StewardStep;
			s.Steward_top = S("steward_top", 1f, h);
			s.Steward_top_leg = S("steward_top_leg", 1f, h);
			s.Steward_bottom = S("steward_bottom", 1f, h);
			s.Steward_middle = S("steward_middle", 1f, h);
			s.Steward_fall = S("steward_fall", 1f, h);
			s.King_top = S("king_top", 1f, h);
			s.King_top_leg = S("king_top_leg", 1f, h);
			s.King_bottom = S("king_bottom", 1f, h);
			s.King_middle = S("king_middle", 1f, h);
			s.King_fall = S("king_fall", 1f, h);
			s.King_coming = S("king_coming", 1f, h);
			g.AddComponent<StewardController>();
			GameObject parent = Obj("Steward_parent", root);
			Obj("less", parent);
			Obj("over", parent);
			Obj("FlyAway", root);
			Obj("Landing", root);
			Obj("FallDown", root);
		}
	}
}
