/*
 * Puts each database in the Personal special folder, named by its id plus .db3; for example,
 * orders becomes orders.db3.
 */
using System;
using System.IO;
using Privovia;
using Privovia.Tools;

namespace Privovia.Droid.Tools
{
	public class AndroidSQLiteDatabase : MonoSQLiteDatabase
	{
		public AndroidSQLiteDatabase (DependencyContainer dep, String id) : base (dep, id)
		{
		}

		protected override String GetFilePath(String id) {
			var documents = Environment.GetFolderPath (Environment.SpecialFolder.Personal);
			return Path.Combine (documents, id + ".db3");
		}
	}
}
