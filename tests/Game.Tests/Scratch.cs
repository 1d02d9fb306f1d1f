using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class Scratch : GameTest
{
	readonly ITestOutputHelper o;
	public Scratch(ITestOutputHelper o) { this.o = o; }

	[Fact]
	public void AutoPlay()
	{
		Stopwatch sw = Stopwatch.StartNew();
		Play();
		Param param = Get<Param>("Param");
		for (int round = 0; round < 64 && StageNum < 62; round++)
		{
			int s = StageNum;
			int n = param.GetClearNum();
			for (int i = 0; i < n; i++) Player.Run("tap");
			int f = 0;
			while (StageNum == s && f < 1200 && GameState == GameController.STATE.PLAY) { EngineHost.Frame(); f++; }
			while (Get<Steward>("Steward").Status() != "Wait" || Get<Timer>("Timer").Status() != "Wait") { EngineHost.Frame(); f++; if (f > 2400) break; }
			string[] sh = Player.Run("show").Split('\n');
			o.WriteLine(round + ": " + f + " frames, " + sw.ElapsedMilliseconds + " ms | " + sh[2] + " | " + sh[3] + " | " + sh[7] + " | " + sh[12] + " | " + GameState);
			if (GameState != GameController.STATE.PLAY) break;
		}
	}
}
