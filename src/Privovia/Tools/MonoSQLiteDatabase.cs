/*
 * SQLite backend over Mono.Data.Sqlite that opens one shared connection to FilePath on first use.
 * When the file is new, it creates the file and runs the startup script from InvokeOnNew. Each
 * query method connects if needed, then, while holding DbLock, builds a command with
 * CreateCommand. Rows are mapped onto new T instances by TransferResultToObject, which matches
 * column names to writable properties. Reset closes the connection and deletes the file, so the
 * next query recreates the file and runs the script again.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Privovia.Tools
{
    /// <summary>
    /// Dependency interface to open an SQLite database file.
    /// </summary>
    public abstract class MonoSQLiteDatabase : SQLiteDatabase
    {
        /// <summary>
        /// The one connection used by every query. Connect creates it, and Reset and the finalizer
        /// close it.
        /// </summary>
        private Mono.Data.Sqlite.SqliteConnection Con;

        /// <summary>
        /// Serializes every command and the connect step on the single shared connection.
        /// </summary>
        protected Object DbLock = new Object();

        public MonoSQLiteDatabase(DependencyContainer dep, string id)
            : base(dep, id)
        {
        }

        /// <summary>
        /// The IsConnected check sits inside the lock, so when several callers arrive together only
        /// the first opens the connection and the others return.
        /// </summary>
        protected override void Connect()
        {
            lock (DbLock)
            {
                if (IsConnected)
                    return;

                // For ':memory:' no file is checked, so exists stays false and the startup script
                // runs on every new connection.
                bool exists = false;
                if (this.FilePath != ":memory:")
                {
                    exists = System.IO.File.Exists(FilePath);

                    if (!exists)
                    {
                        Mono.Data.Sqlite.SqliteConnection.CreateFile(FilePath);
                    }
                }

                Con = new Mono.Data.Sqlite.SqliteConnection("Data Source=" + FilePath);
                Con.Open();
                // IsConnected must be set before the script runs, because QueryCommand calls
                // Connect when it is false. DbLock is a Monitor lock and reentrant, so
                // QueryCommand's own lock on it does not deadlock here.
                IsConnected = true;
                Dep.Log("Opened db file '" + FilePath + "'");

                if (!exists)
                {
                    Log("database is new. Collecting startup script.");

                    var initialScript = InvokeOnNew();

                    Log("starting to execute " + initialScript.Length + " initial SQLite commands:");
                    // An empty script opens no transaction at all.
                    if (initialScript.Length > 0)
                    {
                        // Running the whole script in one transaction makes it much faster, and it is
                        // applied as a single unit. If a statement throws, the transaction is rolled
                        // back and the file deleted, so the next connect runs the script again.
                        QueryCommand("BEGIN TRANSACTION");

                        try
                        {
                            foreach (var sql in initialScript)
                            {
                                // Each script entry is executed on Con as raw SQL, without
                                // parameter binding.
                                using var cmd = Con.CreateCommand();
                                cmd.CommandText = sql;
                                Dep.Log("... executing: " + sql);
                                cmd.ExecuteNonQuery();
                            }
                        }
                        catch
                        {
                            QueryCommand("ROLLBACK TRANSACTION");
                            Reset();
                            throw;
                        }

                        QueryCommand("END TRANSACTION");
                    }
                }
            }
        }

        /// <summary>
        /// Returns the mapped first row only; extra rows are ignored. With no rows it returns
        /// default(T), which is null for class types. Connect is called outside DbLock because it
        /// takes the lock itself.
        /// </summary>
        public override T QueryObject<T>(string query, object parameters = null)
        {
            // T has to have a constructor (we create an instance of it) and properties, which must be accessible (have a setter).

            if (!IsConnected)
                Connect();

            lock (DbLock)
            {
                using (Mono.Data.Sqlite.SqliteCommand cmd = this.CreateCommand(query, parameters))
                {
                    var resultObject = new T();

                    Log("executing: " + cmd.CommandText);
                    using Mono.Data.Sqlite.SqliteDataReader reader = cmd.ExecuteReader();

                    if (reader.Read())
                    {
                        TransferResultToObject(reader, resultObject);

                        return resultObject;
                    }
                    else
                        return default(T);
                }
            }
        }

        /// <summary>
        /// Maps every row in order. No rows gives an empty array, never null.
        /// </summary>
        public override T[] QueryObjects<T>(string query, object parameters = null)
        {
            if (!IsConnected)
                Connect();

            lock (DbLock)
            {
                using (Mono.Data.Sqlite.SqliteCommand cmd = this.CreateCommand(query, parameters))
                {
                    Log("executing: " + cmd.CommandText);
                    using Mono.Data.Sqlite.SqliteDataReader reader = cmd.ExecuteReader();

                    var li = new List<T>();

                    while (reader.Read())
                    {
                        var resultObject = new T();
                        TransferResultToObject(reader, resultObject);

                        li.Add(resultObject);
                    }

                    return li.ToArray();
                }
            }
        }

        public override T QueryScalar<T>(string query, object parameters = null)
        {
            if (!IsConnected)
                Connect();

            lock (DbLock)
            {
                using (Mono.Data.Sqlite.SqliteCommand cmd = this.CreateCommand(query, parameters))
                {
                    Log("executing: " + cmd.CommandText);

                    // ExecuteScalar returns null when there is no row and DBNull for a NULL value;
                    // both map to default(T).
                    object raw = cmd.ExecuteScalar();

                    // raw is null for example this case:
                    //             string sql = "SELECT raf FROM Brands WHERE id=@id"; int raf = dep.GetDatabase().QueryScalar<int>(...);
                    //             This will raise an exception on the last ":", because cmd.ExecuteScalar() returns null, not

                    if (raw == null || raw is DBNull)
                        return default(T);
                    else
                        return (T)Convert.ChangeType(raw, typeof(T));
                }
            }
        }

        /// <summary>
        /// Runs a statement that returns no rows and discards the affected-row count.
        /// </summary>
        public override void QueryCommand(string query, object parameters = null)
        {
            if (!IsConnected)
                Connect();

            lock (DbLock)
            {
                using (Mono.Data.Sqlite.SqliteCommand cmd = this.CreateCommand(query, parameters))
                {
                    Log("executing: " + cmd.CommandText);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Streams each mapped row to the callback with a zero-based index, and stops reading when
        /// the callback returns false. DbLock is held while the callback runs, so queries from
        /// other threads wait until the loop finishes.
        /// </summary>
        public override void QueryLoop<T>(QueryLooper<T> loop, string query, object parameters = null)
        {
            if (!IsConnected)
                Connect();

            lock (DbLock)
            {
                using (Mono.Data.Sqlite.SqliteCommand cmd = this.CreateCommand(query, parameters))
                {
                    Log("executing: " + cmd.CommandText);

                    using Mono.Data.Sqlite.SqliteDataReader reader = cmd.ExecuteReader();
                    int current = 0;

                    while (reader.Read())
                    {
                        var resultObject = new T();
                        TransferResultToObject(reader, resultObject);

                        if (!loop(resultObject, current++))
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the other queries, this does not connect on demand. last_insert_rowid is per
        /// connection, so it reports the latest insert made on Con by any caller. Convert.ToInt32
        /// throws OverflowException for row ids above the int range.
        /// </summary>
        public override int GetLastInsertId()
        {
            if (!IsConnected)
                throw new InvalidOperationException("GetLastInsertId called on not connected database. How should this ever work?");

            lock (DbLock)
            {
                using (Mono.Data.Sqlite.SqliteCommand cmd = this.CreateCommand("SELECT last_insert_rowid()", null))
                {
                    Log("executing: " + cmd.CommandText);
                    return Convert.ToInt32(cmd.ExecuteScalar());
                }
            }
        }

        /// <summary>
        /// Closing first and clearing IsConnected makes the next query call Connect, which finds no
        /// file and runs the startup script again.
        /// </summary>
        public override void Reset()
        {
            if (IsConnected)
            {
                Con.Close();
                IsConnected = false;
            }

            if (System.IO.File.Exists(FilePath))
            {
                System.IO.File.Delete(FilePath);
                Dep.Log("Reset: deleted database file " + FilePath);
            }
            else
                Dep.Log("Reset: no need to delete database file " + FilePath + " as it does not exist.");
        }

        /// <summary>
        /// Columns with no same-named writable property on T are skipped, and GetProperty matches
        /// names case-sensitively. Enum properties are parsed from the value's string form, so a
        /// stored 'Active' or '2' both work. Other values go through Convert.ChangeType, for
        /// example an Int64 column into an int property.
        /// </summary>
        protected void TransferResultToObject<T>(Mono.Data.Sqlite.SqliteDataReader r, T obj)
        {
            var type = typeof(T);

            for (int i = 0; i < r.FieldCount; i++)
            {
                System.Reflection.PropertyInfo p = type.GetProperty(r.GetName(i));

                if (p == null || !p.CanWrite)
                    continue;

                try
                {
                    object raw_value = r.GetValue(i);

                    // SQL NULL is handled before the enum and conversion branches, because
                    // Enum.Parse and Convert.ChangeType cannot take DBNull.
                    if (raw_value.GetType().FullName == "System.DBNull")
                    {
                        raw_value = raw_value.GetType().IsValueType ? Activator.CreateInstance(raw_value.GetType()) : null;
                        p.SetValue(obj, raw_value, null);
                    }
                    else if (p.PropertyType.IsEnum)
                        p.SetValue(obj, Enum.Parse(p.PropertyType, raw_value.ToString()), null);
                    else
                        p.SetValue(obj, Convert.ChangeType(r.GetValue(i), p.PropertyType), null);
                }
                catch (Exception ex)
                {
                    // Wraps any failure with the type, field and source value so the error names
                    // the exact column. The original exception is kept as InnerException.
                    throw new InvalidCastException("TransferResultToObject for type " + type.FullName + ", field '" + p.Name +
                                                   "': could not cast from " + r.GetValue(i).GetType().FullName + " (value: '" +
                                                    r.GetValue(i) + "') to " + p.PropertyType.Name + ".", ex);
                }
            }
        }

        protected Mono.Data.Sqlite.SqliteCommand CreateCommand(string query, object parameters)
        {
            Mono.Data.Sqlite.SqliteCommand c = Con.CreateCommand();
            c.CommandText = query;

            if (parameters != null)
            {
                Type t = parameters.GetType();

                foreach (System.Reflection.PropertyInfo p in t.GetProperties())
                {
                    Mono.Data.Sqlite.SqliteParameter par = c.CreateParameter();
                    par.ParameterName = "@" + p.Name;
                    par.Value = p.GetValue(parameters, null);
                    c.Parameters.Add(par);
                }
            }

            return c;
        }

        /// <summary>
        /// Closes the connection when the object is collected without having been reset.
        /// </summary>
        ~MonoSQLiteDatabase()
        {
            if (Con != null)
                Con.Close();
        }

    }
}
