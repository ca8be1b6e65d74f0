/*
 * Exercises the main window through its public and private entry points. Each test builds a window
 * from default or supplied settings and drives one path: first start, loading XML results and
 * databases, export, column choice, UTC offset, thumbnails or the settings menu toggles. It then
 * checks both the visible controls and the settings that end up saved. The first test depends on
 * call order: the first window is disposed before the second is built from other settings, and the
 * saved settings are then expected to reflect the second window.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using WebHistorian;
using Xunit;

namespace Security.Tests
{
    public class MainWindowTests
    {
        [Fact]
        public void StartWritesDefaultSettingsOnceAndAppliesTheFile()
        {
            // With no settings supplied, the window must save defaults and show them: searches
            // apply to all data sets, search-as-filter is unchecked, and the offset -99 appears in
            // the combo as the text "-99".
            using (MainWindow window = Ui.NewMainWindow())
            {
                MainWindow.MWHSettings saved = Ui.ReadSettings();
                Assert.True(saved.ApplySearchesToAllDataSets);
                Assert.Equal(-99, saved.UtcOffset);
                Assert.True(Ui.Get<ToolStripMenuItem>(window, "applySearchesToAllDataSetsToolStripMenuItem").Checked);
                Assert.False(Ui.Get<ToolStripMenuItem>(window, "applySearchAsFilterToolStripMenuItem").Checked);
                Assert.Equal("-99", Ui.Get<ToolStripComboBox>(window, "UtcComboBox_").SelectedItem);
            }

            // ApplySearchesToAllDataSets is not set here, so its menu item must come out unchecked
            // even though the previous window saved it as true; the supplied settings win over
            // what was saved.
            MainWindow.MWHSettings mine = new MainWindow.MWHSettings { ApplySearchAsFilter = true, SaveSearchAsFilter = true, UtcOffset = 5 };
            using (MainWindow window = Ui.NewMainWindow(mine))
            {
                Assert.Equal(5, Ui.ReadSettings().UtcOffset);
                Assert.True(Ui.Get<ToolStripMenuItem>(window, "applySearchAsFilterToolStripMenuItem").Checked);
                Assert.True(Ui.Get<ToolStripMenuItem>(window, "autosaveSearchesToFiltersToolStripMenuItem").Checked);
                Assert.False(Ui.Get<ToolStripMenuItem>(window, "applySearchesToAllDataSetsToolStripMenuItem").Checked);
                Assert.Equal("5", Ui.Get<ToolStripComboBox>(window, "UtcComboBox_").SelectedItem);
                // The offset must reach the web grid's own offset object as well as the combo,
                // since the grid uses it to shift local times.
                Assert.Equal(5, Ui.Grid(window, "WebHistory").utcoffset.UtcOffset);
            }
        }

        [Fact]
        public void LoadDatabasesConvertsAnXmlResultAndOpensAWhdbOnTheirTabs()
        {
            string dir = ConversionTests.NewDir();
            // 150 URL rows written as an XML result; the assertions below show pages of 100 rows,
            // so 150 rows give two pages and the navigator reads "of 2".
            string xml = Ui.WriteResult(dir, "UrlHistoryItem", Ui.UrlColumns, Ui.ManySites(150));
            // The cookie rows are given out of order; after loading, row 0 is expected to be the
            // "/a" row, so the grid applies its own ordering.
            string cookies = Ui.MakeDb(dir, "CookieHistoryItem", Ui.CookieColumns, new[]
            {
                new[] { ".b.example.org", "/b", "id", "2", "2024-05-01T10:00:00Z" },
                new[] { ".a.example.com", "/a", "sid", "1", "2024-05-01T10:00:00Z" },
                new[] { ".c.example.net", "/c", "k", "3", "2024-05-01T10:00:00Z" },
            });
            using (MainWindow window = Ui.NewMainWindow())
            {
                TabControl tabs = Ui.Get<TabControl>(window, "HistoryTabControl");
                PagingDataGridView web = Ui.Grid(window, "WebHistory");

                // Loading an XML result must produce a .whdb database inside the same directory,
                // select the web tab (index 0) and fill only the first page.
                Ui.Call(window, "LoadDatabases", new[] { xml }, true);
                Assert.Equal(0, tabs.SelectedIndex);
                Assert.Equal(150, web.GetRowCount());
                Assert.Equal(100, web.Rows.Count);
                Assert.Equal("http://s0.example.com/", Ui.Cell(web, 0, "URL"));
                Assert.Equal("of 2", Ui.Text(window, "WhNavCount"));
                Assert.StartsWith(dir, web.GetDatabasePath());
                Assert.EndsWith(".whdb", web.GetDatabasePath());
                Assert.True(File.Exists(web.GetDatabasePath()));

                // An upper-case extension is replaced too, so the database is not written over its XML file.
                string upper = Path.Combine(dir, "URLS.XML");
                File.Copy(xml, upper);
                Ui.Call(window, "LoadDatabases", new[] { upper }, true);
                // The new database keeps the file's base name and adds a dash and three digits
                // before .whdb, for example URLS-123.whdb, so URLS.XML is never the target.
                Assert.Matches(@"URLS-\d{3}\.whdb$", web.GetDatabasePath());
                Assert.Equal(150, web.GetRowCount());

                // Loading cookies alone switches to the cookie tab (index 1) and empties the web
                // grid, so nothing from the earlier web load carries over.
                Ui.Call(window, "LoadDatabases", new[] { cookies }, false);
                PagingDataGridView cookieGrid = Ui.Grid(window, "CookieHistory");
                Assert.Equal(1, tabs.SelectedIndex);
                Assert.Equal(3, cookieGrid.Rows.Count);
                Assert.Equal("/a", Ui.Cell(cookieGrid, 0, "CookiePath"));
                Assert.Equal("of 1", Ui.Text(window, "ChNavCount"));
                Assert.Equal(0, web.Rows.Count);
                // The status line counts every kind of history; cookies appear as 3/3 and every
                // kind with no data as 0.
                Assert.Equal("Websites:  0 | Cookies:  3/3 | Downloads:  0 | Forms:  0 | Thumbnails:  0", Ui.Text(window, "toolStripStatusLabel1"));
            }
        }

        [Fact]
        public void ExportWritesTheFilteredRowsAsXmlHtmlAndCsv()
        {
            string dir = ConversionTests.NewDir();
            string db = Ui.MakeDb(dir, "UrlHistoryItem", Ui.UrlColumns, Ui.Sites());
            string outDir = ConversionTests.NewDir();
            using (MainWindow window = Ui.NewMainWindow())
            {
                Ui.Call(window, "LoadDatabases", new[] { db }, false);
                // The filter keeps only rows with VisitCount of 3 or more; the checks below show
                // two such rows, and every export writes only those.
                Ui.Grid(window, "WebHistory").ApplyFilter("VisitCount >= 3");

                // Each export returns true on success and writes a file named after the grid into
                // outDir.
                Assert.True((bool)Ui.Call(window, "ExportXml", outDir, true, true, true, true, false));
                Assert.True((bool)Ui.Call(window, "ExportHtml", outDir, true, true, true, true, false));
                Assert.True((bool)Ui.Call(window, "ExportCsv", outDir, true, true, true, true, true));
            }

            DataSet xml = new DataSet();
            xml.ReadXml(Path.Combine(outDir, "WebHistory.xml"));
            Assert.Equal(2, xml.Tables["UrlHistoryItem"].Rows.Count);
            string html = File.ReadAllText(Path.Combine(outDir, "WebHistory.html"));
            // HTML cells end with ", ", and text is HTML-encoded: the apostrophe becomes &#39; and
            // the angle brackets become &lt; and &gt;.
            Assert.Contains("<td>http://a.example.com/x, </td>", html);
            Assert.Contains("<td>B&#39;s &lt;page&gt;, </td>", html);
            // The a.example.com/y row fails the filter, so it must be absent from the HTML.
            Assert.DoesNotContain("a.example.com/y", html);
            string[] csv = File.ReadAllLines(Path.Combine(outDir, "WebHistory.csv"));
            Assert.Equal(3, csv.Length);
            // The CSV holds three lines, and the first already begins with the a.example.com/x
            // row's fields in column order.
            Assert.StartsWith("http://a.example.com/x,A x,3,2024-05-01T12:00:00Z,bob,Link,,", csv[0]);
            // Exactly three files must exist, so no export leaves extra or temporary files behind.
            Assert.Equal(new[] { "WebHistory.csv", "WebHistory.html", "WebHistory.xml" }, Directory.GetFiles(outDir).Select(Path.GetFileName).OrderBy(name => name));
        }

        [Fact]
        public void ColumnsChosenAndRememberedAreShownAndSavedWithTheOtherSettings()
        {
            string dir = ConversionTests.NewDir();
            string db = Ui.MakeDb(dir, "UrlHistoryItem", Ui.UrlColumns, Ui.Sites());
            string cookies = Ui.MakeDb(dir, "CookieHistoryItem", Ui.CookieColumns, new[] { new[] { ".a.example.com", "/a", "sid", "1", "2024-05-01T10:00:00Z" } });
            // ApplySearchAsFilter is set so the save check below can show that saving the chosen
            // columns keeps the other settings.
            using (MainWindow window = Ui.NewMainWindow(new MainWindow.MWHSettings { ApplySearchAsFilter = true, UtcOffset = -99 }))
            {
                Ui.Call(window, "LoadDatabases", new[] { db }, false);
                // The columns window hands back an empty list for a grid that had no columns.
                Ui.Call(window, "ColumnsSelectedCallback", new[] { "URL", "VisitCount" }, new string[0], new string[0], new string[0], true);

                MainWindow.MWHSettings saved = Ui.ReadSettings();
                // The chosen web columns are saved in the order they were given.
                Assert.Equal(new[] { "URL", "VisitCount" }, saved.WhColumns);
                Assert.True(saved.ApplySearchAsFilter);

                // On the next load the remembered web columns are applied: only URL and VisitCount
                // stay visible. The cookie grid received an empty list, so its columns stay
                // visible.
                Ui.Call(window, "LoadDatabases", new[] { db, cookies }, false);
                PagingDataGridView web = Ui.Grid(window, "WebHistory");
                Assert.True(web.Columns["URL"].Visible);
                Assert.True(web.Columns["VisitCount"].Visible);
                Assert.False(web.Columns["PageTitle"].Visible);
                Assert.False(web.Columns["IsSearchMatch"].Visible);
                PagingDataGridView cookieGrid = Ui.Grid(window, "CookieHistory");
                Assert.True(cookieGrid.Columns["HostName"].Visible);
                Assert.True(cookieGrid.Columns["CreationDate"].Visible);
            }
        }

        [Fact]
        public void UtcOffsetShiftsLocalTimesOnLoadAndWhenChosen()
        {
            string dir = ConversionTests.NewDir();
            // LastVisitDate is empty and LastVisitDateLocal has no zone, so the local column is
            // the only time the offset can act on.
            string db = Ui.MakeDb(dir, "UrlHistoryItem", new[] { "URL", "VisitCount", "LastVisitDate", "LastVisitDateLocal" }, new[]
            {
                new[] { "http://a.example.com/", "1", "", "2024-05-01T10:00:00" },
            });
            using (MainWindow window = Ui.NewMainWindow(new MainWindow.MWHSettings { UtcOffset = 2 }))
            {
                PagingDataGridView web = Ui.Grid(window, "WebHistory");
                Ui.Call(window, "LoadDatabases", new[] { db }, false);
                // With offset +2, local 10:00 becomes 10:00 − 2 h = 08:00Z.
                Assert.Equal("2024-05-01T08:00:00Z", Ui.Cell(web, 0, "LastVisitDateLocal"));
                // The converted column is colored red, which marks it as shifted.
                Assert.Equal(Color.Red, web.Columns["LastVisitDateLocal"].DefaultCellStyle.ForeColor);

                Ui.Get<ToolStripComboBox>(window, "UtcComboBox_").SelectedItem = "-5";
                // Choosing −5 recomputes from the stored local 10:00, giving 10:00 + 5 h = 15:00Z,
                // not 08:00 + 5 h = 13:00Z; the new offset is also saved at once.
                Assert.Equal("2024-05-01T15:00:00Z", Ui.Cell(web, 0, "LastVisitDateLocal"));
                Assert.Equal(-5, Ui.ReadSettings().UtcOffset);
            }
        }

        [Fact]
        public void ThumbnailsShowEachJpegDataUriOnTheirTab()
        {
            string jpeg;
            // A real 8×8 JPEG is encoded so the window has an image it can decode.
            using (Bitmap image = new Bitmap(8, 8))
            using (MemoryStream data = new MemoryStream())
            {
                image.Save(data, ImageFormat.Jpeg);
                jpeg = "data:image/jpeg;base64," + Convert.ToBase64String(data.ToArray());
            }
            string dir = ConversionTests.NewDir();
            string db = Ui.MakeDb(dir, "UrlHistoryItem", Ui.UrlColumns, new[]
            {
                Ui.Url("http://t.example.com/", "T", 2, "2024-05-01T10:00:00Z", jpeg),
                Ui.Url("http://p.example.com/", "P", 1, "2024-05-01T11:00:00Z", "data:image/png;base64,iVBORw0KGgo="),
                Ui.Url("http://n.example.com/", "N", 1, "2024-05-01T12:00:00Z"),
            });
            using (MainWindow window = Ui.NewMainWindow())
            {
                Ui.Call(window, "LoadDatabases", new[] { db }, false);
                // Page 7 is past the end of a single page; ThumbnailCurrPage is expected to end at
                // 1.
                Ui.Call(window, "GoToThumbnailPage", 7);

                ListView thumbnails = Ui.Get<ListView>(window, "ThumbnailsListview");
                Assert.True(Ui.Get<TabControl>(window, "HistoryTabControl").TabPages.Contains(Ui.Get<TabPage>(window, "ThumbnailTabPage")));
                // Only the JPEG row produces a list item and an image. The PNG and the empty rows
                // add nothing.
                Assert.Single(thumbnails.Items);
                Assert.Equal("http://t.example.com/", thumbnails.Items[0].Text);
                // The item's tooltip carries the row's user, bob.
                Assert.Contains("User:  bob", thumbnails.Items[0].ToolTipText);
                Assert.Single(Ui.Get<ImageList>(window, "thumbnailsImageList").Images);
                Assert.Equal(1, Ui.Get<int>(window, "ThumbnailCurrPage"));
                // The status count is 2: both data URIs are counted, even though only one is
                // shown.
                Assert.EndsWith("Thumbnails:  2", Ui.Text(window, "toolStripStatusLabel1"));

                // A load with no web history leaves no thumbnails to count.
                string cookies = Ui.MakeDb(dir, "CookieHistoryItem", Ui.CookieColumns, new[] { new[] { ".a.example.com", "/a", "sid", "1", "2024-05-01T10:00:00Z" } });
                Ui.Call(window, "LoadDatabases", new[] { cookies }, false);
                Assert.EndsWith("Thumbnails:  0", Ui.Text(window, "toolStripStatusLabel1"));
            }
        }

        [Fact]
        public void SettingsTogglesFlipTheirMenuChecksAndAreSaved()
        {
            using (MainWindow window = Ui.NewMainWindow())
            {
                // Each handler is called once with a null sender. From the defaults seen in the
                // first test, search-as-filter goes from off to on and all-data-sets goes from on
                // to off.
                foreach (string toggle in new[] { "applySearchAsFilter", "applySearchesToAllDataSets", "autosaveSearchesToFilters" })
                    Ui.Call(window, toggle + "ToolStripMenuItem_Click", null, EventArgs.Empty);

                MainWindow.MWHSettings saved = Ui.ReadSettings();
                Assert.True(saved.ApplySearchAsFilter);
                Assert.False(saved.ApplySearchesToAllDataSets);
                Assert.True(saved.SaveSearchAsFilter);
                Assert.True(Ui.Get<ToolStripMenuItem>(window, "applySearchAsFilterToolStripMenuItem").Checked);
                Assert.False(Ui.Get<ToolStripMenuItem>(window, "applySearchesToAllDataSetsToolStripMenuItem").Checked);
                Assert.True(Ui.Get<ToolStripMenuItem>(window, "autosaveSearchesToFiltersToolStripMenuItem").Checked);
            }
        }
    }
}
