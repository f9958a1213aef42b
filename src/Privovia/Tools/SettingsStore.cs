/*
 * Keeps string settings in a dictionary that subclasses load and save, with GetJSON and LoadJSON
 * to serialize it; Get and Set call Load while Loaded is false, and every Set saves at once under
 * a lock.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Text.RegularExpressions;

namespace Privovia.Tools
{
	public abstract class SettingsStore
	{
		public string Id { get; protected set; }

		protected Dictionary<string, string> Table;

		protected bool Loaded;

		public SettingsStore(string id){
			// Strips non-word characters, so "my-app.settings" becomes "myappsettings".
			this.Id = Regex.Replace(id, @"[^\w]", string.Empty);
			this.Table = new Dictionary<string, string>();
			this.Loaded = false;
		}

		public virtual string Get(string key){
			if (!Loaded){
				Load();
			}
			return Table.ContainsKey(key) ? Table[key] : string.Empty;
		}

		public virtual string Get(string key, string defaultValue){
			if (!Loaded){
				Load();
			}
			return Table.ContainsKey(key) ? Table[key] : defaultValue;
		}

		protected object WriteLock = new object();

		public virtual void Set(string key, string value){
			if (!Loaded){
				Load();
			}
			lock (WriteLock){
				Table[key] = value;
				Save();
			}
		}

		protected string GetJSON(){
			return JsonConvert.SerializeObject(Table);
		}

		protected void LoadJSON(string s){
			Table.Clear();
			try {
				// Malformed JSON leaves the cleared table; a JSON null gives null, which the check
				// below replaces with an empty table.
				Table = JsonConvert.DeserializeObject<Dictionary<string, string>>(s);
			} catch(Exception){}
			if (Table == null){
				Table = new Dictionary<string, string>();
			}
		}

		protected abstract void Save();
		protected abstract void Load();
	}
}
