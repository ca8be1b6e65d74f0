using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace WebHistorian
{
    /// <summary>
    /// A grid that shows one SQLite table a page at a time. Filtering, sorting and searching run
    /// as SQL over the whole table through a SqliteDbExplorer, whose filterQuery, searchQuery,
    /// sortQuery, defaultSortFilter and defaultSortColumn fields hold this grid's state.
    /// </summary>
    public class PagingDataGridView : DataGridView
    {
        public delegate void SortColumnClickedNotification();
        public SortColumnClickedNotification NotifyParentOfColumnClick;

        /// <summary>
        /// The UTC offset in hours of the columns stored in local time; -99 means none was chosen.
        /// </summary>
        public class UtcOffsetSetting
        {
            private int utcOffset = -99;

            public int UtcOffset
            {
                get { return utcOffset; }
                set { utcOffset = value; }
            }
        }

        public UtcOffsetSetting utcoffset = new UtcOffsetSetting();

        private const int PageSize = 100;
        private const string SearchMatchColumn = "IsSearchMatch";

        private SqliteDbExplorer explorer;
        private int currentPage = 0;
        private string[] visibleColumns;

        public PagingDataGridView()
        {
            this.CellFormatting += new DataGridViewCellFormattingEventHandler(PagingDataGridView_CellFormatting);
        }

        public void SetDatabaseInfo(string path, string table)
        {
            explorer = new SqliteDbExplorer(path, table);
            currentPage = 1;
        }

        public string GetDatabasePath()
        {
            if (explorer == null)
                return "";
            return explorer.GetDatabasePath();
        }

        public string GetPrimaryTableName()
        {
            if (explorer == null)
                return "";
            return explorer.GetPrimaryTableName();
        }

        /// <summary>
        /// The table is named after the primary table, so that it can be written with WriteXml.
        /// </summary>
        public DataTable GetDataTable(string sql)
        {
            DataTable dt = explorer.GetDataTable(sql);
            dt.TableName = explorer.GetPrimaryTableName();
            return dt;
        }

        public void SetDefaultSortFilter(string sort, string column)
        {
            explorer.defaultSortFilter = sort;
            explorer.defaultSortColumn = column;
        }

        /// <summary>
        /// No database, no rows, no columns. The UTC offset is a setting of the form and stays.
        /// </summary>
        public void Reset()
        {
            explorer = null;
            currentPage = 0;
            visibleColumns = null;
            // Back at the first column before the columns go: Mono's grid keeps the first column
            // it shows, set by its scroll bar, and paints the columns up to it. Its resize scrolls
            // to the bar's value, with or without rows and whichever column is hidden.
            HorizontalScrollBar.Value = 0;
            OnResize(EventArgs.Empty);
            DataSource = null;
            Columns.Clear();
        }

        #region Paging

        public int GetCurrentPage()
        {
            return currentPage;
        }

        public int GetMaxPageCount()
        {
            if (explorer == null)
                return 0;
            int rows = GetRowCount();
            int pages = rows / PageSize;
            if (rows % PageSize != 0)
                pages++;
            return Math.Max(pages, 1);
        }

        public void GoToFirstPage()
        {
            GoToPageNumber(1);
        }

        public void GoToPreviousPage()
        {
            GoToPageNumber(currentPage - 1);
        }

        public void GoToNextPage()
        {
            GoToPageNumber(currentPage + 1);
        }

        public void GoToLastPage()
        {
            GoToPageNumber(GetMaxPageCount());
        }

        /// <summary>
        /// A number outside 1..max goes to the nearest page that exists.
        /// </summary>
        public void GoToPageNumber(int page)
        {
            if (explorer == null)
                return;
            currentPage = Math.Min(Math.Max(page, 1), GetMaxPageCount());
            LoadPage();
        }

        private void LoadPage()
        {
            string sql = "SELECT * FROM " + explorer.GetPrimaryTableName();
            if (!string.IsNullOrEmpty(explorer.filterQuery))
                sql += " WHERE " + explorer.filterQuery;
            string sort = string.IsNullOrEmpty(explorer.sortQuery) ? explorer.defaultSortFilter : explorer.sortQuery;
            if (!string.IsNullOrEmpty(sort))
                sql += " ORDER BY " + sort;
            sql += " LIMIT " + ((currentPage - 1) * PageSize) + "," + PageSize;

            DataTable page = GetDataTable(sql);
            ShiftLocalTimes(page);
            DataSource = page;
        }

        /// <summary>
        /// The columns are made anew whenever the grid binds, also when its tab is first shown, so
        /// their settings are applied after each binding.
        /// </summary>
        protected override void OnDataBindingComplete(DataGridViewBindingCompleteEventArgs e)
        {
            foreach (DataGridViewColumn col in Columns)
                col.SortMode = DataGridViewColumnSortMode.Programmatic;
            if (explorer != null && string.IsNullOrEmpty(explorer.sortQuery) && Columns.Contains(explorer.defaultSortColumn))
                Columns[explorer.defaultSortColumn].HeaderCell.SortGlyphDirection = SortOrder.Ascending;
            SetVisibleColumns(visibleColumns);
            FlagLocalTimeColumns();
            base.OnDataBindingComplete(e);
        }

        #endregion

        #region Sorting

        public string GetSortQuery()
        {
            if (explorer == null)
                return "";
            return explorer.GetSortQuery();
        }

        public void ClearSortQuery()
        {
            if (explorer == null)
                return;
            explorer.ClearSortQuery();
            LoadPage();
        }

        /// <summary>
        /// Sorts the whole table by the clicked column, ascending and then descending on the next
        /// click of the same column.
        /// </summary>
        protected override void OnColumnHeaderMouseClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnColumnHeaderMouseClick(e);
            if (explorer == null || e.ColumnIndex < 0)
                return;
            string column = Columns[e.ColumnIndex].Name;
            bool descending = explorer.sortQuery == column + " ASC";
            explorer.sortQuery = column + (descending ? " DESC" : " ASC");
            LoadPage();
            Columns[column].HeaderCell.SortGlyphDirection = descending ? SortOrder.Descending : SortOrder.Ascending;
            if (NotifyParentOfColumnClick != null)
                NotifyParentOfColumnClick();
        }

        #endregion

        #region Filtering

        /// <summary>
        /// A clause that SQLite refuses leaves the previous filter in force and is thrown on.
        /// </summary>
        public void ApplyFilter(string whereClause)
        {
            string previous = explorer.filterQuery;
            explorer.filterQuery = whereClause;
            try
            {
                GoToFirstPage();
            }
            catch (Exception)
            {
                explorer.filterQuery = previous;
                GoToFirstPage();
                throw;
            }
        }

        public void ClearFilter()
        {
            if (explorer == null)
                return;
            explorer.ClearFilterQuery();
            GoToFirstPage();
        }

        /// <summary>
        /// With no filter in force this is a clause that lets every row through, so callers can
        /// always append it to WHERE.
        /// </summary>
        public string GetFilterQuery()
        {
            if (explorer == null || string.IsNullOrEmpty(explorer.GetFilterQuery()))
                return "1";
            return explorer.GetFilterQuery();
        }

        public int GetRowCount()
        {
            if (explorer == null)
                return 0;
            return explorer.GetFilteredRowCount();
        }

        public int GetUnfilteredRowCount()
        {
            if (explorer == null)
                return 0;
            return explorer.GetUnFilteredRowCount();
        }

        #endregion

        #region Searching

        /// <summary>
        /// Marks the rows whose text columns contain the text, sorts them first and returns how
        /// many of the rows that the filter lets through match.
        /// </summary>
        public int Search(string text)
        {
            if (explorer == null || !explorer.PrimaryTableHasColumn(SearchMatchColumn))
                return 0;
            string table = explorer.GetPrimaryTableName();
            List<string> conditions = new List<string>();
            foreach (DataRow col in explorer.GetDataTable("PRAGMA table_info(" + table + ")").Rows)
            {
                if (col[1].ToString() != SearchMatchColumn && col[2].ToString().ToUpper().Contains("TEXT"))
                    conditions.Add(col[1] + " LIKE @search");
            }
            if (conditions.Count == 0)
                return 0;

            int matches;
            using (SQLiteConnection conn = new SQLiteConnection("Data Source=" + explorer.GetDatabasePath() + ";Version=3"))
            {
                conn.Open();
                SQLiteCommand cmd = new SQLiteCommand(conn);
                cmd.Parameters.AddWithValue("@search", "%" + text.ToLower() + "%");
                cmd.CommandText = "UPDATE " + table + " SET " + SearchMatchColumn + " = CASE WHEN " + string.Join(" OR ", conditions.ToArray()) + " THEN '1' ELSE '' END";
                cmd.ExecuteNonQuery();
                cmd.CommandText = "SELECT COUNT(*) FROM " + table + " WHERE " + SearchMatchColumn + " = '1'";
                if (!string.IsNullOrEmpty(explorer.filterQuery))
                    cmd.CommandText += " AND (" + explorer.filterQuery + ")";
                matches = Convert.ToInt32(cmd.ExecuteScalar());
            }

            explorer.searchQuery = text;
            explorer.sortQuery = SearchMatchColumn + " DESC";
            GoToFirstPage();
            return matches;
        }

        public void ClearSearchQuery()
        {
            if (explorer == null)
                return;
            explorer.ClearSearchQuery();
        }

        public void ClearHighlightedRows()
        {
            if (explorer == null || !explorer.PrimaryTableHasColumn(SearchMatchColumn))
                return;
            explorer.ExecuteNonquery("UPDATE " + explorer.GetPrimaryTableName() + " SET " + SearchMatchColumn + " = ''");
            LoadPage();
        }

        private void PagingDataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0 || !Columns.Contains(SearchMatchColumn))
                return;
            if (Rows[e.RowIndex].Cells[SearchMatchColumn].Value as string == "1")
                e.CellStyle.BackColor = Color.Yellow;
        }

        #endregion

        #region Columns and local times

        /// <summary>
        /// Shows the named columns and hides the rest; null or an empty list (no choice made for
        /// this data set) shows them all. The search marker column is never shown.
        /// </summary>
        public void SetVisibleColumns(string[] names)
        {
            visibleColumns = names;
            foreach (DataGridViewColumn col in Columns)
            {
                col.Visible = col.Name != SearchMatchColumn && (names == null || names.Length == 0 || Array.IndexOf(names, col.Name) >= 0);
            }
        }

        /// <summary>
        /// Columns whose names end in "Local" hold local times and are shown in red.
        /// </summary>
        public void FlagLocalTimeColumns()
        {
            foreach (DataGridViewColumn col in Columns)
            {
                if (col.Name.EndsWith("Local"))
                    col.DefaultCellStyle.ForeColor = Color.Red;
            }
        }

        /// <summary>
        /// Shows the local-time columns moved to UTC by the offset in hours; -99 shows them as
        /// stored.
        /// </summary>
        public void ApplyUtcOffset(int offset)
        {
            utcoffset.UtcOffset = offset;
            if (explorer != null)
                LoadPage();
        }

        private void ShiftLocalTimes(DataTable page)
        {
            if (utcoffset.UtcOffset == -99)
                return;
            foreach (DataColumn col in page.Columns)
            {
                if (!col.ColumnName.EndsWith("Local") || col.DataType != typeof(string))
                    continue;
                foreach (DataRow row in page.Rows)
                {
                    DateTime local;
                    if (row[col] == DBNull.Value || !DateTime.TryParse(row[col].ToString(), CultureInfo.InvariantCulture, DateTimeStyles.None, out local))
                        continue;
                    row[col] = local.AddHours(-utcoffset.UtcOffset).ToString("yyyy-MM-ddTHH:mm:ss") + "Z";
                }
            }
        }

        #endregion
    }
}
