// Stand-in for the game's web API server: `dotnet run --project stubs/ApiServer -- PORT` serves until killed.
using System;
using System.Threading;

namespace ApiServer
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
			new Server().Start(port);
			Console.WriteLine("ApiServer: listening on http://127.0.0.1:" + port + "/");
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
