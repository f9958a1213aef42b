/*
 * Base for SQLite access: the constructor fixes the file path from the id through the subclass's
 * GetFilePath, and subclasses implement connecting and the query methods.
 */
using System;

namespace Privovia.Tools
{
	public abstract class SQLiteDatabase
	{
		private string Id;

		public string FilePath{ get; protected set; }

		public bool IsConnected { get; protected set; }

		public bool IsLogging { get; set; }

		protected DependencyContainer Dep;

		public event Func<string[]> OnNew;

		protected virtual void Log(string str){
			if (IsLogging){
				Dep.Log("SQLite: " + str);
			}
		}

		protected string[] InvokeOnNew(){
			if (OnNew == null){
				// With no handler an empty array is returned; with several handlers, only the last
				// handler's result comes back.
				return new string[0];
			}
			return OnNew();
		}

		public SQLiteDatabase (DependencyContainer dep, string id){
			this.Dep = dep;
			this.Id = id;
			// This calls an abstract method from the constructor, so overrides run before the
			// subclass constructor body and must not rely on it.
			FilePath = GetFilePath(Id);
		}


		protected abstract void Connect();
		public abstract T QueryObject<T> (string query, object parameters = null) where T : class, new();
		public abstract T [] QueryObjects<T> (string query, object parameters = null) where T : class, new();
		public abstract T QueryScalar<T> (string query, object parameters = null);
		public abstract void QueryCommand (string query, object parameters = null);
		public abstract void QueryLoop<T> (QueryLooper<T> loop, string query, object parameters = null) where T : class, new();
		public abstract int GetLastInsertId();
		protected abstract string GetFilePath(string id);
		public abstract void Reset();
	}
}
