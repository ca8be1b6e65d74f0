/*
 * Builds an XML dataset file that carries its own schema and checks that the importer turns it
 * into a SQLite database whose primary table holds the same rows. The assembly attribute turns off
 * test parallelization, so every test in the assembly runs one at a time. WriteUrlResult and
 * NewDir also supply inputs and working directories to the grid tests.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using WebHistorian;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Security.Tests
{
    public class ConversionTests
    {
        /// <summary>
        /// An XML result with an inline schema, a container table first and UrlHistoryItem second.
        /// </summary>
        public static string WriteUrlResult(string dir, params string[][] rows)
        {
            // The empty container table is added before UrlHistoryItem, so the import must find
            // the item table even though it is not the first table.
            DataSet ds = new DataSet("itemlist");
            DataTable container = ds.Tables.Add("itemlist");
            container.Columns.Add("created");
            DataTable items = ds.Tables.Add("UrlHistoryItem");
            // Columns added without a type are string columns, so the importer receives text
            // values such as "3" for VisitCount.
            foreach (string name in new[] { "URL", "PageTitle", "VisitCount", "LastVisitDate", "Thumbnail" })
                items.Columns.Add(name);
            // Each row array must list its values in the five-column order above.
            foreach (string[] row in rows)
                items.Rows.Add(row);
            string path = Path.Combine(dir, "urls.xml");
            // WriteSchema puts the XSD ahead of the data, so a reader can rebuild both tables from
            // this one file.
            ds.WriteXml(path, XmlWriteMode.WriteSchema);
            return path;
        }

        public static string NewDir()
        {
            // GetRandomFileName gives a new name on each call, so each test writes into its own
            // directory.
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void ImportedXmlBecomesAnUrlHistoryDatabase()
        {
            string dir = NewDir();
            string xml = WriteUrlResult(dir,
                new[] { "http://a.example.com/", "A", "3", "2024-05-01T10:00:00Z", "" },
                new[] { "http://b.example.com/x", "B's page", "1", "2024-05-02T11:00:00Z", "" });
            string db = Path.Combine(dir, "urls.whdb");
            // ReportProgress on a BackgroundWorker throws InvalidOperationException unless
            // WorkerReportsProgress is true.
            BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true };

            Assert.True(new SqliteXmlImporter(db).ImportXMLData(worker, xml));

            SqliteDbExplorer explorer = new SqliteDbExplorer(db, null);
            Assert.Equal("UrlHistoryItem", explorer.GetPrimaryTableName());
            // Ordering by URL makes row 0 the "a" site with VisitCount 3 and row 1 the "b" site,
            // whose apostrophe shows that quoted text survives the import.
            DataTable rows = explorer.GetDataTable("SELECT URL, PageTitle, VisitCount FROM UrlHistoryItem ORDER BY URL");
            Assert.Equal(2, rows.Rows.Count);
            Assert.Equal("B's page", rows.Rows[1]["PageTitle"]);
            Assert.Equal(3, Convert.ToInt32(rows.Rows[0]["VisitCount"]));
            Assert.Equal(2, explorer.GetUnFilteredRowCount());
        }
    }
}
