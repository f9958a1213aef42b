// Stands in for the shop's order server that DorroLin's Connector talks to (PLAN.md, "DorroLin's server").
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading;
using System.Web;

namespace DeliveryServer {
	public class OrderServer {
		static readonly string[] OrderFields = { "name", "phone", "order", "price", "lat", "lon" };
		static readonly JsonSerializerOptions json = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		readonly HttpListener listener = new HttpListener();
		readonly string productsCsvPath, ordersPath;
		readonly TimeSpan openFrom, openTo;
		Thread loop;

		public OrderServer(string prefix, string productsCsvPath, string ordersPath, TimeSpan openFrom, TimeSpan openTo) {
			listener.Prefixes.Add(prefix);
			this.productsCsvPath = productsCsvPath;
			this.ordersPath = ordersPath;
			this.openFrom = openFrom;
			this.openTo = openTo;
		}

		/// <summary>Open when from &lt;= now &lt; to; when to &lt; from the range wraps past midnight.</summary>
		static bool IsOpen(TimeSpan from, TimeSpan to, TimeSpan now) {
			if(to < from)
				return now >= from || now < to;
			return from <= now && now < to;
		}

		public void Start() {
			listener.Start();
			loop = new Thread(Serve) { IsBackground = true };
			loop.Start();
		}

		public void Stop() {
			listener.Close();
			loop?.Join(2000);
		}

		void Serve() {
			while(true) {
				HttpListenerContext ctx;
				try {
					ctx = listener.GetContext();
				} catch(Exception) {
					return; // listener closed
				}
				try {
					Handle(ctx);
				} catch(Exception e) {
					Console.Error.WriteLine("error: " + e.Message);
					try { Reply(ctx.Response, 500, "text/plain", "error"); } catch(Exception) { }
				}
			}
		}

		void Handle(HttpListenerContext ctx) {
			HttpListenerRequest req = ctx.Request;
			string path = req.Url.AbsolutePath;
			if(req.HttpMethod == "GET" && path == "/") {
				// A CR would end up in the last column and turn section rows into items.
				string csv = File.ReadAllText(productsCsvPath).Replace("\r", "");
				string hours = IsOpen(openFrom, openTo, DateTime.Now.TimeOfDay) ? "1" : "0";
				var body = new { payload = new { products = csv, hours = hours } };
				Reply(ctx.Response, 200, "application/json", JsonSerializer.Serialize(body, json));
			} else if(req.HttpMethod == "POST" && path == "/order") {
				string text;
				using(StreamReader reader = new StreamReader(req.InputStream, Encoding.UTF8))
					text = reader.ReadToEnd();
				NameValueCollection form = HttpUtility.ParseQueryString(text);
				var order = new Dictionary<string, string> { { "time", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") } };
				foreach(string field in OrderFields) {
					if(form[field] == null) {
						Console.WriteLine("refused order: missing field " + field);
						Reply(ctx.Response, 400, "text/plain", "missing field: " + field);
						return;
					}
					order[field] = form[field];
				}
				string line = JsonSerializer.Serialize(order, json);
				File.AppendAllText(ordersPath, line + "\n");
				Console.WriteLine("order: " + line);
				Reply(ctx.Response, 200, "text/plain", "ok");
			} else {
				Reply(ctx.Response, 404, "text/plain", "not found");
			}
		}

		static void Reply(HttpListenerResponse res, int status, string type, string body) {
			byte[] bytes = Encoding.UTF8.GetBytes(body);
			res.StatusCode = status;
			res.ContentType = type + "; charset=utf-8";
			res.ContentLength64 = bytes.Length;
			// No idle connection is kept: closing the listener would answer a request on it with an empty 200.
			res.KeepAlive = false;
			res.OutputStream.Write(bytes, 0, bytes.Length);
			res.Close();
		}
	}
}
