using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using Newtonsoft.Json.Linq;

namespace DorroLin {
	/// <summary>
	/// Talks to the shop's order server: GetData fetches the menu and the opening status, sendData
	/// posts an order. Both run synchronously and are meant to be called off the UI thread.
	/// </summary>
	public static class Connector {
		// The one server address; ends with '/' and "order" is appended for orders.
		public static string Address = "http://localhost:5080/";

		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

		/// <summary>
		/// Returns the server's JSON, or calls onError and returns null on any failure.
		/// </summary>
		public static JObject GetData(Action onError) {
			JObject result = null;
			try {
				using(HttpResponseMessage response = client.Send(new HttpRequestMessage(HttpMethod.Get, Address))) {
					if(response.IsSuccessStatusCode) {
						using(StreamReader reader = new StreamReader(response.Content.ReadAsStream())) {
							result = JObject.Parse(reader.ReadToEnd());
						}
					}
				}
			} catch(Exception) {
				result = null;
			}
			// Callbacks run outside the try so an exception in them is not taken for a failure.
			if(result == null && onError != null)
				onError();
			return result;
		}

		/// <summary>
		/// Posts the fields form-urlencoded to the order address; a 2xx answer calls onSuccess,
		/// anything else onError.
		/// </summary>
		public static void sendData(Dictionary<string,string> postdata, Action onSuccess, Action onError) {
			bool ok = false;
			try {
				HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, Address + "order");
				request.Content = new FormUrlEncodedContent(postdata);
				using(HttpResponseMessage response = client.Send(request)) {
					ok = response.IsSuccessStatusCode;
				}
			} catch(Exception) {
				ok = false;
			}
			if(ok) {
				if(onSuccess != null)
					onSuccess();
			} else if(onError != null)
				onError();
		}
	}
}
