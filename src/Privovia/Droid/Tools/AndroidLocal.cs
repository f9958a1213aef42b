using System;
using System.Collections.Generic;
using System.Reflection;

using Android.Util;
using Android.Content.Res;

namespace Privovia.Droid.Tools
{
	/// <summary>
	/// Maps names to Android string resource ids, using the constant int fields of a given type
	/// such as a Resource.String class.
	/// </summary>
	public class AndroidLocal : Privovia.Tools.Local
	{
		/// <summary>
		/// The Android Id Map. The dictionary specified in the constructor
		/// can be any type, android id map will mirror the keys of that 
		/// type's fields.
		/// The idea is to avoid refactoring steps in eclipse. People might
		/// be using eclipse and android in general, so providing a simple
		/// way to be localized is provided.
		/// </summary>
		private Dictionary<string, int> IdMap{ get; set; }

		/// <summary>
		/// The resources of the application. Must not be null.
		/// </summary>
		private Resources Resources{ get; set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="AndroidLocal"/> class.
		/// </summary>
		/// <param name="res">Resources. Required. Can\'t be null.</param>
		/// <param name="dictionary">The Id map type. Required. Can\'t be null.</param>
		public AndroidLocal(Resources res, Type dictionary){

			ParseDictionary(dictionary);
			this.Resources = res;

		}


		protected void ParseDictionary(Type dictionary){
			this.IdMap = new Dictionary<string, int>(); // := clear dictionary

			var fields = dictionary.GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
			foreach(var field in fields){

				// Only const fields are taken; static readonly fields are skipped. Names are
				// lowercased, so two constants that differ only in case throw on Add.
				if (field.IsLiteral && !field.IsInitOnly){
					IdMap.Add(field.Name.ToLower(), Convert.ToInt32(field.GetRawConstantValue()));
				}

			}
		}

		protected override string ResolveId (string id)
		{
			id = id.ToLower();
			if (!IdMap.ContainsKey(id)){
				// An unknown id is returned as-is, lowercased, and used as the text.
				return id;
			}
			return Resources.GetString(IdMap[id]);
		}

		protected override string ResolveId (string id, int count)
		{
			id = id.ToLower();
			if (!IdMap.ContainsKey(id)){
				return id;
			}
			// Picks the plural form by count, following the resource's quantity rules.
			return Resources.GetQuantityString(IdMap[id], count);
		}

		public override string GetDeviceLocale()
		{
			return "de";
		}

	}
}
