/*
 * Holds an order form as named sections of rows. readFromCSV builds the item sections from
 * semicolon-separated text, and the constructor appends an order section with name, phone and
 * submit rows. Callers then set per-row amounts and read the total price or a JSON list of ordered
 * items. The last key is treated as the order section and skipped by pricing, JSON and reset,
 * because its rows have only three fields.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Threading;
using System.Globalization;

namespace DorroLin {
	public class OrderTableModel {
		const string NameLabel = "Name";
		const string PhoneNumberLabel = "Telefonnummer";
		const string OrderLabel = "Bestellung";

		public const int AmountIndex = 0;
		public const int TitleIndex = 1;
		public const int SubtitleIndex = 2;
		public const int HintIndex = 3;
		public const int PriceIndex = 4;
		Dictionary<string,List<List<string>>> indexedRows; //K -> L -> V where V=(Title->Subtitle(->hint))
		string[] keys;

		public OrderTableModel (Dictionary<string,List<List<string>>> indexedRows) {
			// Sets de-DE for the whole calling thread, so later decimal.Parse calls in getPrice
			// read "6,50" as 6.50.
			Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
			this.indexedRows = indexedRows;
			// The caller's dictionary itself receives this section; passing one that already has
			// it makes Add throw.
			this.indexedRows.Add(OrderLabel, new List<List<string>>{
				new List<string>{NameLabel,"",""},
				new List<string>{PhoneNumberLabel,"",""},
				new List<string>{ "Kostenpflichtig Bestellen","","0€"}}); //k,title,hint,[]=cost

			keys = new string[indexedRows.Keys.Count];
			indexedRows.Keys.CopyTo(keys,0);
		}

		/// <summary>
		/// The first non-blank row must be a section header, because item rows go into the last
		/// added section; a repeated section name makes Add throw. Example: "Pizza;;;" opens
		/// section Pizza, then "Margherita;klein;;6,50" adds the row 0, Margherita, klein, empty
		/// hint, 6,50.
		/// </summary>
		public static Dictionary<string,List<List<string>>> readFromCSV(String csv) {
			Dictionary<string,List<List<string>>> v = new Dictionary<string, List<List<string>>>();
			string[] rows = csv.Split('\n');
			List<string> keys = new List<string>();

			foreach(string row in rows) {
				if(row.Trim().Length == 0)
					continue;

				string[] cs = row.TrimEnd('\r').Split(';');

				// A row with an empty or missing fourth column starts a new section named by its
				// first column; other rows go into the latest section with amount "0".
				if(cs.Length < 4 || cs[3].Length == 0){
					if(cs[0].Length == 0)
						continue;

					v.Add(cs[0], new List<List<string>>());
					keys.Add(cs[0]);
				} else
					v[keys[keys.Count-1]].Add(new List<string>{"0",cs[0],cs[1],cs[2],cs[3]});
			}

			return v;
		}

		public String getJSON() {
			List<String[]> json = new List<string[]>();

			foreach(string k in keys){
				if(keys[keys.Length-1] == k)
					continue;

				foreach(List<string> row in indexedRows[k]){
					string title = row[TitleIndex];

					// Example: title Margherita with hint scharf and amount 2 gives the pair
					// ["Margherita (scharf)","2"]; rows with amount 0 are left out.
					if(row[HintIndex].Length!=0){
						title += " (" + row[HintIndex] + ")";
					}

					if(Convert.ToInt32(row[AmountIndex])!=0){
						json.Add(new String[]{title,row[AmountIndex]});
					}
				}
			}

			return JsonConvert.SerializeObject (json);
		}

		public string[] getKeys() {
			return keys;
		}

		public List<string> getRow(string Section, int Row) {
			return indexedRows [Section] [Row];
		}

		public void setRowAmount(string section, int index, string Amount) {
			indexedRows [section] [index] [AmountIndex] = Amount;
		}

		public void resetAmounts() {
			for (int i = 0; i < keys.Length - 1; i++) {
				foreach(List<string> row in indexedRows[keys[i]]) {
					row[AmountIndex] = "0";
				}
			}
		}

		public int getSectionCount(string section) {
			return indexedRows [section].Count;
		}

		/// <summary>
		/// Counts the order section's three rows too.
		/// </summary>
		public int getRowCount() {
			int count = 0;

			foreach (String key in indexedRows.Keys) {
				count += indexedRows [key].Count;
			}
			return count;
		}

		public decimal getPrice() {
			decimal ret = 0m;

			foreach(string k in indexedRows.Keys) {
				if(k==keys[keys.Length-1])
					continue;

				foreach(List<string> l in indexedRows[k]) {
					// Amount 2 at price 6,50 adds 13,00.
					ret += Convert.ToInt32 (l [AmountIndex]) * decimal.Parse(l[PriceIndex]);
				}
			}

			return ret;
		}

		public string getNameLabel() {
			return NameLabel;
		}
		public string getPhoneNumberLabel() {
			return PhoneNumberLabel;
		}
		public string getOrderLabel() {
			return OrderLabel;
		}

	}
}
