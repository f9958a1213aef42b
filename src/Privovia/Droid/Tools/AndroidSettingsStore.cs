/*
 * Keeps settings in a private SharedPreferences file named by the store id plus _SETTINGS, and
 * reads and writes that file directly on every call.
 */
using System;
using Privovia;
using Privovia.Tools;
using Android.Content;

namespace Privovia.Droid.Tools
{
	public class AndroidSettingsStore : SettingsStore
	{	
		private Context Context;
		private String suffix = "_SETTINGS";

		public AndroidSettingsStore (String id, Context context) : base (id)
		{
			Id += suffix;

			Context = context;
		}

		public override void Set(String key, String value) {
			var Settings = Context.GetSharedPreferences (Id, FileCreationMode.Private);
			var Editor = Settings.Edit ();

			Editor.PutString (key, value);
			// Commit writes the change before returning.
			Editor.Commit ();
		}

		public override String Get(String key) {
			var Settings = Context.GetSharedPreferences (Id, FileCreationMode.Private);

			return Settings.GetString (key, string.Empty);
		}

		public override String Get(String key, String defaultValue) {
			return Context.GetSharedPreferences (Id, FileCreationMode.Private).GetString (key, defaultValue);
		}

		/// <summary>
		/// The marker is set before the callback runs, so a callback that throws is not run again
		/// on the next start; any non-empty stored value counts as initialized.
		/// </summary>
		public void ExecuteOnFirstStart(Action<SettingsStore> cb)
		{
			if (Get ("isInitialized").Length <= 0)
			{
				Set ("isInitialized", "true");

				cb (this);
			}
		}

		/**
		 * These classparts are not needed because SharedPreferences is not cached
		 */
		
		protected override void Save() {
		}

		protected override void Load() {
		}
	}
}
