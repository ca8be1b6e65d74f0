/*
 * Wraps one SQLite database file with helpers that open a new connection for each call, run
 * queries and report row counts for a single primary table. The constructor builds the connection
 * string and fixes the primary table, either from the caller or from the first table listed in
 * sqlite_master. The count methods build SQL by joining the table name with the public filterQuery
 * text, so callers set filterQuery before asking for filtered counts. The search and sort strings
 * are only stored, read and cleared here.
 */
using System;
using System.Data;
using System.Data.SQLite;

namespace WebHistorian
{
    /// <summary>
    /// Methods that help the user interract with the contents of a sqlite
    /// database.
    /// </summary>
    public class SqliteDbExplorer
    {
        private string DatabasePath;
        private string PrimaryTableName;
        private string ConnString;

        /// <summary>
        /// filterQuery holds a bare condition without the WHERE keyword; the filtered and distinct
        /// counts add " WHERE " in front of it only when it is non-empty.
        /// </summary>
        public string filterQuery = "";
        public string searchQuery = "";
        public string sortQuery = "";
        public string defaultSortFilter = "";
        public string defaultSortColumn = "";

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="dbPath">detailed path to the database file.</param>
        /// <param name="table">Name of the data table you're interested in (optional).</param>
        public SqliteDbExplorer(string dbPath, string table)
        {
            DatabasePath = dbPath;
            // Every connection this class opens uses this string, and Version=3 selects the SQLite
            // 3 file format.
            ConnString = "Data Source=" + dbPath + ";Version=3";

            //if user doesnt know the master table name for the database...
            if (string.IsNullOrEmpty(table))
            {
                // A null or empty table name makes the constructor open the database to look the
                // table up, so construction can throw if the file cannot be opened.
                SetPrimaryTableName();
            }
            else
            {
                PrimaryTableName = table;
            }
        }


        /// <summary>
        /// Returns the name of the primary table for the database.
        /// </summary>
        /// <returns></returns>
        public string GetPrimaryTableName()
        {
            return PrimaryTableName;
        }


        /// <summary>
        /// Another method for getting the name of the primary data table 
        /// stored in the database.  Depending on the arguments passed into
        /// the constructor, this may be invoked. 
        /// 
        /// You'd call this function instead of GetPrimaryTableName();
        /// </summary>
        private void SetPrimaryTableName()
        {
            SQLiteConnection conn = null;
            string tableName = "dunno";

            try
            {
                conn = new SQLiteConnection(ConnString);
                conn.Open();
            }
            catch (Exception ex)
            {
                // The new exception puts the database path into the message; only the inner
                // message text is kept.
                throw new Exception("Could not open database " + DatabasePath + ":  " + ex.Message);
            }

            SQLiteCommand sqlite_cmd = new SQLiteCommand(conn);
            // sqlite_master has one row per schema object; the type='table' filter keeps only
            // tables, and only the first row read is used.
            sqlite_cmd.CommandText = "SELECT name FROM sqlite_master WHERE type='table'";

            SQLiteDataReader sqlite_data = sqlite_cmd.ExecuteReader();

            // If the database has no tables, the method returns here and PrimaryTableName stays
            // null.
            if (!sqlite_data.Read())
            {
                sqlite_data.Close();
                conn.Close();
                return;
            }

            tableName = sqlite_data.GetValue(0).ToString();
            sqlite_data.Close();
            conn.Close();
            this.PrimaryTableName = tableName;
        }

        public string GetDatabasePath()
        {
            return DatabasePath;
        }

        public bool PrimaryTableHasColumn(string col)
        {
            string query = "PRAGMA table_info(" + PrimaryTableName + ");";
            DataTable dt = GetDataTable(query);


                foreach (DataRow dr in dt.Rows)
                {
                    // This is a case-sensitive match, so "url" does not match a column named
                    // "Url".
                    if (dr[1].ToString() == col)
                        return true;
                }

            return false;
        }
        /// <summary>
        /// The connection is returned already open; the caller owns it and must close it.
        /// </summary>
        private SQLiteConnection OpenDatabase()
        {
            SQLiteConnection conn = null;
            conn = new SQLiteConnection(ConnString);
            conn.Open();
            return conn;
        }


