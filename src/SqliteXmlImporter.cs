using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.Collections;
using System.IO;

namespace WebHistorian
{
    public class SqliteXmlImporter
    {
        string DatabasePath;  //path + filename.  db will be created at this location
        string ConnString;
        string PrimaryTableName;

        /// <summary>
        /// Constructor that sets connectivity pieces.  Must be called before other functions in this class.
        /// </summary>
        /// <param name="dbPath">the path interlaced with the name of the new database to create</param>
        public SqliteXmlImporter(string dbPath)
        {
            DatabasePath = dbPath;
            ConnString = "Data Source=" + dbPath + ";Version=3";
        }

        /// <summary>
        /// Creates a new .db file to be populated later on.  Don't call this directly.  Use
        /// the ImportXMLData() function to later call CreateDatabase()
        /// </summary>
        /// <param name="path">the path interlaced with the name of the new database to create</param>
        private void CreateDatabase(string path)
        {
            // Never overwrites: importing twice to the same path throws instead of replacing or
            // appending.
            if (File.Exists(path))
                throw new Exception("The database already exists:  " + path);

            // SQLite treats a zero-length file as an empty database; the table is created once a
            // connection opens it.
            FileStream fs = File.Create(path);
            fs.Close();
        }

        /// <summary>
        /// Opens up an nondisclosed database file.
        /// </summary>
        /// <returns></returns>
        private SQLiteConnection OpenDatabase()
        {
            SQLiteConnection conn = null;
            try
            {
                conn = new SQLiteConnection(ConnString);
                conn.Open();
            }
            catch (Exception ex)
            {
                throw new Exception("Could not open database " + DatabasePath + ":  " + ex.Message);
            }

            return conn;
        }

