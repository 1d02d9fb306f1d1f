// Jobs J28, J29, J31, J33 through the classes themselves, and the rules under them: Common's geometry and Dice,
// StateManager's changes.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class LibraryTests : GameTest
{
	/// <summary>
	/// Two vectors count as equal when the distance between them is under 1e-4, so float rounding
	/// in the curve and screen maths does not fail the checks; the message shows both values when
	/// it does fail.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True((expected - actual).magnitude < 1e-4f, "expected " + expected + ", got " + actual);
	}

	[Fact]
	public void J28_Common_shuffle_curves_screen_and_raycast()
	{
		// Twenty shuffles of 0..7 in place: each result must still hold the same eight values, and
		// at least one must differ from the starting order. The chance that all twenty come out
		// unchanged is (1/40320)^20, so the moved check does not fail by chance.
		int[] a = Enumerable.Range(0, 8).ToArray();
		bool moved = false;
		for (int i = 0; i < 20; i++)
		{
			Common.ArrayShuffle(ref a);
			Assert.Equal(Enumerable.Range(0, 8), a.OrderBy(x => x));
			moved |= !a.SequenceEqual(Enumerable.Range(0, 8));
		}
		Assert.True(moved);

		Vector3[] pts = { new Vector3(0, 0, 0), new Vector3(2, 4, 0), new Vector3(4, 0, 0) };
		// With three control points the curve is quadratic. At t = 0.5 the weights are 0.25, 0.5
		// and 0.25, giving (0 + 1 + 1, 0 + 2 + 0, 0) = (2, 2, 0); at t = 0 and t = 1 it must meet
		// the end points.
		Near(pts[0], Common.Bezier(pts, 0f));
		Near(pts[2], Common.Bezier(pts, 1f));
		Near(new Vector3(2, 2, 0), Common.Bezier(pts, 0.5f));
		// Whatever the tangents, the curve must start at the first point at t = 0 and end at the
		// second at t = 1.
		Near(new Vector3(1, 2, 3), Common.Ferguson(new Vector3(1, 2, 3), new Vector3(7, 8, 9), Vector3.up, Vector3.right, 0f));
		Near(new Vector3(7, 8, 9), Common.Ferguson(new Vector3(1, 2, 3), new Vector3(7, 8, 9), Vector3.up, Vector3.right, 1f));

		Near(new Vector3(-120, 200, 0), Common.GetScreenPosition(new Vector3(0, 800, 0), 400f));
		// Each byte channel is divided by 255 and alpha is 1: 51 / 255 = 0.2.
		Assert.Equal(new Color(1f, 0.2f, 0f, 1f), Common.GetColor(255, 51, 0));

		EngineHost.Frame(); // Time.deltaTime = 1/60
		// After one frame of 1/60 s, 0.99 + 1/60 ≈ 1.0067, and the expected range fits that value
		// wrapped back to about 0.0067. With speed -1, 0.01 - 1/60 ≈ -0.0067 wraps to about
		// 0.9933.
		Assert.InRange(Common.UVAnimation(new Vector2(0f, 0.99f), 1f).y, 0.005f, 0.008f);
		Assert.InRange(Common.UVAnimation(new Vector2(0f, 0.01f), -1f).y, 0.992f, 0.995f);

		// The orthographic camera sits at z = -10 with three unit boxes in line ahead of it. The
		// nearest box, at z = -4, is tagged Other, so filtering by "Block" must skip it and return
		// Box-2, while an empty tag returns the nearest of all. A ray from (10, 10) misses every
		// box and gives null.
		GameObject camObj = new GameObject("Cam");
		camObj.transform.position = new Vector3(0, 0, -10);
		Camera cam = camObj.AddComponent<Camera>();
		cam.orthographic = true;
		foreach (float z in new float[] { 0f, -2f, -4f })
		{
			GameObject box = new GameObject("Box" + z);
			box.transform.position = new Vector3(0, 0, z);
			box.AddComponent<BoxCollider>();
			box.tag = z == -4f ? "Other" : "Block";
		}
		Vector3 centre = new Vector3(240, 400, 0);
		Assert.Equal("Box-2", Common.RaycastNearObject(cam, centre, 100f, "Block", ~0).name);
		Assert.Equal("Box-4", Common.RaycastNearObject(cam, centre, 100f, string.Empty, ~0).name);
		Assert.Null(Common.RaycastNearObject(cam, new Vector3(10, 10, 0), 100f, "Block", ~0));
	}

	[Fact]
	public void Common_geometry()
	{
		// nearest point of a line, intersection of two lines (none when parallel)
		Near(new Vector3(3, 0, 0), Common.PointSegmentPosition(new Vector3(3, 5, 0), Vector3.zero, new Vector3(10, 0, 0)));
		Vector3 cross = Vector3.zero;
		Assert.True(Common.CalcIntersectionPoint(new Vector3(0, 0, 0), new Vector3(4, 4, 0), new Vector3(0, 4, 0), new Vector3(4, 0, 0), ref cross));
		Near(new Vector3(2, 2, 0), cross);
		Assert.False(Common.CalcIntersectionPoint(Vector3.zero, Vector3.right, Vector3.up, Vector3.up + Vector3.right, ref cross));
		Assert.False(Common.CalcIntersectionPoint(Vector3.zero, Vector3.right, new Vector3(3, 1, 0), new Vector3(3, 2, 0), ref cross)); // lines cross beyond the segments
		// sides: of a plane (by its normal) and of a line (left and right must differ)
		Assert.Equal(1, Common.PointPolySide(new Vector3(0, 2, 0), Vector3.zero, Vector3.up));
		Assert.Equal(0, Common.PointPolySide(new Vector3(0, -2, 0), Vector3.zero, Vector3.up));
		Assert.NotEqual(Common.PointLineSide(new Vector3(5, 1, 0), Vector3.zero, Vector3.right),
			Common.PointLineSide(new Vector3(5, -1, 0), Vector3.zero, Vector3.right));
		// For a line along +x, the point (5, 2) gives its signed offset of 2, checked to four
		// decimal places.
		Assert.Equal(2f, Common.PointLineSideFloat(new Vector3(5, 2, 0), Vector3.zero, Vector3.right), 4);
		// up and forward of a point over a centre
		Vector3 up = Vector3.zero, forward = Vector3.zero;
		// These expected vectors are fixed values of this case: up is world up and forward is
		// world forward for the point (3, 5) over the centre (1, 1).
		Assert.True(Common.GetCalcUpper(new Vector3(3, 5, 0), new Vector3(1, 1, 0), false, ref up, ref forward));
		Near(Vector3.up, up);
		Near(Vector3.forward, forward);
	}

	[Fact]
	public void Common_Dice_picks_by_weight()
	{
		// Only the first four entries count, so index 4's weight of 9 is never drawn. Of the rest
		// only indices 1 and 3 have weight, 3 : 1, so index 1 should come up 3/4 = 0.75 of the
		// time. Over 20000 draws the standard deviation is about 0.003, so the 0.72 to 0.78 band
		// is roughly ten of them wide on each side.
		int[] weights = { 0, 3, 0, 1, 9 };
		int[] seen = new int[weights.Length];
		const int n = 20000;
		for (int i = 0; i < n; i++) seen[Common.Dice(weights, 4)]++;
		Assert.Equal(0, seen[0] + seen[2] + seen[4]); // no weight, or past length: never
		Assert.InRange(seen[1] / (double)n, 0.72, 0.78);  // 3 : 1
		// With a negative length the only weighted index, 1, must still come up every time.
		for (int i = 0; i < 1000; i++) Assert.Equal(1, Common.Dice(new int[] { 0, 5 }, -1));
	}

	[Fact]
	public void J29_GameObjectPool_reuses_and_parks()
	{
		GameObject prefabA = new GameObject("A"), prefabB = new GameObject("B");
		Transform a = prefabA.transform, b = prefabB.transform;
		EngineHost.Prefab(prefabA);
		EngineHost.Prefab(prefabB);
		GameObjectPool pool = GameObjectPool.Instance;
		// Two requests for one prefab with nothing parked give two distinct live instances.
		Transform first = pool.GetObject(a), second = pool.GetObject(a);
		Assert.NotSame(first, second);
		Assert.True(first.gameObject.activeSelf);
		// A returned instance is deactivated and moved under the pool's own transform.
		pool.ReturnObject(first);
		Assert.False(first.gameObject.activeSelf);
		Assert.Same(pool.transform, first.parent);
		// A parked A instance must not be handed out for prefab B; the next request for A gets
		// back the same parked instance, active again.
		Assert.NotSame(first, pool.GetObject(b));
		Transform again = pool.GetObject(a);
		Assert.Same(first, again);
		Assert.True(again.gameObject.activeSelf);
	}

	[Fact]
	public void J31_InputEditor_appends_to_InputStream_csv()
	{
		InputEditor log = new InputEditor();
		// Passing false leaves off the line break, so "2," and "key" join into one line. Windows
		// line endings are changed to \n before the text is compared.
		log.write("1,tap");
		log.write("2,", false);
		log.write("key");
		string file = Path.Combine(Application.dataPath, "InputStream.csv");
		Assert.Equal("1,tap\n2,key\n", File.ReadAllText(file).Replace("\r\n", "\n"));
	}

	[Fact]
	public void J33_Property_release_settings()
	{
		Assert.True(Property.release);
		// Save writes under a key that starts with the save version prefix, here "9999_" +
		// "SystemData".
		Assert.Equal("9999_", Property.SaveVersion());
		Assert.Equal(Property.PRODUCTION_API_URL, StartupApiUrl);
		Assert.False(Property.debugLog);
		SaveData.Save();
		Assert.True(PlayerPrefs.HasKey("9999_SystemData"));
	}

	public class Owner : MonoBehaviour { }
	/// <summary>
	/// A test state that counts its OnEnter and OnExit calls, and counts Update calls that the
	/// engine makes each frame while the component is enabled. Other derives from it so that the
	/// two states can be told apart on one GameObject.
	/// </summary>
	public class Counted : State<Owner>
	{
		public int Enters, Exits, Updates;
		public override void OnEnter() { Enters++; }
		public override void OnExit() { Exits++; }
		void Update() { Updates++; }
	}
	public class Other : Counted { }

	[Fact]
	public void StateManager_changes()
	{
		Owner owner = new GameObject("Owner").AddComponent<Owner>();
		StateManager<int, Owner> states = new StateManager<int, Owner>();
		states.AddState(1, typeof(Counted), owner);
		states.AddState(2, typeof(Other), owner);
		// GetComponents<Counted> also returns the Other component, since Other derives from
		// Counted, so the plain one is picked by excluding Other.
		Counted one = owner.GetComponents<Counted>().First(c => !(c is Other)), two = owner.GetComponent<Other>();
		Assert.Same(owner, one.Owner);
		// AddState attaches each state disabled, so neither one updates until it is changed to.
		Assert.False(one.enabled || two.enabled);
		states.Change(1);
		states.Change(1); // to the current one: nothing
		EngineHost.Frame();
		// One enter, no exit and one update from the single frame show that the second Change(1)
		// did nothing. The Other state got no frame.
		Assert.Equal(new[] { 1, 0, 1 }, new[] { one.Enters, one.Exits, one.Updates });
		Assert.Equal(0, two.Updates);
		states.Change(2);
		EngineHost.Frame();
		Assert.Equal(2, states.CurrentStateNo);
		// The switch to 2 ran one's OnExit and disabled it, so it missed the last frame, while two
		// entered and ran that frame.
		Assert.Equal(new[] { 1, 1, 1 }, new[] { one.Enters, one.Exits, one.Updates });
		Assert.Equal(new[] { 1, 0, 1 }, new[] { two.Enters, two.Exits, two.Updates });
		Assert.True(two.enabled && !one.enabled);
	}
}
