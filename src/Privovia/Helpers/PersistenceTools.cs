using System;

namespace Privovia.Helpers
{
    public class PersistenceTools
    {
        public PersistenceTools()
        {
        }

        /// <summary>
        /// This helper function is used by Persistable objects to generate a generic, but specific UPDATE sql query based on the class instance variables.
        /// </summary>
        public static string CreateUpdateSQL(Type t, string tablename)
        {
            var sql = "UPDATE " + tablename + " SET ";

            foreach (var p in t.GetProperties())
            {
                if (p.Name == "Id")
                    continue;

                sql += p.Name + "=@" + p.Name + ",";
            }

            // Removes the trailing comma. If the type has no properties other than Id, this cuts
            // the space off "SET " instead.
            sql = sql.Substring(0, sql.Length - 1);

            return sql;
        }

        /// <summary>
        /// This helper function is used by Persistable objects to generate a generic, but specific INSERT sql query based on the class instance variables.
        /// </summary>
        public static string CreateInsertSQL(Type t, string tablename)
        {
            var sql = "INSERT INTO " + tablename + " (";

            foreach (var p in t.GetProperties())
            {
                if (p.Name == "Id")
                    continue;

                sql += p.Name + ",";
            }

            sql = sql.Substring(0, sql.Length - 1) + ") VALUES (";

            foreach (var p in t.GetProperties())
            {
                if (p.Name == "Id")
                    continue;

                sql += "@" + p.Name + ",";
            }

            sql = sql.Substring(0, sql.Length - 1) + ")";

            return sql;
        }


    }
}
