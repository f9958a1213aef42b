// Stands in for the shop's order server that DorroLin's Connector talks to (PLAN.md, "DorroLin's server").
using System;
using System.IO;
using System.Threading;

namespace DeliveryServer {
	public static class Program {
		const string Usage = "usage: DeliveryServer [--open HH:MM-HH:MM] [--port N] [--orders FILE] [--products FILE]";

		public static int Main(string[] args) {
			string open = "00:00-24:00", orders = "orders.txt";
			string products = Path.Combine(AppContext.BaseDirectory, "products.csv");
			int port = 5080;
			TimeSpan from, to;
			try {
				for(int i = 0; i < args.Length; i++) {
					string value = i + 1 < args.Length ? args[i + 1] : throw new FormatException("missing value for " + args[i]);
					switch(args[i]) {
						case "--open": open = value; break;
						case "--port": port = int.Parse(value); break;
						case "--orders": orders = value; break;
						case "--products": products = value; break;
						default: throw new FormatException("unknown argument " + args[i]);
					}
					i++;
				}
				string[] range = open.Split('-');
				if(range.Length != 2)
					throw new FormatException("--open needs HH:MM-HH:MM");
				from = ParseTime(range[0]);
				to = ParseTime(range[1]);
			} catch(FormatException e) {
				Console.Error.WriteLine(e.Message);
				Console.Error.WriteLine(Usage);
				return 2;
			}
			string prefix = "http://localhost:" + port + "/";
			OrderServer server = new OrderServer(prefix, Path.GetFullPath(products), Path.GetFullPath(orders), from, to);
			server.Start();
			Console.WriteLine("DeliveryServer (stand-in for the shop's order server) listening on " + prefix + ", open " + open
				+ ", products " + Path.GetFullPath(products) + ", orders to " + Path.GetFullPath(orders));
			ManualResetEvent done = new ManualResetEvent(false);
			Console.CancelKeyPress += (s, e) => { e.Cancel = true; done.Set(); };
			done.WaitOne();
			server.Stop();
			return 0;
		}

		// "HH:MM" with 00:00 to 24:00.
		static TimeSpan ParseTime(string s) {
			string[] p = s.Trim().Split(':');
			if(p.Length != 2 || !int.TryParse(p[0], out int h) || !int.TryParse(p[1], out int m) || h < 0 || m < 0 || m > 59 || h * 60 + m > 24 * 60)
				throw new FormatException("bad time: " + s);
			return new TimeSpan(h, m, 0);
		}
	}
}
