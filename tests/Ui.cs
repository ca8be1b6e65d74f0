using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using System.Xml.Serialization;
using WebHistorian;

namespace Security.Tests
{
    /// <summary>
    /// Reflection on private members, small result files and databases, and a main window whose
    /// settings and saved filters are the ones the test asks for.
    /// </summary>
    internal static class Ui
    {
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public static readonly string[] UrlColumns = { "URL", "PageTitle", "VisitCount", "LastVisitDate", "Username", "VisitType", "Thumbnail" };
        public static readonly string[] CookieColumns = { "HostName", "CookiePath", "CookieName", "CookieValue", "CreationDate" };

        /// <summary>
        /// Calls a method, private or not, and throws what it throws.
        /// </summary>
        public static object Call(object target, string name, params object[] args)
        {
            try
            {
                return target.GetType().GetMethod(name, Any).Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        public static T Get<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, Any).GetValue(target);
        }

        public static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, Any).SetValue(target, value);
        }

        /// <summary>
        /// The text of a control or of a tool strip item.
        /// </summary>
        public static string Text(object target, string field)
        {
            object item = Get<object>(target, field);
            return item is Control ? ((Control)item).Text : ((ToolStripItem)item).Text;
        }

        public static PagingDataGridView Grid(MainWindow window, string kind)
        {
            return Get<PagingDataGridView>(window, kind + "DataGridView");
        }

        public static string Cell(DataGridView grid, int row, string column)
        {
            return Convert.ToString(grid.Rows[row].Cells[column].Value);
        }

        public static string[] Url(string url, string title, int visits, string date, string thumbnail = "")
        {
            return new[] { url, title, visits.ToString(), date, "bob", "Link", thumbnail };
        }

        /// <summary>
        /// Three visits: two on a.example.com (3 visits on May 1, 1 on May 3) and one on
        /// b.example.org (5 visits on May 1) with a quote in its URL and markup in its title.
        /// </summary>
        public static string[][] Sites()
        {
            return new[]
            {
                Url("http://a.example.com/x", "A x", 3, "2024-05-01T12:00:00Z"),
                Url("http://a.example.com/y", "A y", 1, "2024-05-03T12:00:00Z"),
                Url("http://b.example.org/'q", "B's <page>", 5, "2024-05-01T13:00:00Z"),
            };
        }

        /// <summary>
        /// n sites, site i with i visits, one minute apart in the order of i.
        /// </summary>
        public static string[][] ManySites(int n)
        {
            List<string[]> rows = new List<string[]>();
            for (int i = 0; i < n; i++)
                rows.Add(Url("http://s" + i + ".example.com/", "S" + i, i, new DateTime(2024, 5, 1, 0, 0, 0).AddMinutes(i).ToString("yyyy-MM-dd'T'HH:mm:ss'Z'", CultureInfo.InvariantCulture)));
            return rows.ToArray();
        }

        /// <summary>
        /// An XML result with an inline schema: a container table first, the items second.
        /// </summary>
        public static string WriteResult(string dir, string table, string[] columns, string[][] rows)
        {
            DataSet ds = new DataSet("itemlist");
            ds.Tables.Add("itemlist").Columns.Add("created");
            DataTable items = ds.Tables.Add(table);
            foreach (string name in columns)
                items.Columns.Add(name);
            foreach (string[] row in rows)
                items.Rows.Add(row);
            string path = Path.Combine(dir, table + ".xml");
            ds.WriteXml(path, XmlWriteMode.WriteSchema);
            return path;
        }

        public static string MakeDb(string dir, string table, string[] columns, string[][] rows)
        {
            string db = Path.Combine(dir, table + ".whdb");
            new SqliteXmlImporter(db).ImportXMLData(new BackgroundWorker { WorkerReportsProgress = true }, WriteResult(dir, table, columns, rows));
            return db;
        }

        /// <summary>
        /// A main window started without saved filters and with the given settings file, or with
        /// none so that it writes the defaults.
        /// </summary>
        public static MainWindow NewMainWindow(MainWindow.MWHSettings settings = null)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(MainWindow.MWH_SETTINGS_FILENAME));
            foreach (string file in new[] { MainWindow.MWH_SETTINGS_FILENAME, FilterWindow.MWH_FILTER_FILENAME })
            {
                if (File.Exists(file))
                    File.Delete(file);
            }
            if (settings != null)
                WriteSettings(settings);
            return new MainWindow();
        }

        public static void WriteSettings(MainWindow.MWHSettings settings)
        {
            using (StreamWriter w = new StreamWriter(MainWindow.MWH_SETTINGS_FILENAME, false))
                new XmlSerializer(typeof(MainWindow.MWHSettings)).Serialize(w, settings);
        }

        public static MainWindow.MWHSettings ReadSettings()
        {
            using (StreamReader r = new StreamReader(MainWindow.MWH_SETTINGS_FILENAME))
                return (MainWindow.MWHSettings)new XmlSerializer(typeof(MainWindow.MWHSettings)).Deserialize(r);
        }

        public static FilterWindow.MWHFilter Filter(string name, string grid, string[] fields, string[] verbs, string[] values, string[] logicals)
        {
            return new FilterWindow.MWHFilter { filterName = name, historyItem = grid, fieldNameArray = fields, verbArray = verbs, fieldValueArray = values, logicalArray = logicals };
        }

        public static string Range(string low, string high)
        {
            return low + FilterWindow.multipleValueSeparator + high;
        }

        public static string Days(DateTime first, DateTime last)
        {
            return Range(first.ToFileTimeUtc().ToString(), last.ToFileTimeUtc().ToString());
        }
    }
}
