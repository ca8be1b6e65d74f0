/*
 * Shows four kinds of collected browser history (web visits, cookies, file downloads and form
 * data) in four grids on the first four tabs, plus optional thumbnail and system-audit tabs, and
 * drives loading, searching, filtering, column choice and XML scrubbing from menus and buttons.
 * Settings live in an MWHSettings object serialized as XML beside the filter file; the constructor
 * creates the folders, writes defaults when the file is missing, then loads and applies them. Tab
 * indexes 0 to 3 select the web, cookie, download and form grids in every handler. Loading resets
 * all views and then loads each chosen file. A search either applies a generated filter or runs a
 * grid search.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.ServiceProcess;
using System.Data.SQLite;

namespace WebHistorian
{
    public partial class MainWindow : Form
    {
        #region Fields, settings and start

        /// <summary>
        /// Holds the settings that are in use. The three menu toggles write into it and save at
        /// once, the search handler reads its flags on each search, and the column callback
        /// overwrites its column arrays.
        /// </summary>
        private MWHSettings currentSettings;
        /// <summary>
        /// Built from the directory of FilterWindow.MWH_FILTER_FILENAME, so the settings file and
        /// the filter file share one folder; the constructor creates that folder before anything
        /// reads or writes here.
        /// </summary>
        public static string MWH_SETTINGS_FILENAME = Path.GetDirectoryName(FilterWindow.MWH_FILTER_FILENAME) + "\\MWHSettings.xml";

        // Base names of the export files, one per history type
        private string webhistoryfilename = "WebHistory";
        private string cookiehistoryfilename = "CookieHistory";
        private string filedownloadhistoryfilename = "FileDownloadHistory";
        private string formhistoryfilename = "FormHistory";

        // File names of the history stores that FileScanComplete extracts
        private static string[] ffHistoryFiles = { "places.sqlite", "cookies.sqlite", "downloads.sqlite", "formhistory.sqlite", "history.dat", "cookies.txt", "downloads.rdf" };
        private static string[] chHistoryFiles = { "History", "Cookies", "Web Data", "Thumbnails", "Current Session", "Last Session" };
        private static string[] sfHistoryFiles = { "History.plist", "History.xml", "Downloads.plist", "Cookies.plist" };

        private ScanWindow scanWindow;
        private ArrayList scanResultFiles = new ArrayList();
        /// <summary>
        /// Path of the scan result that holds SystemInfoItem rows. An empty string means there is
        /// no audit. ProcessFiles sets it, LoadSystemAudit reads it, and LoadDatabases uses it to
        /// decide whether an empty file list is an error.
        /// </summary>
        private string strSysAuditFile = "";
        /// <summary>
        /// Holds the search text so searchBox_Leave can put it back. A click stores the box text
        /// before emptying the box, and a finished search stores the trimmed, lower-cased query, so
        /// leaving after searching "News " shows "news".
        /// </summary>
        private string lastSearchBoxText = "";

        /// <summary>
        /// Paging for the thumbnail tab. ResetView sets ThumbnailCount back to zero, and
        /// UpdateStatusStripLabel reports it as the last part of the status strip.
        /// </summary>
        private const int ThumbsPerPage = 10;
        private int ThumbnailCount = 0;
        private int ThumbnailCurrPage = 0;
        private int ThumbnailMaxPage = 0;

        /// <summary>
        /// The settings kept between runs in MWH_SETTINGS_FILENAME. Null column lists show every
        /// column.
        /// </summary>
        [XmlRoot("MWHSettings", IsNullable = false)]
        public class MWHSettings
        {
            [XmlArray("WhColumns")]
            public string[] WhColumns;
            [XmlArray("ChColumns")]
            public string[] ChColumns;
            [XmlArray("DhColumns")]
            public string[] DhColumns;
            [XmlArray("FhColumns")]
            public string[] FhColumns;
            /// <summary>
            /// These three flags back the check marks of the matching menu items. Each click flips
            /// the check, copies it here and saves, so the flags survive a restart.
            /// </summary>
            [XmlElement("ApplySearchAsFilter")]
            public bool ApplySearchAsFilter;
            [XmlElement("SaveSearchAsFilter")]
            public bool SaveSearchAsFilter;
            [XmlElement("ApplySearchesToAllDataSets")]
            public bool ApplySearchesToAllDataSets;
            [XmlElement("UtcOffset")]
            public int UtcOffset;
        }

        /// <summary>
        /// The order matters: controls must exist before settings are applied to them, and the
        /// settings file must exist before it is loaded.
        /// </summary>
        public MainWindow()
        {
            // Must run first because every later step touches designer controls such as
            // HistoryTabControl and the menu items.
            InitializeComponent();

            // The folders of the settings files are an installer's work; nothing else makes them.
            foreach (string file in new string[] { MWH_SETTINGS_FILENAME, FilterWindow.MWH_FILTER_FILENAME, ScanWindow.MWH_SCAN_SETTINGS_FILENAME })
                Directory.CreateDirectory(Path.GetDirectoryName(file));

            // Defaults are written only when no settings file exists, so saved choices are never
            // overwritten at start-up and LoadXmlSettingsFromFile always has a file to read.
            if (!File.Exists(MWH_SETTINGS_FILENAME))
                SetDefaultSettings();
            // Loads into currentSettings first, then pushes those values onto the form; swapping
            // these two calls would apply unset values.
            LoadXmlSettingsFromFile();
            ApplySettingsToForm();

            // The thumbnail and system tabs are shown once there is something to show on them.
            HistoryTabControl.TabPages.Remove(ThumbnailTabPage);
            // LoadSystemAudit puts the System tab back, at index 4, once an audit file is known.
            HistoryTabControl.TabPages.Remove(SystemTabPage);
            // Fills the status strip from the grids before any data has been loaded into them.
            UpdateStatusStripLabel();
        }

        /// <summary>
        /// Finds among the scan's result files the system audit, whose items are SystemInfoItem
        /// elements.
        /// </summary>
        void ProcessFiles(string[] files)
        {
            // Reset first, so a scan whose files contain no audit leaves the System tab without
            // stale data from an earlier scan.
            strSysAuditFile = "";
            foreach (string file in files)
            {
                DataSet ds = new DataSet();
                try
                {
                    // Only the schema is read, which is enough to learn the table names without
                    // loading every row.
                    ds.ReadXmlSchema(file);
                }
                catch (Exception)
                {
                    // A file whose schema cannot be read is skipped silently, so one bad result
                    // file does not stop the search through the others.
                    continue;
                }
                // If several files contain a SystemInfoItem table, the last one in the array wins.
                if (ds.Tables.Contains("SystemInfoItem"))
                    strSysAuditFile = file;
            }
        }

        /// <summary>
        /// Shows each field of the system audit, name and value, on the System tab after the
        /// history tabs; with no audit, the System tab is taken out.
        /// </summary>
        void LoadSystemAudit()
        {
            // With no audit, the tab is removed; TabPages.Remove does nothing when the tab is
            // already gone, so this is harmless to repeat.
            if (string.IsNullOrEmpty(strSysAuditFile))
            {
                HistoryTabControl.TabPages.Remove(SystemTabPage);
                return;
            }

            DataSet ds = new DataSet();
            // The whole file is read here with no try block, so a file that cannot be read throws
            // out of this method.
            ds.ReadXml(strSysAuditFile);
            SystemInfoListview.Items.Clear();
            // Each row adds one list line per shown column, holding the column name and the value,
            // so a row with three shown columns adds three lines. Several audit rows simply follow
            // each other.
            foreach (DataRow row in ds.Tables["SystemInfoItem"].Rows)
            {
                foreach (DataColumn col in ds.Tables["SystemInfoItem"].Columns)
                {
                    // Hidden columns are the keys that join the items to their container.
                    if (col.ColumnMapping == MappingType.Hidden) continue;
                    SystemInfoListview.Items.Add(new ListViewItem(new string[] { col.ColumnName, row[col].ToString() }));
                }
            }
            // The Contains check keeps the tab from being added twice when the audit is reloaded;
            // index 4 places it right after the four history tabs that the index checks elsewhere
            // rely on.
            if (!HistoryTabControl.TabPages.Contains(SystemTabPage))
                HistoryTabControl.TabPages.Insert(4, SystemTabPage);
        }

        #endregion

        #region Menu items

        /// <summary>
        /// Lets the user pick several files matching the filter and hands them to LoadDatabases;
        /// the convert flag goes unchanged to LoadDatabase for each file. A cancelled dialog loads
        /// nothing and leaves the current view as it is.
        /// </summary>
        private void OpenFiles(string filter, bool convert)
        {
            OpenFileDialog of = new OpenFileDialog();
            of.Filter = filter;
            of.Multiselect = true;
            if (of.ShowDialog() == DialogResult.OK) LoadDatabases(of.FileNames, convert);
        }

        private void openDatabasesToolStripMenuItem_Click(object sender, EventArgs e) {
            // Converted .whdb files are opened as they are, so convert is false.
            OpenFiles("Converted databases (*.whdb)|*.whdb", false);
        }

        private void loadXmlResultsToolStripMenuItem_Click(object sender, EventArgs e) {
            // XML scan results go through LoadDatabase with convert set to true.
            OpenFiles("XML result files (*.xml)|*.xml", true);
        }

        private void scanToolStripMenuItem_Click(object sender, EventArgs e) {
            StartScan();
        }

        private void exportToolStripMenuItem_Click(object sender, EventArgs e) {
            ExportDialog exportDialog = new ExportDialog();
            // The export dialog reports back through ExportDialogCallback; ShowDialog blocks until
            // it closes.
            exportDialog.ExportParentWindowCallback = ExportDialogCallback;
            exportDialog.ShowDialog();
        }

        private void scrubXmlToolStripMenuItem_Click(object sender, EventArgs e) {
            ExportScrubbedXML();
        }

        private void extractHistoryDataToolStripMenuItem_Click(object sender, EventArgs e) {
            ExtractHistoryData();
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e) {
            Close();
        }

        private void clearAllFiltersToolStripMenuItem_Click(object sender, EventArgs e) {
            ClearAllFilters();
        }

        private void applySearchAsFilterToolStripMenuItem_Click(object sender, EventArgs e) {
            // The same pattern serves all three toggles: flip the check, mirror it into
            // currentSettings, then persist with SaveSettings so the choice is not lost if the app
            // exits.
            applySearchAsFilterToolStripMenuItem.Checked = !applySearchAsFilterToolStripMenuItem.Checked;
            currentSettings.ApplySearchAsFilter = applySearchAsFilterToolStripMenuItem.Checked;
            SaveSettings();
        }

        private void applySearchesToAllDataSetsToolStripMenuItem_Click(object sender, EventArgs e) {
            applySearchesToAllDataSetsToolStripMenuItem.Checked = !applySearchesToAllDataSetsToolStripMenuItem.Checked;
            currentSettings.ApplySearchesToAllDataSets = applySearchesToAllDataSetsToolStripMenuItem.Checked;
            SaveSettings();
        }

        private void autosaveSearchesToFiltersToolStripMenuItem_Click(object sender, EventArgs e) {
            autosaveSearchesToFiltersToolStripMenuItem.Checked = !autosaveSearchesToFiltersToolStripMenuItem.Checked;
            currentSettings.SaveSearchAsFilter = autosaveSearchesToFiltersToolStripMenuItem.Checked;
            SaveSettings();
        }

        #endregion

        #region Custom Filter, Column Controls

        private void ColumnsButton_Click(object sender, EventArgs e) {
            // IsDataAvailable shows its own message box, so this handler only has to return.
            if (!IsDataAvailable()) return;

            // Maps each column name to its visibility, one dictionary per view,
            // passed to the ColumnsWindow's constructor
            Dictionary<string, Boolean> whDictionary = new Dictionary<string, Boolean>();
            Dictionary<string, Boolean> chDictionary = new Dictionary<string, Boolean>();
            Dictionary<string, Boolean> dhDictionary = new Dictionary<string, Boolean>();
            Dictionary<string, Boolean> fhDictionary = new Dictionary<string, Boolean>();

            foreach(DataGridViewColumn pullEntry in WebHistoryDataGridView.Columns) {
                // IsSearchMatch is left out of the column list so the user can never show or hide
                // it through the Columns window; the same skip is repeated for every grid.
                if (pullEntry.Name == "IsSearchMatch") continue;
                whDictionary.Add(pullEntry.Name, pullEntry.Visible);
            }

            foreach(DataGridViewColumn pullEntry in CookieHistoryDataGridView.Columns) {
                if (pullEntry.Name == "IsSearchMatch") continue;
                chDictionary.Add(pullEntry.Name, pullEntry.Visible);
            }

            foreach(DataGridViewColumn pullEntry in FileDownloadHistoryDataGridView.Columns) {
                if (pullEntry.Name == "IsSearchMatch") continue;
                dhDictionary.Add(pullEntry.Name, pullEntry.Visible);
            }

            foreach(DataGridViewColumn pullEntry in FormHistoryDataGridView.Columns) {
                if (pullEntry.Name == "IsSearchMatch") continue;
                fhDictionary.Add(pullEntry.Name, pullEntry.Visible);
            }

            // Each dictionary maps a column name to its current visibility. The window returns the
            // chosen names through ColumnsSelectedCallback rather than through a return value.
            ColumnsWindow columnsWindow = new ColumnsWindow(whDictionary, chDictionary, dhDictionary, fhDictionary);
            columnsWindow.DoneCallback = ColumnsSelectedCallback;
            columnsWindow.ShowDialog();
        }

        private void AnalyzeButton_Click(object sender, EventArgs e) {
            if(!IsDataAvailable()) return;

            // The Analyze window works on web history only, so at least one web history row is
            // required even when the other grids hold data.
            if(WebHistoryDataGridView.Rows.Count <= 0) {
                MessageBox.Show("You must load web history data to use the Website Profiler.");
                return;
            }

            // Only the database path of the web history grid is passed; the window works from that
            // file, not from the rows shown in the grid.
            AnalyzeWindow analyzeWindow = new AnalyzeWindow(WebHistoryDataGridView.GetDatabasePath());
            analyzeWindow.ShowDialog();
        }

        private void FilterButton_Click(object sender, EventArgs e) {
            if(!IsDataAvailable()) return;

            // Keys are the grid names that MWHFilter.historyItem also uses, so the filter window
            // can tie each filter to a grid. A grid with no columns gets no key at all.
            Dictionary<string, string[]> generic_set = new Dictionary<string, string[]>();
            ArrayList tmpArray = new ArrayList();

            foreach(DataGridViewColumn pullEntry in WebHistoryDataGridView.Columns) {
                tmpArray.Add(pullEntry.Name);
            }
            if(tmpArray.Count > 0) {
                generic_set["WebHistoryDataGridView"] = (string[])tmpArray.ToArray(typeof(string));
            }
            // The one list is reused for all four grids, so it is cleared after each copy into the
            // map.
            tmpArray.Clear();

            foreach(DataGridViewColumn pullEntry in CookieHistoryDataGridView.Columns) {
                tmpArray.Add(pullEntry.Name);
            }
            if(tmpArray.Count > 0) {
                generic_set["CookieHistoryDataGridView"] = (string[])tmpArray.ToArray(typeof(string));
            }
            tmpArray.Clear();

            foreach(DataGridViewColumn pullEntry in FileDownloadHistoryDataGridView.Columns) {
                tmpArray.Add(pullEntry.Name);
            }
            if(tmpArray.Count > 0) {
                generic_set["FileDownloadHistoryDataGridView"] = (string[])tmpArray.ToArray(typeof(string));
            }
            tmpArray.Clear();

            foreach(DataGridViewColumn pullEntry in FormHistoryDataGridView.Columns) {
                tmpArray.Add(pullEntry.Name);
            }
            if(tmpArray.Count > 0) {
                generic_set["FormHistoryDataGridView"] = (string[])tmpArray.ToArray(typeof(string));
            }
            tmpArray.Clear();

            FilterWindow filterWindow = new FilterWindow(generic_set);
            // The FilterWindow can end up disposed while it is being constructed; in that case
            // nothing is shown and no callback is set.
            if(filterWindow.IsDisposed) return;
            filterWindow.FilterParentWindowCallback = FilterDoneCallback;
            filterWindow.ShowDialog();
        }

        private void WebsiteProfilerButton_Click(object sender, EventArgs e) {
            if(!IsDataAvailable()) return;

            if(WebHistoryDataGridView.Rows.Count <= 0) {
                MessageBox.Show("You must load web history data to use the Website Profiler.");
                return;
            }
            // WPW accepts 4 database paths
            WebsiteProfilerWindow websiteProfilerWindow = new WebsiteProfilerWindow(WebHistoryDataGridView.GetDatabasePath(), CookieHistoryDataGridView.GetDatabasePath(), FileDownloadHistoryDataGridView.GetDatabasePath(), FormHistoryDataGridView.GetDatabasePath());
            websiteProfilerWindow.ShowDialog();
        }

        private void searchBox_Click(object sender, EventArgs e) {
            // Empties the box on click so the user starts a fresh query; the old text is kept for
            // searchBox_Leave.
            lastSearchBoxText = searchBox.Text;
            searchBox.Text = "";
        }

        private void searchBox_Leave(object sender, EventArgs e) {
            // Restores the stored text on leaving whenever there is some, even if the user typed
            // something new without pressing Return.
            if(!string.IsNullOrEmpty(lastSearchBoxText)) searchBox.Text = lastSearchBoxText;
        }

        private void searchBox_KeyUp(object sender, KeyEventArgs e) {
            // Key-up events that arrive after focus has moved away are ignored.
            if(!searchBox.Focused) return;

            // Only Return starts a search; other keys just edit the text.
            if(e.KeyCode == Keys.Return) {
                if(!IsDataAvailable()) return;

                // Trimmed and lower-cased, so "  News " and "news" give the same filter, the same
                // saved name and the same grid search.
                string searchString = searchBox.Text.Trim().ToLower();
                // An empty query undoes sort, search and highlights, but only on the selected tab,
                // whatever ApplySearchesToAllDataSets says.
                if(string.IsNullOrEmpty(searchString)) {
                    // Clear current sort/filter
                    if(HistoryTabControl.SelectedIndex == 0) {
                        WebHistoryDataGridView.ClearSortQuery();
                        WebHistoryDataGridView.ClearSearchQuery();
                        WebHistoryDataGridView.ClearHighlightedRows();
                    } else if(HistoryTabControl.SelectedIndex == 1) {
                        CookieHistoryDataGridView.ClearSortQuery();
                        CookieHistoryDataGridView.ClearSearchQuery();
                        CookieHistoryDataGridView.ClearHighlightedRows();
                    } else if(HistoryTabControl.SelectedIndex == 2) {
                        FileDownloadHistoryDataGridView.ClearSortQuery();
                        FileDownloadHistoryDataGridView.ClearSearchQuery();
                        FileDownloadHistoryDataGridView.ClearHighlightedRows();
                    } else if(HistoryTabControl.SelectedIndex == 3) {
                        FormHistoryDataGridView.ClearSortQuery();
                        FormHistoryDataGridView.ClearSearchQuery();
                        FormHistoryDataGridView.ClearHighlightedRows();
                    }
                    return;
                }

                // Projecting a temporary filter so we can save this filter off, if we're
                // told to
                FilterWindow.MWHFilter FilterWindow_webHistoryFilter = new FilterWindow.MWHFilter();
                FilterWindow.MWHFilter FilterWindow_cookieHistoryFilter = new FilterWindow.MWHFilter();
                FilterWindow.MWHFilter FilterWindow_downloadHistoryFilter = new FilterWindow.MWHFilter();
                FilterWindow.MWHFilter FilterWindow_formHistoryFilter = new FilterWindow.MWHFilter();

                List<string> stringFields = new List<string>();

                // Generating web history filter text
                FilterWindow_webHistoryFilter.historyItem = "WebHistoryDataGridView";
                // The name is the query plus DateTime.Now.Millisecond, a value from 0 to 999, for
                // example "news-417"; the same suffix logic is used for all four filters.
                FilterWindow_webHistoryFilter.filterName = searchString + "-" + DateTime.Now.Millisecond.ToString();
                foreach(DataGridViewColumn searchColumn in WebHistoryDataGridView.Columns) {
                    // Only string-typed columns that are not date fields take part, so a CONTAINS
                    // match never runs against numeric or date columns (a date field's filter value
                    // must be a range). A grid with no such columns gives empty arrays.
                    if(searchColumn.ValueType != typeof(string) || FilterWindow.IsDateField(searchColumn.Name)) continue;
                    stringFields.Add(searchColumn.Name);
                }
                // The four arrays are parallel, with index i of each describing one condition, so
                // they must all have the length of fieldNameArray.
                FilterWindow_webHistoryFilter.fieldNameArray = stringFields.ToArray();
                FilterWindow_webHistoryFilter.fieldValueArray = new string[FilterWindow_webHistoryFilter.fieldNameArray.Length];
                FilterWindow_webHistoryFilter.verbArray = new string[FilterWindow_webHistoryFilter.fieldNameArray.Length];
                FilterWindow_webHistoryFilter.logicalArray = new string[FilterWindow_webHistoryFilter.fieldNameArray.Length];
                for(int i = 0; i < FilterWindow_webHistoryFilter.fieldNameArray.Length; i++) {
                    FilterWindow_webHistoryFilter.fieldValueArray[i] = searchString;
                    FilterWindow_webHistoryFilter.verbArray[i] = "CONTAINS";
                    // Every condition is joined with OR, so a row matches when any of its string
                    // columns contains the query.
                    FilterWindow_webHistoryFilter.logicalArray[i] = "OR";
                }
                // Cleared so the next grid's list starts empty instead of inheriting this grid's
                // column names.
                stringFields.Clear();

                // Generating cookie history filter text
                FilterWindow_cookieHistoryFilter.historyItem = "CookieHistoryDataGridView";
                FilterWindow_cookieHistoryFilter.filterName = searchString + "-" + DateTime.Now.Millisecond.ToString();
                foreach(DataGridViewColumn searchColumn in CookieHistoryDataGridView.Columns) {
                    if(searchColumn.ValueType != typeof(string) || FilterWindow.IsDateField(searchColumn.Name)) continue;
                    stringFields.Add(searchColumn.Name);
                }
                FilterWindow_cookieHistoryFilter.fieldNameArray = stringFields.ToArray();
                FilterWindow_cookieHistoryFilter.fieldValueArray = new string[FilterWindow_cookieHistoryFilter.fieldNameArray.Length];
                FilterWindow_cookieHistoryFilter.verbArray = new string[FilterWindow_cookieHistoryFilter.fieldNameArray.Length];
                FilterWindow_cookieHistoryFilter.logicalArray = new string[FilterWindow_cookieHistoryFilter.fieldNameArray.Length];
                for(int i = 0; i < FilterWindow_cookieHistoryFilter.fieldNameArray.Length; i++) {
                    FilterWindow_cookieHistoryFilter.fieldValueArray[i] = searchString;
                    FilterWindow_cookieHistoryFilter.verbArray[i] = "CONTAINS";
                    FilterWindow_cookieHistoryFilter.logicalArray[i] = "OR";
                }
                stringFields.Clear();

                // Generating download history filter text
                FilterWindow_downloadHistoryFilter.historyItem = "FileDownloadHistoryDataGridView";
                FilterWindow_downloadHistoryFilter.filterName = searchString + "-" + DateTime.Now.Millisecond.ToString();
                foreach(DataGridViewColumn searchColumn in FileDownloadHistoryDataGridView.Columns) {
                    if(searchColumn.ValueType != typeof(string) || FilterWindow.IsDateField(searchColumn.Name)) continue;
                    stringFields.Add(searchColumn.Name);
                }
                FilterWindow_downloadHistoryFilter.fieldNameArray = stringFields.ToArray();
                FilterWindow_downloadHistoryFilter.fieldValueArray = new string[FilterWindow_downloadHistoryFilter.fieldNameArray.Length];
                FilterWindow_downloadHistoryFilter.verbArray = new string[FilterWindow_downloadHistoryFilter.fieldNameArray.Length];
                FilterWindow_downloadHistoryFilter.logicalArray = new string[FilterWindow_downloadHistoryFilter.fieldNameArray.Length];
                for(int i = 0; i < FilterWindow_downloadHistoryFilter.fieldNameArray.Length; i++) {
                    FilterWindow_downloadHistoryFilter.fieldValueArray[i] = searchString;
                    FilterWindow_downloadHistoryFilter.verbArray[i] = "CONTAINS";
                    FilterWindow_downloadHistoryFilter.logicalArray[i] = "OR";
                }
                stringFields.Clear();

                // Generating form history filter text
                FilterWindow_formHistoryFilter.historyItem = "FormHistoryDataGridView";
                FilterWindow_formHistoryFilter.filterName = searchString + "-" + DateTime.Now.Millisecond.ToString();
                foreach(DataGridViewColumn searchColumn in FormHistoryDataGridView.Columns) {
                    if(searchColumn.ValueType != typeof(string) || FilterWindow.IsDateField(searchColumn.Name)) continue;
                    stringFields.Add(searchColumn.Name);
                }
                FilterWindow_formHistoryFilter.fieldNameArray = stringFields.ToArray();
                FilterWindow_formHistoryFilter.fieldValueArray = new string[FilterWindow_formHistoryFilter.fieldNameArray.Length];
                FilterWindow_formHistoryFilter.verbArray = new string[FilterWindow_formHistoryFilter.fieldNameArray.Length];
                FilterWindow_formHistoryFilter.logicalArray = new string[FilterWindow_formHistoryFilter.fieldNameArray.Length];
                for(int i = 0; i < FilterWindow_formHistoryFilter.fieldNameArray.Length; i++) {
                    FilterWindow_formHistoryFilter.fieldValueArray[i] = searchString;
                    FilterWindow_formHistoryFilter.verbArray[i] = "CONTAINS";
                    FilterWindow_formHistoryFilter.logicalArray[i] = "OR";
                }
                stringFields.Clear();

                // Save this filter if the user wants to
                if(currentSettings.SaveSearchAsFilter) {
                    FilterWindow.MWHFilters filters = new FilterWindow.MWHFilters();
                    // If the existing filters cannot be loaded, nothing is saved, which keeps the
                    // stored filter file from being replaced by a list holding only the new
                    // search.
                    if(FilterWindow.LoadMyFilters(ref filters) != true) {
                        MessageBox.Show("Warning:  could not load filters.  This search will not be saved.");
                    } else {
                        // With ApplySearchesToAllDataSets, all four filters are appended;
                        // otherwise only the one for the selected tab is. For example, 5 stored
                        // filters become 9 or 6.
                        if(currentSettings.ApplySearchesToAllDataSets || HistoryTabControl.SelectedIndex == 0) {
                            System.Array.Resize(ref filters.filters, filters.filters.Length + 1);
                            filters.filters[filters.filters.Length - 1] = FilterWindow_webHistoryFilter;
                        }
                        if(currentSettings.ApplySearchesToAllDataSets || HistoryTabControl.SelectedIndex == 1) {
                            System.Array.Resize(ref filters.filters, filters.filters.Length + 1);
                            filters.filters[filters.filters.Length - 1] = FilterWindow_cookieHistoryFilter;
                        }
                        if(currentSettings.ApplySearchesToAllDataSets || HistoryTabControl.SelectedIndex == 2) {
                            System.Array.Resize(ref filters.filters, filters.filters.Length + 1);
                            filters.filters[filters.filters.Length - 1] = FilterWindow_downloadHistoryFilter;
                        }
                        if(currentSettings.ApplySearchesToAllDataSets || HistoryTabControl.SelectedIndex == 3) {
                            System.Array.Resize(ref filters.filters, filters.filters.Length + 1);
                            filters.filters[filters.filters.Length - 1] = FilterWindow_formHistoryFilter;
                        }

                        // Save new filter to disk, re-populate quick filter dropdown
                        FilterWindow.SaveMyFilters(filters);
                        PopulateMyFiltersDropDown(WebHistoryDataGridView, WHQuickFilterDropDown);
                        PopulateMyFiltersDropDown(CookieHistoryDataGridView, CHQuickFilterDropDown);
                        PopulateMyFiltersDropDown(FileDownloadHistoryDataGridView, DHQuickFilterDropDown);
                        PopulateMyFiltersDropDown(FormHistoryDataGridView, FHQuickFilterDropDown);
                    }
                }

                // A grid that is empty or not targeted keeps its count at 0 in the summary
                // message.
                int wh_matches = 0;
                int dh_matches = 0;
                int ch_matches = 0;
                int fh_matches = 0;
                // When several grids are searched without filtering, the last searched grid's sort
                // query is the one shown.
                string sortQuery = "";

                // Grids with no rows are skipped, so a search never filters or searches an empty
                // view.
                if(WebHistoryDataGridView.Rows.Count > 0) {
                    if(currentSettings.ApplySearchesToAllDataSets || HistoryTabControl.SelectedIndex == 0) {
                        // Filter mode narrows the grid and counts the rows left, then returns to
                        // page one so the first match is visible. Otherwise Search returns its own
                        // match count and the rows stay as they were.
                        if(currentSettings.ApplySearchAsFilter) {
                            WebHistoryDataGridView.ApplyFilter(XmlFilterToSqlClause(FilterWindow_webHistoryFilter));
                            wh_matches = WebHistoryDataGridView.GetRowCount();
                            WebHistoryDataGridView.GoToFirstPage();
                            UpdateStatusStripLabel();
                        } else {
                            wh_matches = WebHistoryDataGridView.Search(searchString);
                            sortQuery = WebHistoryDataGridView.GetSortQuery();
                        }
                        // Refreshes this grid's navigator after its row set or position may have
                        // changed.
                        UpdateWhNavigator();
                    }
                }
                if(CookieHistoryDataGridView.Rows.Count > 0) {
                    if(currentSettings.ApplySearchesToAllDataSets || HistoryTabControl.SelectedIndex == 1) {
                        if(currentSettings.ApplySearchAsFilter) {
                            CookieHistoryDataGridView.ApplyFilter(XmlFilterToSqlClause(FilterWindow_cookieHistoryFilter));
                            ch_matches = CookieHistoryDataGridView.GetRowCount();
                            CookieHistoryDataGridView.GoToFirstPage();
                            UpdateStatusStripLabel();
                        } else {
                            ch_matches = CookieHistoryDataGridView.Search(searchString);
                            sortQuery = CookieHistoryDataGridView.GetSortQuery();
                        }
                        UpdateChNavigator();
                    }
                }
                if(FileDownloadHistoryDataGridView.Rows.Count > 0) {
                    if(currentSettings.ApplySearchesToAllDataSets || HistoryTabControl.SelectedIndex == 2) {
                        if(currentSettings.ApplySearchAsFilter) {
                            FileDownloadHistoryDataGridView.ApplyFilter(XmlFilterToSqlClause(FilterWindow_downloadHistoryFilter));
                            dh_matches = FileDownloadHistoryDataGridView.GetRowCount();
                            FileDownloadHistoryDataGridView.GoToFirstPage();
                            UpdateStatusStripLabel();
                        } else {
                            dh_matches = FileDownloadHistoryDataGridView.Search(searchString);
                            sortQuery = FileDownloadHistoryDataGridView.GetSortQuery();
                        }
                        UpdateDhNavigator();
                    }
                }
                if(FormHistoryDataGridView.Rows.Count > 0) {
                    if(currentSettings.ApplySearchesToAllDataSets || HistoryTabControl.SelectedIndex == 3) {
                        if(currentSettings.ApplySearchAsFilter) {
                            FormHistoryDataGridView.ApplyFilter(XmlFilterToSqlClause(FilterWindow_formHistoryFilter));
                            fh_matches = FormHistoryDataGridView.GetRowCount();
                            FormHistoryDataGridView.GoToFirstPage();
                            UpdateStatusStripLabel();
                        } else {
                            fh_matches = FormHistoryDataGridView.Search(searchString);
                            sortQuery = FormHistoryDataGridView.GetSortQuery();
                        }
                        UpdateFhNavigator();
                    }
                }

                // Keeps the normalized query so searchBox_Leave shows it again.
                lastSearchBoxText = searchString;
                SortStatusLabel.Text = sortQuery;
                // Enabled after every search, even when no sort is set, so the user can always
                // reset.
                toolstripClearSortButton.Enabled = true;

                // Shows all four counts in one dialog, including zeros for grids that were not
                // searched.
                MessageBox.Show("Search results:\r\nWeb history:  " + wh_matches + "\r\nCookie history:  " + ch_matches + "\r\nFile download history:  " + dh_matches + "\r\nForm history:  " + fh_matches);
            }
        }

        private bool IsDataAvailable() {
            // Returns true as soon as any one grid has rows; on false it shows the message itself,
            // so callers only need to return.
            if(WebHistoryDataGridView.Rows.Count == 0 && CookieHistoryDataGridView.Rows.Count == 0 && FileDownloadHistoryDataGridView.Rows.Count == 0 && FormHistoryDataGridView.Rows.Count == 0) {
                MessageBox.Show("No data is available.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds the status line from each grid's filtered and total row counts and adds the
        /// thumbnail count at the end.
        /// </summary>
        private void UpdateStatusStripLabel() {
            int wh_count = WebHistoryDataGridView.GetUnfilteredRowCount();
            int wh_filtered_count = WebHistoryDataGridView.GetRowCount();
            int ch_count = CookieHistoryDataGridView.GetUnfilteredRowCount();
            int ch_filtered_count = CookieHistoryDataGridView.GetRowCount();
            int fd_count = FileDownloadHistoryDataGridView.GetUnfilteredRowCount();
            int fd_filtered_count = FileDownloadHistoryDataGridView.GetRowCount();
            int fh_count = FormHistoryDataGridView.GetUnfilteredRowCount();
            int fh_filtered_count = FormHistoryDataGridView.GetRowCount();

            string status_string = "Websites:  ";
            // Shows "filtered/total" only when the filtered count is above zero. With 120 of 3000
            // rows shown, the text is "Websites:  120/3000"; a filter that matches nothing shows
            // just "3000", because 0 is not greater than 0. The other three groups follow the same
            // rule.
            if(wh_filtered_count > 0) {
                status_string += wh_filtered_count + "/" + wh_count;
            } else {
                status_string += wh_count;
            }
            status_string += " | Cookies:  ";
            if(ch_filtered_count > 0) {
                status_string += ch_filtered_count + "/" + ch_count;
            } else {
                status_string += ch_count;
            }
            status_string += " | Downloads:  ";
            if(fd_filtered_count > 0) {
                status_string += fd_filtered_count + "/" + fd_count;
            } else {
                status_string += fd_count;
            }
            status_string += " | Forms:  ";
            if(fh_filtered_count > 0) {
                status_string += fh_filtered_count + "/" + fh_count;
            } else {
                status_string += fh_count;
            }
            status_string += " | Thumbnails:  " + this.ThumbnailCount;

            toolStripStatusLabel1.Text = status_string;
        }

        // Callback function for set column view
        void ColumnsSelectedCallback(string[] whstr, string[] chstr, string[] dlstr, string[] fmstr, bool remember) {
            // The chosen names are applied to the grids whether or not the user asked to remember
            // them.
            WebHistoryDataGridView.SetVisibleColumns(whstr);
            CookieHistoryDataGridView.SetVisibleColumns(chstr);
            FileDownloadHistoryDataGridView.SetVisibleColumns(dlstr);
            FormHistoryDataGridView.SetVisibleColumns(fmstr);

            if(remember) {
                // The file is reloaded first, so only the column arrays change on disk and any
                // in-memory settings that were never saved are replaced by the file's values.
                LoadXmlSettingsFromFile();
                currentSettings.WhColumns = whstr;
                currentSettings.ChColumns = chstr;
                currentSettings.DhColumns = dlstr;
                currentSettings.FhColumns = fmstr;

                try {
                    XmlSerializer ser = new XmlSerializer(typeof(MWHSettings));
                    // The StreamWriter is opened with append set to false, so the settings file is
                    // overwritten with the full serialized object.
                    TextWriter wr = new StreamWriter(MWH_SETTINGS_FILENAME, false);
                    ser.Serialize(wr, currentSettings);
                    wr.Close();
                } catch(Exception err) {
                    // A failure is only reported; the grids keep the new columns even though they
                    // were not saved.
                    MessageBox.Show("Serialization error:  " + err.Message);
                }
            }
        }

        private void toolstripClearSortButton_Click(object sender, EventArgs e) {
            // Clears the sort of the selected tab only, then shows whatever sort query that grid
            // still reports.
            if(HistoryTabControl.SelectedIndex == 0) {
                WebHistoryDataGridView.ClearSortQuery();
                SortStatusLabel.Text = WebHistoryDataGridView.GetSortQuery();
            } else if(HistoryTabControl.SelectedIndex == 1) {
                CookieHistoryDataGridView.ClearSortQuery();
                SortStatusLabel.Text = CookieHistoryDataGridView.GetSortQuery();
            } else if(HistoryTabControl.SelectedIndex == 2) {
                FileDownloadHistoryDataGridView.ClearSortQuery();
                SortStatusLabel.Text = FileDownloadHistoryDataGridView.GetSortQuery();
            } else if(HistoryTabControl.SelectedIndex == 3) {
                FormHistoryDataGridView.ClearSortQuery();
                SortStatusLabel.Text = FormHistoryDataGridView.GetSortQuery();
            }
        }

        /// <summary>
        /// Keeps the sort label and the clear button in step with the grid on the newly selected
        /// tab. Tabs past index 3 match no branch, so the label and button keep their previous
        /// state.
        /// </summary>
        private void HistoryTabControl_SelectedIndexChanged(object sender, EventArgs e) {
            if(HistoryTabControl.SelectedIndex == 0) {
                if(WebHistoryDataGridView.GetSortQuery() != "") {
                    SortStatusLabel.Text = WebHistoryDataGridView.GetSortQuery();
                    toolstripClearSortButton.Enabled = true;
                } else {
                    SortStatusLabel.Text = "";
                    toolstripClearSortButton.Enabled = false;
                }
            } else if(HistoryTabControl.SelectedIndex == 1) {
                if(CookieHistoryDataGridView.GetSortQuery() != "") {
                    SortStatusLabel.Text = CookieHistoryDataGridView.GetSortQuery();
                    toolstripClearSortButton.Enabled = true;
                } else {
                    SortStatusLabel.Text = "";
                    toolstripClearSortButton.Enabled = false;
                }
            } else if(HistoryTabControl.SelectedIndex == 2) {
                if(FileDownloadHistoryDataGridView.GetSortQuery() != "") {
                    SortStatusLabel.Text = FileDownloadHistoryDataGridView.GetSortQuery();
                    toolstripClearSortButton.Enabled = true;
                } else {
                    SortStatusLabel.Text = "";
                    toolstripClearSortButton.Enabled = false;
                }
            } else if(HistoryTabControl.SelectedIndex == 3) {
                if(FormHistoryDataGridView.GetSortQuery() != "") {
                    SortStatusLabel.Text = FormHistoryDataGridView.GetSortQuery();
                    toolstripClearSortButton.Enabled = true;
                } else {
                    SortStatusLabel.Text = "";
                    toolstripClearSortButton.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Copies an XML result file to a new file, keeping its elements and attributes but
        /// blanking the text inside any element named in columnIgnore.
        /// </summary>
        void ExportScrubbedXML() {
            OpenFileDialog of = new OpenFileDialog();
            of.Filter = "XML File (*.xml)|*.xml";
            of.CheckFileExists = true;
            of.DefaultExt = "xml";
            of.Title = "Choose XML result file to scrub";
            string filename = "";
            // Cancelling either dialog ends the method before any file is opened or created.
            if(of.ShowDialog() != DialogResult.OK) return;
            filename = of.FileName;

            SaveFileDialog sf = new SaveFileDialog();
            sf.Title = "Choose location to save scrubbed file";
            sf.CheckPathExists = true;
            sf.AddExtension = true;
            sf.DefaultExt = "xml";
            sf.OverwritePrompt = true;
            if(sf.ShowDialog() != DialogResult.OK) return;
            string finalPath = sf.FileName;

            StreamReader outFile = new StreamReader(filename);
            //scrub file
            XmlTextReader xmlReader = null;
            xmlReader = new XmlTextReader(outFile);
            // With no resolver, external DTDs and entities referenced by the input are not fetched
            // while it is read.
            xmlReader.XmlResolver = null;

            XmlTextWriter xmlWriter = new XmlTextWriter(finalPath, System.Text.Encoding.UTF8);

            ArrayList columnIgnore = new ArrayList();
            // Names are compared exactly with Contains; HostName appears more than once, which
            // changes nothing.
            columnIgnore.AddRange(new string[] { "Username", "URL", "PageTitle", "HostName", "VisitFrom", "Thumbnail", "IndexedContent", "HostName", "CookiePath", "CookieName", "CookieValue", "FileName", "TargetDirectory", "SourceURL", "FullHttpHeader", "TemporaryPath", "UsernameFieldName", "PasswordFieldName", "HostName", "HttpRealm", "FormSubmitURL", "UsernameFieldValue", "EncryptedPassword", "FormFieldName", "FormFieldValue" });

            // Set each time an element starts and left as it is until the next element starts, so
            // it decides whether the text that follows is kept or blanked.
            bool scrubThisRecord = false;
            // Only element, text and end-element nodes are copied. Comments, CDATA, whitespace,
            // processing instructions and the XML declaration are dropped, even inside elements
            // that are not scrubbed.
            while(xmlReader.Read()) {
                if(xmlReader.NodeType == XmlNodeType.Element) {
                    // Pass through Element nodes
                    xmlWriter.WriteStartElement(xmlReader.Name);
                    xmlWriter.WriteAttributes(xmlReader, false);
                    if(xmlReader.IsEmptyElement) xmlWriter.WriteEndElement();

                    if(columnIgnore.Contains(xmlReader.Name)) {
                        scrubThisRecord = true;
                    } else {
                        scrubThisRecord = false;
                    }
                } else if(xmlReader.NodeType == XmlNodeType.Text) {
                    if(scrubThisRecord) {
                        // Writing an empty value keeps the element but removes its content, so
                        // <URL>x</URL> comes out as <URL></URL>.
                        xmlWriter.WriteValue("");
                    } else {
                        xmlWriter.WriteValue(xmlReader.Value);
                    }
                } else if(xmlReader.NodeType == XmlNodeType.EndElement) {
                    // Self-closing source elements produce no EndElement node; they are ended
                    // above, as soon as their attributes are written.
                    xmlWriter.WriteEndElement();
                }
            }
            // Both are closed only after the whole file is read; any exception while reading or
            // writing ends the method before they are closed and before the success message.
            xmlReader.Close();
            xmlWriter.Close();
            MessageBox.Show("Successfully scrubbed file '" + filename + "'.\r\n\r\nSaved scrubbed file to '" + finalPath + "'.");
        }

        void LoadDatabases(string[] files, bool convert) {
            // An empty file list is an error only when no system audit is known; with an audit,
            // the grids are cleared so that only the audit data is shown.
            if(files.Length == 0) {
                if(string.IsNullOrEmpty(strSysAuditFile)) {
                    MessageBox.Show("No results to load!");
                } else {
                    ResetView();
                    UpdateStatusStripLabel();
                }
                return;
            }

            // Everything is reset once before the loop, so the chosen files replace the old data
            // while data from several files in one call is added together.
            ResetView();
            foreach(string file in files) {
                LoadDatabase(file, convert);
            }

            // The status strip is refreshed once after all files are loaded rather than after each
            // one.
            UpdateStatusStripLabel();
        }

        void ResetView() {
            // Empties all four grids and the thumbnail list and sets the thumbnail count back to
            // zero. It does not touch the System tab or strSysAuditFile.
            this.WebHistoryDataGridView.Reset();
            this.CookieHistoryDataGridView.Reset();
            this.FileDownloadHistoryDataGridView.Reset();
            this.FormHistoryDataGridView.Reset();
            this.ThumbnailsListview.Clear();
            this.ThumbnailCount = 0;
        }

        #endregion
    }
}
