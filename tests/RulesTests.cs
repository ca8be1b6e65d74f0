/*
 * Tests rule logic that barely touches layout. It covers how saved filters become SQL WHERE text,
 * host parsing from URLs and history prefixes, filter validation, the importer's refusal to
 * overwrite a database, and bar-graph width arithmetic. The clause builder is called on a window
 * instance. The other checks call static members or build small objects directly.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using WebHistorian;
using Xunit;

namespace Security.Tests
{
    public class RulesTests
    {
        [Fact]
        public void FilterClausesForDatesRangesWildcardsAndQuotes()
        {
            using (MainWindow window = Ui.NewMainWindow())
            {
                // Builds a filter with a single condition and returns its SQL clause, so each
                // value rule can be checked on its own.
                Func<string, string, string, string> clause = (field, verb, value) =>
                    (string)Ui.Call(window, "XmlFilterToSqlClause", Ui.Filter("f", "WebHistoryDataGridView", new[] { field }, new[] { verb }, new[] { value }, new[] { "AND" }));
                // Five conditions chained by logical operators. The logical entry at position i
                // joins condition i to condition i+1, so OR lands between VisitCount and
                // PageTitle, and the last AND has no following condition to join.
                FilterWindow.MWHFilter chain = Ui.Filter("f", "WebHistoryDataGridView", new[] { "LastVisitDate", "VisitCount", "PageTitle", "URL", "Username" },
                    new[] { "IS", "IS", "IS", "contains", "is" },
                    new[] { Ui.Days(new DateTime(2024, 5, 1), new DateTime(2024, 5, 2)), Ui.Range("2", "5"), "*", "O'Neil", "d'Arc" },
                    new[] { "AND", "OR", "AND", "AND", "AND" });

                // Dates are compared through datetime() with the Z removed from both sides. A
                // range becomes an inclusive pair of quoted bounds, IS with "*" becomes "!= ''",
                // contains becomes LIKE '%…%', and each single quote in a value is doubled.
                Assert.Equal("( datetime(REPLACE(LastVisitDate,'Z','')) >= datetime(REPLACE('2024-05-01T00:00:00.0000000Z','Z',''))"
                    + " AND datetime(REPLACE(LastVisitDate,'Z','')) <= datetime(REPLACE('2024-05-02T00:00:00.0000000Z','Z','')))"
                    + " AND (VisitCount >= '2' AND VisitCount <= '5')"
                    + " OR (PageTitle != '')"
                    + " AND (URL LIKE '%O''Neil%')"
                    + " AND (Username = 'd''Arc')", (string)Ui.Call(window, "XmlFilterToSqlClause", chain));
                // Equal bounds are accepted, giving an inclusive range of exactly one value.
                Assert.Equal("(VisitCount >= '3' AND VisitCount <= '3')", clause("VisitCount", "IS", Ui.Range("3", "3")));
                // Reversed bounds (5 to 2), a non-integer bound and an unparseable date each raise
                // a plain Exception with a fixed message.
                Assert.Equal("Invalid range field.", Assert.Throws<Exception>(() => clause("VisitCount", "IS", Ui.Range("5", "2"))).Message);
                Assert.Equal("Required range field is non-integer type.", Assert.Throws<Exception>(() => clause("VisitCount", "IS", Ui.Range("two", "5"))).Message);
                Assert.Equal("Required date range field is invalid.", Assert.Throws<Exception>(() => clause("LastVisitDate", "IS", Ui.Range("May 1", "May 2"))).Message);
            }
        }

        [Fact]
        public void HostsAreParsedFromUrlsAndHistoryPrefixes()
        {
            string host = null;
            // The port and query are dropped, leaving only the host.
            Assert.True(CommonFunctions.ParseHostFromUrl("http://a.example.com:8080/x?y", ref host));
            Assert.Equal("a.example.com", host);
            // A history prefix ending in "user@" is stripped before the URL is parsed.
            Assert.True(CommonFunctions.ParseHostFromUrl(":2024010120240102: bob@http://d.example.com/", ref host));
            Assert.Equal("d.example.com", host);
            // Without a scheme the whole input is returned as the host and the call still
            // succeeds.
            Assert.True(CommonFunctions.ParseHostFromUrl("www.example.com/page", ref host));
            Assert.Equal("www.example.com/page", host);
            // Unparseable input returns false, but host is still set to the input.
            Assert.False(CommonFunctions.ParseHostFromUrl("%%", ref host));
            Assert.Equal("%%", host);
        }

        [Fact]
        public void SavedFiltersMustHaveTheirPartsInStep()
        {
            Func<Action<FilterWindow.MWHFilter>, bool> valid = change =>
            {
                // Each case changes one part of a two-condition filter and reports whether
                // ValidateFilter accepts it.
                FilterWindow.MWHFilter filter = Ui.Filter("f", "WebHistoryDataGridView", new[] { "URL", "VisitCount" }, new[] { "IS", "IS" }, new[] { "x", "1" }, new[] { "AND", "AND" });
                change(filter);
                return FilterWindow.ValidateFilter(filter);
            };

            Assert.True(valid(f => { }));
            // A single condition may have a null logical array, since there is nothing to join.
            Assert.True(valid(f => { f.fieldNameArray = new[] { "URL" }; f.fieldValueArray = new[] { "x" }; f.verbArray = new[] { "IS" }; f.logicalArray = null; }));
            Assert.False(valid(f => f.filterName = null));
            // A filter aimed at SystemTabPage is refused.
            Assert.False(valid(f => f.historyItem = "SystemTabPage"));
            Assert.False(valid(f => f.fieldNameArray = null));
            Assert.False(valid(f => f.verbArray = null));
            // The value, verb and logical arrays must each match the field count; one entry too
            // few or too many is rejected.
            Assert.False(valid(f => f.fieldValueArray = new[] { "x" }));
            Assert.False(valid(f => f.verbArray = new[] { "IS", "IS", "IS" }));
            Assert.False(valid(f => f.logicalArray = new[] { "AND" }));
        }

        [Fact]
        public void ImportRefusesToWriteOverAnExistingDatabase()
        {
            string dir = ConversionTests.NewDir();
            string db = Ui.MakeDb(dir, "UrlHistoryItem", Ui.UrlColumns, Ui.Sites());
            byte[] before = File.ReadAllBytes(db);

            // The importer is pointed at an existing database and must throw before writing, so
            // the file's bytes stay unchanged.
            Exception refused = Assert.Throws<Exception>(() => new SqliteXmlImporter(db).ImportXMLData(new BackgroundWorker { WorkerReportsProgress = true }, Path.Combine(dir, "UrlHistoryItem.xml")));
            Assert.Contains("already exists", refused.Message);
            Assert.Equal(before, File.ReadAllBytes(db));
        }

        [Fact]
        public void BarGraphFoldsEachRunOfEmptyLabelsIntoOneCaption()
        {
            // Each label becomes an x-axis label, and only labels starting with "bar" also get a
            // bar, so "gap" labels are columns without a bar.
            Func<string[], BarGraph> graph = labels =>
            {
                BarGraph g = new BarGraph(300, 60, 15, 5);
                foreach (string label in labels)
                {
                    g.AddXAxisLabel(label);
                    if (label.StartsWith("bar"))
                        g.AddBar("1", 1, label);
                }
                return g;
            };

            // The widths below show a base of 10 plus 75 per label: 10 + 75 + 75 = 160.
            Assert.Equal(10 + 75 + 75, graph(new[] { "bar1", "bar2" }).GetCalculatedGraphWidth());
            // A single label without a bar still takes a full 75.
            Assert.Equal(10 + 75 + 75 + 75, graph(new[] { "bar1", "gap", "bar2" }).GetCalculatedGraphWidth());
            BarGraph folded = graph(new[] { "bar1", "gap1", "gap2", "gap3", "bar2" });
            // A run of three labels without bars folds into one caption 125 wide rather than 3 ×
            // 75 = 225, giving 10 + 75 + 125 + 75 = 285.
            Assert.Equal(10 + 75 + 125 + 75, folded.GetCalculatedGraphWidth());
            using (MemoryStream png = folded.GenerateBarGraph())
            using (Image image = Image.FromStream(png))
                Assert.Equal(285, image.Width);

            // Bars that are all zero are drawn with no height instead of dividing by zero.
            BarGraph flat = graph(new[] { "bar1" });
            // With the only bar at 0, the image must still render, at 10 + 75 = 85 wide.
            flat.SetBarValue(0, 0);
            using (MemoryStream png = flat.GenerateBarGraph())
            using (Image image = Image.FromStream(png))
                Assert.Equal(85, image.Width);
        }
    }
}
