using System.Collections;
using System.Data;
using System.Data.SQLite;

namespace WebHistorian
{
    /// <summary>
    /// Inserts many rows into one table through a single prepared INSERT inside one transaction.
    /// The column list is the order of the AddParameter calls, and Insert takes its values in that
    /// order.
    /// </summary>
    public class SQLiteBulkInsert
    {
        private SQLiteConnection conn;
        private string tableName;
        private ArrayList columns = new ArrayList();
        private SQLiteCommand cmd;
        private SQLiteTransaction trans;

        public SQLiteBulkInsert(SQLiteConnection dbConnection, string table)
        {
            conn = dbConnection;
            tableName = table;
        }

        public void AddParameter(string name, DbType dbType)
        {
            SQLiteParameter param = new SQLiteParameter("@p" + columns.Count, dbType);
            columns.Add(name);
            if (cmd == null)
                cmd = new SQLiteCommand(conn);
            cmd.Parameters.Add(param);
        }

        public void Insert(object[] values)
        {
            if (trans == null)
            {
                string[] parms = new string[columns.Count];
                for (int i = 0; i < parms.Length; i++)
                    parms[i] = "@p" + i;
                cmd.CommandText = "INSERT INTO " + tableName + " (" + string.Join(",", (string[])columns.ToArray(typeof(string))) + ") VALUES (" + string.Join(",", parms) + ")";
                trans = conn.BeginTransaction();
                cmd.Transaction = trans;
                cmd.Prepare();
            }

            for (int i = 0; i < columns.Count; i++)
                cmd.Parameters[i].Value = values[i];
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Commits what is pending; a later Insert starts a new transaction.
        /// </summary>
        public void Flush()
        {
            if (trans == null)
                return;
            trans.Commit();
            trans = null;
        }
    }
}