        /// <summary>
        /// Creates a new database filled with parsed XML data.  This function uses the DataSet to import
        /// the data.
        /// 
        /// What this does is create a new database at the configured path using sqlite.   It then uses the .xml
        /// file to determine our table schema in this new db.   It also uses the ADO.NET DataSet to
        /// to populate a DataTable with the data.  Lastly it hands off the DataTable to the SQLiteBulkInsert
        /// class.  That class handles the task of filling the database in a fast and efficient way.
        /// 
        /// The worker argument that gets passed in is used to signal the UI's worker.   The BackgroundWorker
        /// "progress reporting" feature is used here.  The getting and setting of strings is a lousy way to 
        /// handle status messages and progress bar percentages...  But it works.
        /// </summary>
        /// <param name="worker">the BackgroundWorker calling us</param>
        /// <param name="xmlPath">detailed path to the parsed XML file</param>
        /// <returns>true if database is loaded with expected values.</returns>
        public bool ImportXMLData(BackgroundWorker worker, string xmlPath)
        {
            if (DatabasePath == null)
                throw new Exception("Database path is not set.");

            // Progress rises 5, 20, 60, 80, 100. The worker must have WorkerReportsProgress set,
            // or ReportProgress throws.
            worker.ReportProgress(5, "Creating database...");

            // The file is created before the schema is read, so every later failure leaves a .db
            // at DatabasePath, and a retry at the same path throws.
            CreateDatabase(this.DatabasePath);

            DataSet myDataSet = new DataSet();

            worker.ReportProgress(20, "Reading XML schema...");

            try
            {
                myDataSet.ReadXmlSchema(xmlPath);
            }
            catch (Exception)
            {
                // An unreadable schema returns false rather than throwing, after the database file
                // already exists.
                return false;
            }

            // With fewer than two tables there is no data table to import. This counts as success
            // and leaves the new database empty.
            if (myDataSet.Tables == null || myDataSet.Tables.Count < 2)
            {
                myDataSet = null;
                worker.ReportProgress(100, "Done!");
                return true;
            }

            #region set data types in datatable columns for the data we want
            //set these data types before calling ReadXml() so they'll
            //be loaded correctly.  
            //column names come from the schema xml file.

            if (myDataSet.Tables[1].Columns.Contains("VisitCount"))
            {
                // This type also decides the SQL column type chosen below: int instead of
                // MEDIUMTEXT.
                myDataSet.Tables[1].Columns["VisitCount"].DataType = typeof(int);
            }
            if (myDataSet.Tables[1].Columns.Contains("CacheHitCount"))
            {
                myDataSet.Tables[1].Columns["CacheHitCount"].DataType = typeof(int);
            }
            if (myDataSet.Tables[1].Columns.Contains("BytesDownloaded"))
            {
                myDataSet.Tables[1].Columns["BytesDownloaded"].DataType = typeof(int);
            }
            if (myDataSet.Tables[1].Columns.Contains("MaxBytes"))
            {
                myDataSet.Tables[1].Columns["MaxBytes"].DataType = typeof(int);
            }
            if (myDataSet.Tables[1].Columns.Contains("TimesUsed"))
            {
                myDataSet.Tables[1].Columns["TimesUsed"].DataType = typeof(int);
            }

            //add a column the dataset will hold so we can update what we need as
            //searches happen
            myDataSet.Tables[1].Columns.Add("IsSearchMatch", typeof(string));
            // Rows read from the XML never supply this column, so they get an empty string here
            // rather than DBNull.
            myDataSet.Tables[1].Columns["IsSearchMatch"].DefaultValue = "";

            #endregion


            #region set primary table specific stuff

            //assume that YOUR xml has TWO tables and the second table is your data table
            PrimaryTableName = myDataSet.Tables[1].TableName;

            //because we're targeting just one table, we can create the create table statement from columns
            ArrayList alist = new ArrayList();

            //dictionary used to do bulk insert
            Dictionary<string, DbType> dic = new Dictionary<string, DbType>();

            //loop and setup db columns and data types
            foreach (DataColumn dc in myDataSet.Tables[1].Columns)
            {
                // alist and dic are filled in DataTable column order, the same order each row's
                // ItemArray follows.
                if (dc.DataType == typeof(string))
                {
                    alist.Add(dc.ColumnName + " MEDIUMTEXT");
                    dic.Add(dc.ColumnName, DbType.String);
                }
                else if (dc.DataType == typeof(int))
                {
                    alist.Add(dc.ColumnName + " int");
                    dic.Add(dc.ColumnName, DbType.Int32);
                }
                else if (dc.DataType == typeof(DateTime))
                {
                    alist.Add(dc.ColumnName + " DATETIME");
                    dic.Add(dc.ColumnName, DbType.DateTime);
                }
                else
                {
                    // Any other type is kept as text, so every row value still has its column.
                    alist.Add(dc.ColumnName + " MEDIUMTEXT");
                    dic.Add(dc.ColumnName, DbType.String);
                }
            }

            #endregion

            // For string column Url and int column VisitCount this yields "Url
            // MEDIUMTEXT,VisitCount int".
            string columns = String.Join(",", (string[])alist.ToArray(typeof(string)));


            #region create and fill the table

            SQLiteConnection conn = OpenDatabase();
            using (SQLiteCommand sqlite_cmd = conn.CreateCommand())
            {
                // The table and column names come unquoted from the XML schema, so a name that is
                // not a plain SQL identifier makes this statement throw.
                sqlite_cmd.CommandText = "CREATE TABLE " + PrimaryTableName + " (" + columns + ");";
                sqlite_cmd.ExecuteNonQuery();
            }

            worker.ReportProgress(60, "Loading data...");

            try
            {
                // IgnoreSchema keeps the column types set above; data the schema does not describe
                // is discarded instead of adding new columns.
                myDataSet.ReadXml(xmlPath, XmlReadMode.IgnoreSchema);
            }
            catch (Exception ex)
            {
                conn.Close();
                // Only the message is kept, and the database file remains with an empty table.
                throw new Exception(ex.Message);
            }

            worker.ReportProgress(80, "Filling database...");

            // Parameters are registered in dic order, which must match the column order of each
            // ItemArray passed to Insert.
            SQLiteBulkInsert sqlBI = new SQLiteBulkInsert(conn, PrimaryTableName);

            foreach (KeyValuePair<string, DbType> kvp in dic)
                sqlBI.AddParameter(kvp.Key, kvp.Value);

            for (int i = 0; i < myDataSet.Tables[1].Rows.Count; i++)
            {
                //values must come in the exact order we just constructed
                sqlBI.Insert(myDataSet.Tables[1].Rows[i].ItemArray);
            }
            // Must come before conn.Close, because the inserter was given this connection.
            sqlBI.Flush();
            conn.Close();

            #endregion

            myDataSet = null;

            worker.ReportProgress(100, "Done!");

            return true;
        }

        public string GetDatabasePath()
        {
            return DatabasePath;
        }
    }
}
