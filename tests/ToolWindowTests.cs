/*
 * Builds small SQLite databases from XML results through Ui.MakeDb, then opens two tool windows on
 * them: the website profiler, checked for its domain list and one domain's profile, and the
 * analysis window, checked for its visits-per-day bar graph. Each test uses its own fresh
 * directory, and reads private controls and calls private methods through Ui's reflection helpers.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using WebHistorian;
using Xunit;

namespace Security.Tests
{
    public class ToolWindowTests
    {
        [Fact]
        public void WebsiteProfilerListsDomainsAndProfilesOne()
        {
            string dir = ConversionTests.NewDir();
            string urls = Ui.MakeDb(dir, "UrlHistoryItem", Ui.UrlColumns, Ui.Sites());
            string cookies = Ui.MakeDb(dir, "CookieHistoryItem", Ui.CookieColumns, new[]
            {
                new[] { ".a.example.com", "/", "sid", "42", "2024-05-01T10:00:00Z" },
                new[] { ".b.example.org", "/", "id", "7", "2024-05-01T10:00:00Z" },
            });
            using (WebsiteProfilerWindow profiler = new WebsiteProfilerWindow(urls, cookies, "", ""))
            {
                // The bracketed number is the count of URL rows per domain: a.example.com has two
                // rows, with 3 and 1 visits, so it shows 2, not 4.
                Assert.Equal(new[] { "a.example.com [2]", "b.example.org [1]" }, Ui.Get<ComboBox>(profiler, "DomainsDropdown").Items.Cast<string>());

                Ui.Call(profiler, "CreateWebsiteProfile", "a.example.com [2]");
                Assert.Equal("a.example.com", Ui.Text(profiler, "DomainNameLabel"));
                Assert.Equal(new[] { "A x", "A y" }, Ui.Get<TextBox>(profiler, "PageTitlesTextbox").Lines);
                // The later of the domain's two dates, May 3, is shown in the current culture's
                // short date form.
                Assert.Equal("Last visited on:  " + DateTime.Parse("2024-05-03T12:00:00Z").ToShortDateString(), Ui.Text(profiler, "LastVisitedLabel"));
                Assert.Equal("User accounts:  bob", Ui.Text(profiler, "VisitorsLabel"));
                // Both a.example.com rows have the visit type Link, giving Link-2.
                Assert.Equal("Link-2", Ui.Get<TextBox>(profiler, "VisitTypesTextbox").Lines[0]);
                // Only the .a.example.com cookie is listed for this domain; its second column
                // holds the cookie name.
                ListViewItem cookie = Assert.Single(Ui.Get<ListView>(profiler, "CookiesListview").Items.Cast<ListViewItem>());
                Assert.Equal("sid", cookie.SubItems[1].Text);
                Assert.Equal("Total artifacts:  1", Ui.Text(profiler, "TotalVisitsLabel"));
            }
        }

        [Fact]
        public void AnalyzeGraphsVisitsPerDayWithTheGapDaysLabelledButBarless()
        {
            string db = Ui.MakeDb(ConversionTests.NewDir(), "UrlHistoryItem", Ui.UrlColumns, new[]
            {
                Ui.Url("http://a.example.com/", "A", 1, "2024-05-01T09:00:00Z"),
                Ui.Url("http://b.example.com/", "B", 1, "2024-05-01T18:00:00Z"),
                Ui.Url("http://c.example.com/", "C", 1, "2024-05-04T08:00:00Z"),
                Ui.Url("http://d.example.com/", "D", 1, ""),
            });
            using (AnalyzeWindow analyze = new AnalyzeWindow(db))
            {
                BarGraph graph = (BarGraph)Ui.Call(analyze, "CreateVisitsPerDayGraph");
                // May 2 and 3 have no visits but are still labelled, because they fall between the
                // first and last dated visits; index 4 lies past the last day and yields null.
                Assert.Equal(new[] { "2024-05-01", "2024-05-02", "2024-05-03", "2024-05-04", null }, Enumerable.Range(0, 5).Select(graph.GetXAxisLabel));
                // May 1 holds two rows and May 4 one; the row with an empty date lands on no day.
                Assert.Equal(2, graph.GetBarCount());
                Assert.Equal(2, Assert.Single(graph.GetBarsByLabel("2024-05-01")).value);
                Assert.Empty(graph.GetBarsByLabel("2024-05-02"));
                Assert.Equal(1, Assert.Single(graph.GetBarsByLabel("2024-05-04")).value);
                Assert.Equal(graph.GetCalculatedGraphWidth(), Ui.Get<PictureBox>(analyze, "GraphPictureBox").Image.Width);
            }
        }
    }
}