        public DataTable GetDataTable(string query)
        {
            SQLiteConnection conn = OpenDatabase();
            SQLiteCommand sqlite_cmd = new SQLiteCommand(conn);
            sqlite_cmd.CommandText = query;

            SQLiteDataReader sqlite_data = sqlite_cmd.ExecuteReader();
            DataTable dt = new DataTable();
            // Load reads every row into the DataTable, so the rows are still there after the
            // connection and reader are closed.
            dt.Load(sqlite_data);

            conn.Close();
            sqlite_data.Close();
            return dt;
        }

        public int ExecuteNonquery(string query)
        {
            SQLiteConnection conn = OpenDatabase();
            SQLiteCommand sqlite_cmd = new SQLiteCommand(conn);
            sqlite_cmd.CommandText = query;
            // For INSERT, UPDATE or DELETE this is the number of rows changed.
            int results = sqlite_cmd.ExecuteNonQuery();

            conn.Close();

            return results;
        }

        public int GetFilteredRowCount()
        {
            int rowCount = 0;

            SQLiteConnection conn = OpenDatabase();

            SQLiteCommand sqlite_cmd = new SQLiteCommand(conn);
            sqlite_cmd.CommandText = "SELECT COUNT(*) FROM " + PrimaryTableName;

            // Example: with filterQuery "VisitCount > 5", the command becomes "SELECT COUNT(*)
            // FROM <table> WHERE VisitCount > 5".
            if (!string.IsNullOrEmpty(filterQuery))
                sqlite_cmd.CommandText += " WHERE " + filterQuery;

            SQLiteDataReader sqlite_data = sqlite_cmd.ExecuteReader();

            if (!sqlite_data.Read())
                return 0;

            // The count is parsed from its text form, so a value above int.MaxValue throws
            // OverflowException.
            rowCount = int.Parse(sqlite_data.GetValue(0).ToString());

            sqlite_data.Close();
            conn.Close();

            return rowCount;
        }

        public int GetDistinctRowCount(string col)
        {
            // Checking the column first returns 0 for an unknown name instead of running a query
            // against a column that does not exist.
            if (!PrimaryTableHasColumn(col))
                return 0;

            int rowCount = 0;

            SQLiteConnection conn = OpenDatabase();

            SQLiteCommand sqlite_cmd = new SQLiteCommand(conn);
            // COUNT(DISTINCT col) skips NULLs, so a column holding "a", "a", NULL gives 1.
            sqlite_cmd.CommandText = "SELECT COUNT(DISTINCT " + col + ") FROM " + PrimaryTableName;

            if (!string.IsNullOrEmpty(filterQuery))
                sqlite_cmd.CommandText += " WHERE " + filterQuery;

            SQLiteDataReader sqlite_data = sqlite_cmd.ExecuteReader();

            if (!sqlite_data.Read())
                return 0;

            rowCount = int.Parse(sqlite_data.GetValue(0).ToString());

            sqlite_data.Close();
            conn.Close();

            return rowCount;
        }

        public int GetUnFilteredRowCount()
        {
            int rowCount = 0;

            SQLiteConnection conn = OpenDatabase();

            SQLiteCommand sqlite_cmd = new SQLiteCommand(conn);
            // filterQuery is left out here, so this count always covers the whole table.
            sqlite_cmd.CommandText = "SELECT COUNT(*) FROM " + PrimaryTableName;

            SQLiteDataReader sqlite_data = sqlite_cmd.ExecuteReader();

            if (!sqlite_data.Read())
                return 0;

            rowCount = int.Parse(sqlite_data.GetValue(0).ToString());

            sqlite_data.Close();
            conn.Close();

            return rowCount;
        }

        public string GetSortQuery()
        {
            return this.sortQuery;
        }

        public string GetFilterQuery()
        {
            return this.filterQuery;
        }
        public string GetSearchQuery()
        {
            return this.searchQuery;
        }

        public void ClearSearchQuery()
        {
            // Clearing sets an empty string, the same as the starting value, so the IsNullOrEmpty
            // checks treat a cleared query and an unset one alike.
            this.searchQuery = "";
        }

        public void ClearSortQuery()
        {
            this.sortQuery = "";
        }

        public void ClearFilterQuery()
        {
            this.filterQuery = "";
        }
    }
}
