namespace EvreTix.BLL
{
    /// <summary>
    /// Runs SQL on the site's SQLite database App_Data/EvreTix.db. Values always go in as the
    /// parameters @p0, @p1, … in the order given; model rows map to columns of the same names.
    /// </summary>
    public static class DBHelper
    {
        private static Mono.Data.Sqlite.SqliteConnection Open()
        {
            Mono.Data.Sqlite.SqliteConnection conn = new Mono.Data.Sqlite.SqliteConnection("Data Source=" + EvreTix.Components.SiteConfig.SiteMapath() + "App_Data/EvreTix.db");
            conn.Open();
            return conn;
        }

        private static Mono.Data.Sqlite.SqliteCommand Command(Mono.Data.Sqlite.SqliteConnection conn, string sql, object[] args)
        {
            Mono.Data.Sqlite.SqliteCommand cmd = new Mono.Data.Sqlite.SqliteCommand(sql, conn);
            for (int i = 0; i < args.Length; i++)
            {
                cmd.Parameters.AddWithValue("@p" + i, args[i] ?? System.DBNull.Value);
            }
            return cmd;
        }

        public static System.Data.DataTable Query(string sql, params object[] args)
        {
            using (Mono.Data.Sqlite.SqliteConnection conn = Open())
            using (Mono.Data.Sqlite.SqliteDataAdapter da = new Mono.Data.Sqlite.SqliteDataAdapter(Command(conn, sql, args)))
            {
                System.Data.DataTable dt = new System.Data.DataTable();
                da.Fill(dt);
                return dt;
            }
        }

        /// <summary>
        /// Runs a statement and returns the number of rows it changed.
        /// </summary>
        public static int Execute(string sql, params object[] args)
        {
            using (Mono.Data.Sqlite.SqliteConnection conn = Open())
            {
                return Command(conn, sql, args).ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The first row of the table as a model; an empty model when there is no row.
        /// </summary>
        public static T Fill<T>(System.Data.DataTable dt) where T : new()
        {
            T model = new T();
            if (dt.Rows.Count == 0)
            {
                return model;
            }
            foreach (System.Reflection.PropertyInfo p in typeof(T).GetProperties())
            {
                if (dt.Columns.Contains(p.Name) && !(dt.Rows[0][p.Name] is System.DBNull))
                {
                    p.SetValue(model, System.Convert.ChangeType(dt.Rows[0][p.Name], p.PropertyType), null);
                }
            }
            return model;
        }

        private static System.Collections.Generic.List<System.Reflection.PropertyInfo> Columns(object model, string key)
        {
            return new System.Collections.Generic.List<System.Reflection.PropertyInfo>(System.Array.FindAll(model.GetType().GetProperties(), p => p.Name != key));
        }

        /// <summary>
        /// Inserts the model's properties, all but the key, as a new row and returns its key.
        /// </summary>
        public static int Insert(string table, object model, string key)
        {
            System.Collections.Generic.List<System.Reflection.PropertyInfo> cols = Columns(model, key);
            string sql = "INSERT INTO " + table + " (" + string.Join(",", cols.ConvertAll(p => p.Name).ToArray()) + ") VALUES ("
                + string.Join(",", cols.ConvertAll(p => "@p" + cols.IndexOf(p)).ToArray()) + ")";
            using (Mono.Data.Sqlite.SqliteConnection conn = Open())
            {
                Command(conn, sql, cols.ConvertAll(p => p.GetValue(model, null)).ToArray()).ExecuteNonQuery();
                return System.Convert.ToInt32(new Mono.Data.Sqlite.SqliteCommand("SELECT last_insert_rowid()", conn).ExecuteScalar());
            }
        }

        /// <summary>
        /// Writes the model's properties to the row of its key; true when that row was found.
        /// </summary>
        public static bool Update(string table, object model, string key)
        {
            System.Collections.Generic.List<System.Reflection.PropertyInfo> cols = Columns(model, key);
            System.Collections.Generic.List<object> args = cols.ConvertAll(p => p.GetValue(model, null));
            args.Add(model.GetType().GetProperty(key).GetValue(model, null));
            string sql = "UPDATE " + table + " SET " + string.Join(",", cols.ConvertAll(p => p.Name + "=@p" + cols.IndexOf(p)).ToArray())
                + " WHERE " + key + "=@p" + cols.Count;
            return Execute(sql, args.ToArray()) > 0;
        }
    }
}
