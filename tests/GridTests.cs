/*
 * Drives the main window and its paging grids against small SQLite databases. The tests cover
 * paging, header sorting, search highlighting, filters built from text, saved filter chains,
 * right-click filters, and a grid with no data or after a reset. Each test creates a database,
 * loads it into a new window through LoadDatabases, calls the window's handlers, and reads back
 * cells, status labels and drop-down items. Rows are usually identified by URL text, so the
 * assertions depend on the row order that each step leaves.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using WebHistorian;
using Xunit;

namespace Security.Tests
{
    public class GridTests
    {
        /// <summary>
        /// Joins the URL cell of every row on the current page with single spaces, so one string
        /// comparison checks both which rows are shown and their order.
        /// </summary>
        private static string Urls(PagingDataGridView grid)
        {
            return string.Join(" ", grid.Rows.Cast<DataGridViewRow>().Select(row => Convert.ToString(row.Cells["URL"].Value)));
        }

        /// <summary>
        /// The earlier selection is cleared so only the matched row is selected; First throws when
        /// no row on the page has that URL, which fails the test.
        /// </summary>
        private static void Select(PagingDataGridView grid, string url)
        {
            grid.ClearSelection();
            grid.Rows.Cast<DataGridViewRow>().First(row => Convert.ToString(row.Cells["URL"].Value) == url).Selected = true;
        }

        /// <summary>
        /// The grid's CellFormatting handler gets a fresh style for column 0 of the given row, and
        /// the returned back colour is whatever that handler wrote, so an untouched style reads as
        /// not highlighted.
        /// </summary>
        private static Color Formatted(PagingDataGridView grid, int row)
        {
            DataGridViewCellStyle style = new DataGridViewCellStyle();
            Ui.Call(grid, "PagingDataGridView_CellFormatting", grid, new DataGridViewCellFormattingEventArgs(0, row, "", typeof(string), style));
            return style.BackColor;
        }

        [Fact]
        public void NavigatorButtonsPageThroughTheWholeTable()
        {
            string db = Ui.MakeDb(ConversionTests.NewDir(), "UrlHistoryItem", Ui.UrlColumns, Ui.ManySites(150));
            using (MainWindow window = Ui.NewMainWindow())
            {
                Ui.Call(window, "LoadDatabases", new[] { db }, false);
                PagingDataGridView web = Ui.Grid(window, "WebHistory");

                // With 150 rows, a last page numbered 2 that holds 50 rows means 100 rows per
                // page: page 2 holds sites s100 to s149.
                Ui.Call(window, "WhNavLast_Click", null, EventArgs.Empty);
                Assert.Equal("2", Ui.Text(window, "WhNavPos"));
                Assert.Equal(50, web.Rows.Count);
                Assert.Equal("http://s100.example.com/", Ui.Cell(web, 0, "URL"));

                // Prev from page 2 returns to page 1, which starts at site s0, so with no sort set
                // the rows keep their insertion order.
                Ui.Call(window, "WhNavPrev_Click", null, EventArgs.Empty);
                Assert.Equal("1", Ui.Text(window, "WhNavPos"));
                Assert.Equal("http://s0.example.com/", Ui.Cell(web, 0, "URL"));

                Ui.Call(window, "WhNavNext_Click", null, EventArgs.Empty);
                Assert.Equal("2", Ui.Text(window, "WhNavPos"));
            }
        }

        [Fact]
        public void ColumnHeaderClicksSortTheWholeTableUpThenDownAndTellTheWindow()
        {
            string db = Ui.MakeDb(ConversionTests.NewDir(), "UrlHistoryItem", Ui.UrlColumns, Ui.ManySites(150));
            using (MainWindow window = Ui.NewMainWindow())
            {
                Ui.Call(window, "LoadDatabases", new[] { db }, false);
                PagingDataGridView web = Ui.Grid(window, "WebHistory");
                // The column is found by name because its index depends on the table's column
                // order; row index -1 is how DataGridView marks a header click.
                int column = web.Columns["PageTitle"].Index;
                DataGridViewCellMouseEventArgs click = new DataGridViewCellMouseEventArgs(column, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));

                Ui.Call(web, "OnColumnHeaderMouseClick", click);
                // The sort covers the whole table and compares text, so ascending titles run S0,
                // S1, S10, S100 and so on, putting S10 at row 2.
                Assert.Equal("S10", Ui.Cell(web, 2, "PageTitle"));
                Assert.Equal("PageTitle ASC", Ui.Text(window, "SortStatusLabel"));

                // A second click on the same header flips the sort to descending; as text, S99 is
                // the largest title and comes ahead of S149.
                Ui.Call(web, "OnColumnHeaderMouseClick", click);
                Assert.Equal("S99", Ui.Cell(web, 0, "PageTitle"));
                Assert.Equal("PageTitle DESC", Ui.Text(window, "SortStatusLabel"));
                Assert.Equal(SortOrder.Descending, web.Columns["PageTitle"].HeaderCell.SortGlyphDirection);
                Assert.True(Ui.Get<ToolStripButton>(window, "toolstripClearSortButton").Enabled);

                // Clearing the sort empties the status label and brings back the unsorted order,
                // which starts at S0.
                Ui.Call(window, "toolstripClearSortButton_Click", null, EventArgs.Empty);
                Assert.Equal("", Ui.Text(window, "SortStatusLabel"));
                Assert.Equal("S0", Ui.Cell(web, 0, "PageTitle"));
            }
        }

        [Fact]
        public void SearchCountsMatchesInsideTheFilterSortsThemFirstAndHighlightsThem()
        {
            string db = Ui.MakeDb(ConversionTests.NewDir(), "UrlHistoryItem", Ui.UrlColumns, Ui.Sites());
            using (MainWindow window = Ui.NewMainWindow())
            {
                Ui.Call(window, "LoadDatabases", new[] { db }, false);
                PagingDataGridView web = Ui.Grid(window, "WebHistory");

                // The match ignores case, so "B.EXAMPLE" finds one row; that row moves to the top
                // and is formatted yellow, while the next row is not.
                Assert.Equal(1, web.Search("B.EXAMPLE"));
                Assert.Equal("http://b.example.org/'q", Ui.Cell(web, 0, "URL"));
                Assert.Equal(Color.Yellow, Formatted(web, 0));
                Assert.NotEqual(Color.Yellow, Formatted(web, 1));

                // Two rows contain "a.example", but only one of them passes VisitCount >= 3, so
                // search counts matches inside the current filter only.
                web.ApplyFilter("VisitCount >= 3");
                Assert.Equal(1, web.Search("a.example"));

                // Once the highlights are cleared, the row that matched earlier formats without
                // yellow.
                web.ClearHighlightedRows();
                Assert.NotEqual(Color.Yellow, Formatted(web, 0));
            }
        }

        [Fact]
        public void SearchAsFilterKeepsTheRowsWithTheTextInAnyTextColumn()
        {
            // "shop" appears in the URL of the first row and the third row but nowhere in the
            // second row, so an OR across all text columns should keep two rows.
            string db = Ui.MakeDb(ConversionTests.NewDir(), "FormHistoryItem", new[] { "FormFieldName", "FormFieldValue", "FormSubmitURL" }, new[]
            {
                new[] { "q", "Shoes", "http://shop.example.com/" },
                new[] { "email", "bob@example.org", "http://mail.example.org/" },
                new[] { "q", "hats", "http://www.example.net/shop" },
            });
            using (MainWindow window = Ui.NewMainWindow())
            {
                Ui.Call(window, "LoadDatabases", new[] { db }, false);
                PagingDataGridView forms = Ui.Grid(window, "FormHistory");
                // The filter that the search box builds: every text column CONTAINS the text, ORed.
                string[] fields = forms.Columns.Cast<DataGridViewColumn>().Where(c => c.ValueType == typeof(string)).Select(c => c.Name).ToArray();
                // Repeats one value once per field, so the verb, value and join arrays line up
                // index by index with the field names.
                Func<string, string[]> each = value => Enumerable.Repeat(value, fields.Length).ToArray();
                FilterWindow.MWHFilter search = Ui.Filter("shop-1", "FormHistoryDataGridView", fields, each("CONTAINS"), each("shop"), each("OR"));

                // The clause that the window builds from the filter becomes the grid's filter, and
                // the count of 2 shows the CONTAINS tests were ORed rather than ANDed.
                forms.ApplyFilter((string)Ui.Call(window, "XmlFilterToSqlClause", search));
                // A count of three shows that all three form columns were read as string columns.
                Assert.Equal(3, fields.Length);
                Assert.Equal(2, forms.GetRowCount());
            }
        }

        [Fact]
        public void ChosenSavedFilterChainNarrowsItsGridAndClearAllFiltersUndoesIt()
        {
            string dir = ConversionTests.NewDir();
            string db = Ui.MakeDb(dir, "UrlHistoryItem", Ui.UrlColumns, Ui.Sites());
            string cookies = Ui.MakeDb(dir, "CookieHistoryItem", Ui.CookieColumns, new[]
            {
                new[] { ".a.example.com", "/a", "sid", "1", "2024-05-01T10:00:00Z" },
                new[] { ".c.example.net", "/c", "k", "3", "2024-05-01T10:00:00Z" },
            });
            using (MainWindow window = Ui.NewMainWindow())
            {
                Ui.Call(window, "LoadDatabases", new[] { db }, false);
                // The lists of the grids with no data hold only their placeholder, which clearing selects.
                Ui.Call(window, "ClearAllFilters");
                // Loading both databases afterwards also fills the cookie grid, so its drop-down
                // gets real entries.
                Ui.Call(window, "LoadDatabases", new[] { db, cookies }, false);
                PagingDataGridView web = Ui.Grid(window, "WebHistory");
                FilterWindow.MWHFilters saved = new FilterWindow.MWHFilters();
                // Two filters share the name "a cookies", which tests that each grid uses only the
                // filter saved for that grid.
                saved.filters = new[]
                {
                    Ui.Filter("May 1 few", "WebHistoryDataGridView", new[] { "LastVisitDate", "VisitCount" }, new[] { "IS", "IS" },
                        new[] { Ui.Days(new DateTime(2024, 5, 1), new DateTime(2024, 5, 1, 23, 59, 59)), Ui.Range("1", "3") }, new[] { "AND", "AND" }),
                    // A web history filter of the same name, saved first, whose field a cookie grid also has.
                    Ui.Filter("a cookies", "WebHistoryDataGridView", new[] { "HostName" }, new[] { "CONTAINS" }, new[] { "c." }, new[] { "AND" }),
                    Ui.Filter("a cookies", "CookieHistoryDataGridView", new[] { "HostName" }, new[] { "CONTAINS" }, new[] { "a." }, new[] { "AND" }),
                };
                FilterWindow.SaveMyFilters(saved);

                // The " (chain)" suffix names the first saved filter; its date range and visit
                // range leave one of the three web rows.
                Ui.Call(window, "FilterDoneCallback", (object)new[] { "May 1 few (chain)" });
                Assert.Equal("http://a.example.com/x", Urls(web));
                // The status text shows filtered over total, here 1 of 3 rows.
                Assert.StartsWith("Websites:  1/3 |", Ui.Text(window, "toolStripStatusLabel1"));
                // Each drop-down lists the "(My Filters)" placeholder and then the names saved for
                // its grid; the web list includes "a cookies" because one filter of that name
                // targets the web grid.
                Assert.Equal(new[] { "(My Filters)", "May 1 few", "a cookies" }, Ui.Get<ComboBox>(window, "WHQuickFilterDropDown").Items.Cast<string>());
                Assert.Equal(new[] { "(My Filters)", "a cookies" }, Ui.Get<ComboBox>(window, "CHQuickFilterDropDown").Items.Cast<string>());

                Ui.Call(window, "ClearAllFilters");
                // ClearAllFilters brings all three web rows back.
                Assert.Equal(3, web.GetRowCount());

                // Index 1 is the first saved web filter, so choosing it in the drop-down narrows
                // the grid again without the chain callback.
                Ui.Get<ComboBox>(window, "WHQuickFilterDropDown").SelectedIndex = 1;
                Assert.Equal(1, web.GetRowCount());
                PagingDataGridView cookieGrid = Ui.Grid(window, "CookieHistory");
                // Index 1 here is "a cookies"; the kept host shows the cookie grid used its own
                // "a." rule and not the web filter of the same name, whose "c." would keep the
                // other host.
                Ui.Get<ComboBox>(window, "CHQuickFilterDropDown").SelectedIndex = 1;
                Assert.Equal(1, cookieGrid.GetRowCount());
                Assert.Equal(".a.example.com", Ui.Cell(cookieGrid, 0, "HostName"));
            }
        }

        [Fact]
        public void FiltersWindowSavesAChainOfARangeAndATypedValueAfterAnEdit()
        {
            string db = Ui.MakeDb(ConversionTests.NewDir(), "UrlHistoryItem", Ui.UrlColumns, Ui.Sites());
            using (MainWindow window = Ui.NewMainWindow())
            {
                Ui.Call(window, "LoadDatabases", new[] { db }, false);
                // The window is given a map from grid name to that grid's columns; here only the
                // web grid is offered.
                using (FilterWindow filters = new FilterWindow(new Dictionary<string, string[]> { { "WebHistoryDataGridView", Ui.UrlColumns } }))
                {
                    Action<string> click = button => Ui.Call(filters, button + "_Click", null, EventArgs.Empty);
                    // With high set to null, the rule fills the single value box; otherwise value
                    // and high fill the two range boxes.
                    Action<string, string, string, string> rule = (field, verb, value, high) =>
                    {
                        Ui.Get<ComboBox>(filters, "FilterHistoryItem").SelectedItem = "WebHistoryDataGridView";
                        Ui.Get<ComboBox>(filters, "FilterFieldName").SelectedItem = field;
                        Ui.Get<ComboBox>(filters, "ValueVerb").SelectedItem = verb;
                        Ui.Get<TextBox>(filters, high == null ? "FilterValue" : "FilterRange1").Text = value;
                        if (high != null)
                            Ui.Get<TextBox>(filters, "FilterRange2").Text = high;
                    };

                    Ui.Get<TextBox>(filters, "FilterName").Text = "one";
                    // A one-rule filter is saved, reopened with Edit and saved again, so the chain
                    // below starts from a form that has just been through an edit.
                    rule("URL", "IS", "x", null);
                    click("SaveFilterButton");
                    Ui.Get<ListBox>(filters, "MyFiltersListbox").SelectedItem = "one";
                    click("EditFilterButton");
                    click("SaveFilterButton");

                    // After that edit, a new chain: a range, then a typed value; the form holds a third rule at Save.
                    Ui.Get<TextBox>(filters, "FilterName").Text = "few";
                    // A range rule has no verb, and the saved filter keeps that verb as null.
                    rule("VisitCount", null, "1", "3");
                    click("StartChainButton");
                    rule("URL", "CONTAINS", "a.example", null);
                    click("StartChainButton");
                    // The preview joins chained rules with AND on a new line, each written as
                    // grid.field VERB value.
                    Assert.EndsWith("AND\r\nWebHistoryDataGridView.URL CONTAINS a.example", Ui.Text(filters, "FilterPreviewTextbox"));
                    // This third rule is filled in but never chained, and the saved field list
                    // shows it is left out of the filter.
                    rule("Username", "IS", "zed", null);
                    click("SaveFilterButton");
                }

                FilterWindow.MWHFilters saved = null;
                Assert.True(FilterWindow.LoadMyFilters(ref saved));
                FilterWindow.MWHFilter few = saved.filters.Single(f => f.filterName == "few");
                Assert.Equal(new[] { "VisitCount", "URL" }, few.fieldNameArray);
                Assert.Equal(new[] { null, "CONTAINS" }, few.verbArray);
                // VisitCount from 1 to 3 together with a URL containing "a.example" keeps both "a"
                // rows, in their stored order.
                Ui.Call(window, "FilterDoneCallback", (object)new[] { "few (chain)" });
                Assert.Equal("http://a.example.com/x http://a.example.com/y", Urls(Ui.Grid(window, "WebHistory")));
            }
        }

        [Fact]
        public void RightClickFiltersKeepTheSelectedRowsUrlHostOrDate()
        {
            string db = Ui.MakeDb(ConversionTests.NewDir(), "UrlHistoryItem", Ui.UrlColumns, Ui.Sites());
            using (MainWindow window = Ui.NewMainWindow())
            {
                Ui.Call(window, "LoadDatabases", new[] { db }, false);
                PagingDataGridView web = Ui.Grid(window, "WebHistory");

                // This URL contains an apostrophe, so the exact-URL filter keeps this row only if
                // it quotes that character correctly.
                Select(web, "http://b.example.org/'q");
                Ui.Call(window, "filterOnExactURLToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.Equal("http://b.example.org/'q", Urls(web));

                web.ClearFilter();
                Select(web, "http://a.example.com/y");
                // The host filter is taken from the /y row and keeps both rows that share its
                // host.
                Ui.Call(window, "filterOnHostToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.Equal("http://a.example.com/x http://a.example.com/y", Urls(web));

                web.ClearFilter();
                Select(web, "http://a.example.com/x");
                // The date filter keeps every row whose visit date matches the selected row, here
                // that row and the "b" row.
                Ui.Call(window, "filterOnThisVisitDateToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.Equal("http://a.example.com/x http://b.example.org/'q", Urls(web));
            }
        }

        [Fact]
        public void GridKeepsPagesInRangeKeepsTheLastGoodFilterAndResets()
        {
            string db = Ui.MakeDb(ConversionTests.NewDir(), "UrlHistoryItem", Ui.UrlColumns, Ui.ManySites(150));
            using (Form form = new Form())
            {
                // With AllowUserToAddRows off, Rows.Count counts only data rows and not the extra
                // new-row line.
                PagingDataGridView grid = new PagingDataGridView { AllowUserToAddRows = false };
                form.Controls.Add(grid);
                // Before any database is set, paging does not throw, all counts are 0, and the
                // filter query is its default "1", the same value ClearFilter restores.
                grid.GoToNextPage();
                Assert.Equal(0, grid.GetRowCount());
                Assert.Equal(0, grid.GetUnfilteredRowCount());
                Assert.Equal(0, grid.GetMaxPageCount());
                Assert.Equal("1", grid.GetFilterQuery());

                grid.SetDatabaseInfo(db, "UrlHistoryItem");
                // Page numbers are clamped: 0 becomes page 1, and 99 becomes the last page, 2,
                // with 50 rows.
                grid.GoToPageNumber(0);
                Assert.Equal(1, grid.GetCurrentPage());
                grid.GoToPageNumber(99);
                Assert.Equal(2, grid.GetCurrentPage());
                Assert.Equal(50, grid.Rows.Count);

                grid.ApplyFilter("VisitCount < 10");
                // A filter naming an unknown column throws, and the grid keeps the last filter
                // that worked, which leaves 10 rows.
                Assert.ThrowsAny<Exception>(() => grid.ApplyFilter("NoSuchColumn = 1"));
                Assert.Equal("VisitCount < 10", grid.GetFilterQuery());
                Assert.Equal(10, grid.Rows.Count);
                // ClearFilter restores the default query and all 150 rows.
                grid.ClearFilter();
                Assert.Equal("1", grid.GetFilterQuery());
                Assert.Equal(150, grid.GetRowCount());

                // Scrolled to its last column, the grid is painted between its reset and the next load.
                grid.CurrentCell = grid.Rows[0].Cells["Thumbnail"];
                // Reset empties the counts, the columns and the database path; the paint call that
                // follows passes only if drawing a grid with no columns and a stale current cell
                // does not throw.
                grid.Reset();
                Assert.Equal(0, grid.GetUnfilteredRowCount());
                Assert.Empty(grid.Columns);
                Assert.Equal("", grid.GetDatabasePath());
                using (Bitmap bitmap = new Bitmap(grid.Width, grid.Height))
                using (Graphics graphics = Graphics.FromImage(bitmap))
                    Ui.Call(grid, "OnPaint", new PaintEventArgs(graphics, grid.ClientRectangle));
            }
        }
    }
}
