// Stand-in for the game's web API (ads lists, ad icons, pick-up page, ranking), on 127.0.0.1 only.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace ApiServer
{
	public class Server
	{
		class Entry { public string Name; public long Score; public DateTime Time; }

		HttpListener m_Listener;
		readonly string m_DataDir;
		readonly List<Entry> m_Entries = new List<Entry>();

		public int Port { get; private set; }

		public Server(string dataDir = null)
		{
			m_DataDir = dataDir ?? Path.Combine(AppContext.BaseDirectory, "data");
		}

		public void Start(int port)
		{
			Port = port;
			m_Listener = new HttpListener();
			m_Listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			m_Listener.Start();
			Task.Run(Loop);
		}

		public void Stop()
		{
			if (m_Listener == null) return;
			m_Listener.Close();
			m_Listener = null;
		}

		async Task Loop()
		{
			HttpListener listener = m_Listener;
			while (listener.IsListening)
			{
				HttpListenerContext ctx;
				try { ctx = await listener.GetContextAsync(); }
				catch (Exception) { return; }
				int status = 200;
				try { status = Handle(ctx); }
				catch (Exception e) { status = 500; Write(ctx, 500, "text/plain", Encoding.UTF8.GetBytes(e.Message)); }
				Console.WriteLine("ApiServer: " + ctx.Request.HttpMethod + " " + ctx.Request.Url.PathAndQuery + " -> " + status);
			}
		}

		int Handle(HttpListenerContext ctx)
		{
			string path = ctx.Request.Url.AbsolutePath.TrimEnd('/');
			var q = ctx.Request.QueryString;
			string lang = q["lang"] == "ja" ? "ja" : "en";
			if (path == "/ads/recommendations")
			{
				var ads = Ads(lang).Select((a, i) => new Dictionary<string, string> {
					{ "title", a["title"] }, { "icon", "http://127.0.0.1:" + Port + "/ads/icon/" + i + ".png" }, { "url", a["url"] } });
				return Json(ctx, new Dictionary<string, object> { { "ads", ads.ToList() } });
			}
			if (path.StartsWith("/ads/icon/") && path.EndsWith(".png"))
			{
				int i;
				bool known = int.TryParse(path.Substring(10, path.Length - 14), out i) && i >= 0 && i < Ads(lang).Count;
				// An 8x8 picture is the "no image" answer the game skips.
				Write(ctx, known ? 200 : 404, "image/png", known ? Png(64, 64, (byte)(60 + i * 50), (byte)(200 - i * 40), 150) : Png(8, 8, 0, 0, 0));
				return known ? 200 : 404;
			}
			if (path == "/ads/pickuplist")
			{
				var sb = new StringBuilder("<html><head><meta charset=\"utf-8\"><title>Pick up</title></head><body><h1>")
					.Append(lang == "ja" ? "おすすめアプリ" : "Recommended apps").Append("</h1><ul>");
				foreach (var a in Ads(lang))
					sb.Append("<li><a href=\"").Append(WebUtility.HtmlEncode(a["url"])).Append("\">").Append(WebUtility.HtmlEncode(a["title"])).Append("</a></li>");
				sb.Append("</ul><p>window=").Append(WebUtility.HtmlEncode(q["window"] ?? "")).Append("</p></body></html>");
				Write(ctx, 200, "text/html; charset=utf-8", Encoding.UTF8.GetBytes(sb.ToString()));
				return 200;
			}
			if (path == "/ranking/send")
			{
				string name = q["name"];
				long score;
				if (string.IsNullOrEmpty(name) || !long.TryParse(q["score"], out score))
					return Json(ctx, new Dictionary<string, object> { { "result", "error" } }, 400);
				lock (m_Entries)
				{
					Entry e = m_Entries.Find(x => x.Name == name);
					if (e == null) m_Entries.Add(e = new Entry { Name = name, Score = score, Time = DateTime.UtcNow });
					else if (score > e.Score) { e.Score = score; e.Time = DateTime.UtcNow; }
					return Json(ctx, new Dictionary<string, object> { { "result", "ok" }, { "name", name }, { "score", e.Score } });
				}
			}
			if (path == "/ranking/get")
			{
				string name = q["name"] ?? "";
				lock (m_Entries)
				{
					List<Entry> all = m_Entries.OrderByDescending(x => x.Score).ThenBy(x => x.Time).ToList();
					List<Entry> week = all.Where(x => x.Time > DateTime.UtcNow.AddDays(-7)).ToList();
					int mine = all.FindIndex(x => x.Name == name);
					int from = mine < 0 ? 0 : Math.Max(0, mine - 5);
					var me = mine < 0 ? Row(0, new Entry { Name = name }) : Row(mine + 1, all[mine]);
					return Json(ctx, new Dictionary<string, object> {
						{ "me", me },
						{ "weekly", week.Take(100).Select((x, i) => Row(i + 1, x)).ToList() },
						{ "top", all.Take(100).Select((x, i) => Row(i + 1, x)).ToList() },
						{ "around", all.Skip(from).Take(mine < 0 ? 10 : mine - from + 6).Select((x, i) => Row(from + i + 1, x)).ToList() },
						{ "total", all.Count } });
				}
			}
			Write(ctx, 404, "text/plain", Encoding.UTF8.GetBytes("not found"));
			return 404;
		}

		static Dictionary<string, object> Row(int rank, Entry e)
		{
			return new Dictionary<string, object> { { "rank", rank }, { "name", e.Name }, { "score", e.Score.ToString() }, { "track_record", "0" } };
		}

		List<Dictionary<string, string>> Ads(string lang)
		{
			string file = Path.Combine(m_DataDir, "ads.json");
			if (!File.Exists(file)) return new List<Dictionary<string, string>>();
			var all = JsonSerializer.Deserialize<Dictionary<string, List<Dictionary<string, string>>>>(File.ReadAllText(file));
			List<Dictionary<string, string>> list;
			return all.TryGetValue(lang, out list) ? list : new List<Dictionary<string, string>>();
		}

		static int Json(HttpListenerContext ctx, object body, int status = 200)
		{
			Write(ctx, status, "application/json; charset=utf-8", JsonSerializer.SerializeToUtf8Bytes(body));
			return status;
		}

		static void Write(HttpListenerContext ctx, int status, string type, byte[] body)
		{
			ctx.Response.StatusCode = status;
			ctx.Response.ContentType = type;
			ctx.Response.ContentLength64 = body.Length;
			ctx.Response.OutputStream.Write(body, 0, body.Length);
			ctx.Response.Close();
		}

		// A one-colour RGB PNG.
		static byte[] Png(int w, int h, byte r, byte g, byte b)
		{
			var raw = new MemoryStream();
			using (var z = new ZLibStream(raw, CompressionLevel.Optimal, true))
				for (int y = 0; y < h; y++)
				{
					z.WriteByte(0);
					for (int x = 0; x < w; x++) { z.WriteByte(r); z.WriteByte(g); z.WriteByte(b); }
				}
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			Chunk(png, "IHDR", new byte[] { 0, 0, (byte)(w >> 8), (byte)w, 0, 0, (byte)(h >> 8), (byte)h, 8, 2, 0, 0, 0 });
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] td = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
			BigEndian(s, (uint)data.Length);
			s.Write(td);
			uint crc = 0xFFFFFFFF;
			foreach (byte t in td)
			{
				crc ^= t;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
			}
			BigEndian(s, ~crc);
		}

		static void BigEndian(Stream s, uint v)
		{
			s.Write(new byte[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v });
		}
	}
}
