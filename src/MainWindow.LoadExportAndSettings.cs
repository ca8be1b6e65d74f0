/*
 * Loads history databases into the main window's four paging grids, exports their rows to XML,
 * HTML or CSV, keeps user settings in an XML file, and collects database files produced by a live
 * scan. LoadDatabase can first convert an XML file into a new database. It then picks the web,
 * cookie, file download or form grid from the database's primary table name and rebuilds that
 * grid's navigator and filter dropdown. ExportDialogCallback hands off to one of three exporters,
 * and each one repeats a single pattern per dataset: query all rows or only the filtered rows,
 * then write a file into the chosen folder. Settings pass between the settings file and
 * currentSettings, and ApplySettingsToForm copies them onto the menus, the UTC combo box and the
 * web grid, whose -99 offset LoadDatabase treats as unset. StartScan gathers result paths from the
 * scan log into scanResultFiles, which ScanFinished processes and loads, and FilterDoneCallback
 * reapplies saved filters chosen by name.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using System.Net;
using System.Xml.Serialization;

namespace WebHistorian
{
    public partial class MainWindow : Form
    {
        /// <summary>
        /// Returns false only when conversion fails or is cancelled; otherwise it returns true,
        /// even when the database's primary table matches none of the four names handled below.
        /// With convert false, filename is opened as a database exactly as given.
        /// </summary>
        private bool LoadDatabase(string filename, bool convert)
        {
            string actualFile = filename;
            // Conversion writes a new database next to the XML file instead of loading the XML
            // directly. For example, "C:\\scan\\history.xml" becomes "C:\\scan\\history-537.whdb",
            // where the number is from 100 to 998. The extension, whatever its case, is replaced,
            // so the database never takes the XML file's own name.
            if (convert)
            {
                // The seed is the millisecond part of the current clock time, a value from 0 to
                // 999.
                Random rand = new Random(DateTime.Now.Millisecond);
                int num = rand.Next(100, 999);
                actualFile = Path.GetDirectoryName(filename) + "\\" + Path.GetFileNameWithoutExtension(filename) + "-" + num + ".whdb";
                // The import job receives the target database path first and the source XML path
                // second.
                ArrayList argParams = new ArrayList();
                argParams.Add(actualFile);
                argParams.Add(filename);

                ProgressWindow converter = new ProgressWindow(5, 20, argParams, ProgressWindow.RUN_DB_IMPORT);
                converter.Text = "Converting '" + Path.GetFileName(filename) + "'...";

                // ShowDialog blocks until the import window closes; any result other than OK is
                // reported as a failure and returns before any grid is touched.
                if (converter.ShowDialog() != DialogResult.OK)
                {
                    MessageBox.Show("Failed to convert XML to database.");
                    return false;
                }
            }

            // Opens the file that will be shown (the new database after a conversion, otherwise
            // the given file) only to read its primary table name; the explorer is dropped
            // straight after, and that name decides which grid and tab receive the file.
            SqliteDbExplorer dbExplorer = new SqliteDbExplorer(actualFile, null);
            string tableName = dbExplorer.GetPrimaryTableName();
            dbExplorer = null;

            // Every case runs in the same order: point the grid at the file and table, set its
            // default sort, load the first page, hook its column-click callback and apply the
            // saved visible columns; then rebuild the navigator, select the matching tab, show the
            // page count and refill the quick-filter dropdown. A table name not listed here
            // changes nothing on screen.
            switch (tableName)
            {
                case "UrlHistoryItem":
                    WebHistoryDataGridView.SetDatabaseInfo(actualFile, tableName);
                    // SQL "ASC" means web history opens with the earliest LastVisitDate values on
                    // the first page.
                    WebHistoryDataGridView.SetDefaultSortFilter("LastVisitDate ASC", "LastVisitDate");
                    WebHistoryDataGridView.GoToFirstPage();
                    // Column clicks on the web grid are routed back to WhSortColumnClick in this
                    // window.
                    WebHistoryDataGridView.NotifyParentOfColumnClick = new PagingDataGridView.SortColumnClickedNotification(WhSortColumnClick);
                    // currentSettings is dereferenced here, so it has to be non-null whenever a
                    // database is loaded; its column list itself may be null, which is what
                    // SetDefaultSettings stores.
                    WebHistoryDataGridView.SetVisibleColumns(currentSettings.WhColumns);

                    WHBindingNavigator.Visible = true;
                    // A previous load leaves a binding source on the navigator; it is disposed and
                    // detached before a new one is created, so each reload leaves exactly one
                    // source on the navigator.
                    if (WHBindingNavigator.BindingSource != null)
                    {
                        WHBindingNavigator.BindingSource.Dispose();
                        WHBindingNavigator.BindingSource = null;
                    }
                    WHBindingNavigator.BindingSource = new BindingSource();
                    // The navigator wraps whatever the grid's DataSource is at this point, after
                    // the new file has been set and paged.
                    WHBindingNavigator.BindingSource.DataSource = WebHistoryDataGridView.DataSource;

                    // Tab indices follow this switch: 0 web, 1 cookie, 2 file download, 3 form.
                    HistoryTabControl.SelectedIndex = 0;
                    // Completes the navigator's page label; for example, a grid with 12 pages
                    // shows "of 12".
                    WhNavCount.Text = "of " + WebHistoryDataGridView.GetMaxPageCount();

                    // reset the thumbs tab
                    HistoryTabControl.TabPages.Remove(ThumbnailTabPage);
                    // Once the thumbnail tab has been taken out, the thumbnail view is reset to
                    // page 1 and its navigator refreshed for the new database.
                    GoToThumbnailPage(1);
                    UpdateThumbNavigator();

                    // Refills the web quick-filter dropdown against the grid that now holds the
                    // new data.
                    PopulateMyFiltersDropDown(WebHistoryDataGridView, WHQuickFilterDropDown);

                    // check for dates in locatime
                    if (WebHistoryDataGridView.Columns.Contains("LastVisitDateLocal"))
                    {
                        // -99 is the "not entered" marker that SetDefaultSettings writes and
                        // ApplySettingsToForm copies into this grid. While it stands, the user is
                        // only warned; any other value leads to currentSettings.UtcOffset being
                        // applied to the grid.
                        if (WebHistoryDataGridView.utcoffset.UtcOffset == -99)
                            MessageBox.Show("WARNING!!\n\nOne or more date columns (highlighted in red) contain data stored in local time.  You must specify a UTC offset in the view menu to have accurate data.\n\nPlease see the User Guide for more information.", "Warning - Local times detected", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        else
                            WebHistoryDataGridView.ApplyUtcOffset(currentSettings.UtcOffset);
                    }

                    break;
                // Cookie history opens sorted by CookiePath ascending; unlike the web branch, it
                // makes no local-time check.
                case "CookieHistoryItem":
                    CookieHistoryDataGridView.SetDatabaseInfo(actualFile, tableName);
                    CookieHistoryDataGridView.SetDefaultSortFilter("CookiePath ASC", "CookiePath");
                    CookieHistoryDataGridView.GoToFirstPage();
                    CookieHistoryDataGridView.NotifyParentOfColumnClick = new PagingDataGridView.SortColumnClickedNotification(ChSortColumnClick);
                    CookieHistoryDataGridView.SetVisibleColumns(currentSettings.ChColumns);

                    CHBindingNavigator.Visible = true;
                    if (CHBindingNavigator.BindingSource != null)
                    {
                        CHBindingNavigator.BindingSource.Dispose();
                        CHBindingNavigator.BindingSource = null;
                    }
                    CHBindingNavigator.BindingSource = new BindingSource();
                    CHBindingNavigator.BindingSource.DataSource = CookieHistoryDataGridView.DataSource;

                    // Selects the cookie tab so the freshly loaded data is in view.
                    HistoryTabControl.SelectedIndex = 1;
                    ChNavCount.Text = "of " + CookieHistoryDataGridView.GetMaxPageCount();

                    PopulateMyFiltersDropDown(CookieHistoryDataGridView, CHQuickFilterDropDown);

                    break;
                // File download history opens sorted by Filename ascending and selects tab 2.
                case "FileDownloadHistoryItem":
                    FileDownloadHistoryDataGridView.SetDatabaseInfo(actualFile, tableName);
                    FileDownloadHistoryDataGridView.SetDefaultSortFilter("Filename ASC", "Filename");
                    FileDownloadHistoryDataGridView.GoToFirstPage();
                    FileDownloadHistoryDataGridView.NotifyParentOfColumnClick = new PagingDataGridView.SortColumnClickedNotification(DhSortColumnClick);
                    FileDownloadHistoryDataGridView.SetVisibleColumns(currentSettings.DhColumns);

                    DHBindingNavigator.Visible = true;
                    if (DHBindingNavigator.BindingSource != null)
                    {
                        DHBindingNavigator.BindingSource.Dispose();
                        DHBindingNavigator.BindingSource = null;
                    }
                    DHBindingNavigator.BindingSource = new BindingSource();
                    DHBindingNavigator.BindingSource.DataSource = FileDownloadHistoryDataGridView.DataSource;

                    HistoryTabControl.SelectedIndex = 2;
                    DhNavCount.Text = "of " + FileDownloadHistoryDataGridView.GetMaxPageCount();

                    PopulateMyFiltersDropDown(FileDownloadHistoryDataGridView, DHQuickFilterDropDown);

                    break;
                // Form history opens sorted by FormSubmitURL ascending and selects tab 3.
                case "FormHistoryItem":
                    FormHistoryDataGridView.SetDatabaseInfo(actualFile, tableName);
                    FormHistoryDataGridView.SetDefaultSortFilter("FormSubmitURL ASC", "FormSubmitURL");
                    FormHistoryDataGridView.GoToFirstPage();
                    FormHistoryDataGridView.NotifyParentOfColumnClick = new PagingDataGridView.SortColumnClickedNotification(FhSortColumnClick);
                    FormHistoryDataGridView.SetVisibleColumns(currentSettings.FhColumns);

                    FHBindingNavigator.Visible = true;
                    if (FHBindingNavigator.BindingSource != null)
                    {
                        FHBindingNavigator.BindingSource.Dispose();
                        FHBindingNavigator.BindingSource = null;
                    }
                    FHBindingNavigator.BindingSource = new BindingSource();
                    FHBindingNavigator.BindingSource.DataSource = FormHistoryDataGridView.DataSource;

                    HistoryTabControl.SelectedIndex = 3;
                    FhNavCount.Text = "of " + FormHistoryDataGridView.GetMaxPageCount();

                    PopulateMyFiltersDropDown(FormHistoryDataGridView, FHQuickFilterDropDown);

                    break;
            }
            // Reached for every table name, including names that no case handles.
            return true;
        }


        /// <summary>
        /// The format is matched case-insensitively, so "CSV" and "csv" both reach ExportCsv; any
        /// other value leaves success false and shows "Export failed." The flags wh, ch, dh and fh
        /// select web, cookie, file download and form history, and allData selects every row
        /// instead of only the grid's filtered rows.
        /// </summary>
        private void ExportDialogCallback(string location, string exportFormat, bool wh, bool ch, bool dh, bool fh, bool allData)
        {
            bool success = false;

            if (exportFormat.ToLower() == "xml")
            {
                success = ExportXml(location, wh, ch, dh, fh, allData);
            }
            else if (exportFormat.ToLower() == "html")
            {
                success = ExportHtml(location, wh, ch, dh, fh, allData);
            }
            else if (exportFormat.ToLower() == "csv")
            {
                success = ExportCsv(location, wh, ch, dh, fh, allData);
            }

            // The exporters return true when they skip every dataset, so with all flags off or all
            // chosen grids empty this still reports success.
            if (success)
                MessageBox.Show("All history items were exported successfully.", "Save Successful", MessageBoxButtons.OK, MessageBoxIcon.Information);
            else
                MessageBox.Show("Export failed.");
        }


        /// <summary>
        /// Datasets are handled in the fixed order web, cookie, file download, form. The first
        /// failure shows its own message and returns false, so later datasets are not written while
        /// files already written remain. A dataset is skipped when its flag is off or its grid has
        /// no rows.
        /// </summary>
        private bool ExportXml(string location, bool wh, bool ch, bool dh, bool fh, bool allData)
        {
            if (wh && WebHistoryDataGridView.Rows.Count > 0) // if user wants to export web history && there are rows in the table
            {
                try
                {
                    DataTable whDt;
                    // With allData the whole table is read; otherwise the grid's current filter
                    // text is appended after WHERE, so the file holds only the rows that filter
                    // selects.
                    if (allData)
                        whDt = WebHistoryDataGridView.GetDataTable("SELECT * FROM UrlHistoryItem");
                    else
                        whDt = WebHistoryDataGridView.GetDataTable("SELECT * FROM UrlHistoryItem WHERE " + WebHistoryDataGridView.GetFilterQuery());
                    // The file name is the per-dataset class field plus ".xml" inside location;
                    // for example, location "C:\out" and a field value "web" give
                    // "C:\out\web.xml".
                    string webhistoryfilepath = location + "\\" + webhistoryfilename + ".xml";
                    // DataTable.WriteXml with only a path writes the rows without an inline
                    // schema.
                    whDt.WriteXml(webhistoryfilepath);
                    whDt = null;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Failed to export web history:  " + ex.Message);
                    return false;
                }
            }

            // Cookie history follows the same pattern, writing to cookiehistoryfilename plus
            // ".xml".
            if (ch && CookieHistoryDataGridView.Rows.Count > 0) // if user wants to export cookie history && there are rows in the table
            {
                try
                {
                    DataTable chDt;
                    if (allData)
                        chDt = CookieHistoryDataGridView.GetDataTable("SELECT * FROM CookieHistoryItem");
                    else
                        chDt = CookieHistoryDataGridView.GetDataTable("SELECT * FROM CookieHistoryItem WHERE " + CookieHistoryDataGridView.GetFilterQuery());
                    string cookiehistoryfilepath = location + "\\" + cookiehistoryfilename + ".xml";
                    chDt.WriteXml(cookiehistoryfilepath);
                    chDt = null;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Failed to export cookie history:  " + ex.Message);
                    return false;
                }
            }

            // File download history follows the same pattern, writing to
            // filedownloadhistoryfilename plus ".xml".
            if (dh && FileDownloadHistoryDataGridView.Rows.Count > 0) // if user wants to export file download history && there are rows in the table
            {
                try
                {
                    DataTable dhDt;
                    if (allData)
                        dhDt = FileDownloadHistoryDataGridView.GetDataTable("SELECT * FROM FileDownloadHistoryItem");
                    else
                        dhDt = FileDownloadHistoryDataGridView.GetDataTable("SELECT * FROM FileDownloadHistoryItem WHERE " + FileDownloadHistoryDataGridView.GetFilterQuery());
                    string filedownloadhistoryfilepath = location + "\\" + filedownloadhistoryfilename + ".xml";
                    dhDt.WriteXml(filedownloadhistoryfilepath);
                    dhDt = null;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Failed to export file download history:  " + ex.Message);
                    return false;
                }
            }

            // Form history follows the same pattern, writing to formhistoryfilename plus ".xml".
            if (fh && FormHistoryDataGridView.Rows.Count > 0) // if user wants to export form history && there are rows in the table
            {
                try
                {
                    DataTable fhDt;
                    if (allData)
                        fhDt = FormHistoryDataGridView.GetDataTable("SELECT * FROM FormHistoryItem");
                    else
                        fhDt = FormHistoryDataGridView.GetDataTable("SELECT * FROM FormHistoryItem WHERE " + FormHistoryDataGridView.GetFilterQuery());
                    string formhistoryfilepath = location + "\\" + formhistoryfilename + ".xml";
                    fhDt.WriteXml(formhistoryfilepath);
                    fhDt = null;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Failed to export form history:  " + ex.Message);
                    return false;
                }
            }

            return true;
        }


        /// <summary>
        /// Follows ExportXml's order and early return, but hands each table to DataSetToHtml, which
        /// writes no file when the query returns no rows, even though the grid itself had rows.
        /// </summary>
        private bool ExportHtml(string location, bool wh, bool ch, bool dh, bool fh, bool allData)
        {
            if (wh && WebHistoryDataGridView.Rows.Count > 0) // if user wants to export web history && there are rows in the table
            {
                // The "u" format renders the current UTC time as "yyyy-MM-dd HH:mm:ssZ", so the
                // page title records when the export ran.
                string webHistoryTitle = "QUARIZO Web Historian - Exported Web History - " + DateTime.UtcNow.ToString("u");
                // The title and path are built before the try; only the query and the write are
                // guarded.
                string webhistoryfilepath = location + "\\" + webhistoryfilename + ".html";
                try
                {
                    DataTable whDt;
                    if (allData)
                        whDt = WebHistoryDataGridView.GetDataTable("SELECT * FROM UrlHistoryItem");
                    else
                        whDt = WebHistoryDataGridView.GetDataTable("SELECT * FROM UrlHistoryItem WHERE " + WebHistoryDataGridView.GetFilterQuery());
                    DataSetToHtml(whDt, webHistoryTitle, webhistoryfilepath);
                    whDt = null;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Failed to export web history:  " + ex.Message);
                    return false;
                }
            }

            if (ch && CookieHistoryDataGridView.Rows.Count > 0) // if user wants to export cookie history && there are rows in the table
            {
                string cookieHistoryTitle = "QUARIZO Web Historian - Exported Cookie History - " + DateTime.UtcNow.ToString("u");
                string cookiehistoryfilepath = location + "\\" + cookiehistoryfilename + ".html";
                try
                {
                    DataTable chDt;
                    if (allData)
                        chDt = CookieHistoryDataGridView.GetDataTable("SELECT * FROM CookieHistoryItem");
                    else
                        chDt = CookieHistoryDataGridView.GetDataTable("SELECT * FROM CookieHistoryItem WHERE " + CookieHistoryDataGridView.GetFilterQuery());
                    DataSetToHtml(chDt, cookieHistoryTitle, cookiehistoryfilepath);
                    chDt = null;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Failed to export cookie history:  " + ex.Message);
                    return false;
                }
            }

            if (dh && FileDownloadHistoryDataGridView.Rows.Count > 0) // if user wants to export file download history && there are rows in the table
            {
                string fileDownloadHistoryTitle = "QUARIZO Web Historian - Exported File Download History - " + DateTime.UtcNow.ToString("u");
                string filedownloadhistoryfilepath = location + "\\" + filedownloadhistoryfilename + ".html";
                try
                {
                    DataTable dhDt;
                    if (allData)
                        dhDt = FileDownloadHistoryDataGridView.GetDataTable("SELECT * FROM FileDownloadHistoryItem");
                    else
                        dhDt = FileDownloadHistoryDataGridView.GetDataTable("SELECT * FROM FileDownloadHistoryItem WHERE " + FileDownloadHistoryDataGridView.GetFilterQuery());
                    DataSetToHtml(dhDt, fileDownloadHistoryTitle, filedownloadhistoryfilepath);
                    dhDt = null;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Failed to export file download history:  " + ex.Message);
                    return false;
                }
            }

            if (fh && FormHistoryDataGridView.Rows.Count > 0) // if user wants to export form history && there are rows in the table
            {
                string formHistoryTitle = "QUARIZO Web Historian - Exported Form History - " + DateTime.UtcNow.ToString("u");
                string formhistoryfilepath = location + "\\" + formhistoryfilename + ".html";
                try
                {
                    DataTable fhDt;
                    if (allData)
                        fhDt = FormHistoryDataGridView.GetDataTable("SELECT * FROM FormHistoryItem");
                    else
                        fhDt = FormHistoryDataGridView.GetDataTable("SELECT * FROM FormHistoryItem WHERE " + FormHistoryDataGridView.GetFilterQuery());
                    DataSetToHtml(fhDt, formHistoryTitle, formhistoryfilepath);
                    fhDt = null;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Failed to export form history:  " + ex.Message);
                    return false;
                }
            }

            return true;
        }


        /// <summary>
        /// Builds the whole page in a StringBuilder and opens the file only after building, so the
        /// file is created in a single write. An empty table produces no file at all. Exceptions
        /// are not caught here and reach the caller, where the exporter turns them into a message.
        /// </summary>
        private void DataSetToHtml(DataTable table, string title, string location)
        {
            // Text used for a null cell in the last column; null cells in other columns show
            // "none".
            string emptyMsg = " ";
            StringBuilder exportText = new StringBuilder("");

            if (table.Rows.Count > 0)
            {
                exportText.Append("<html>");
                exportText.Append("<head>");
                exportText.Append("<title>");
                // HtmlEncode escapes markup characters, so a title or value such as "a<b" is
                // written as "a&lt;b".
                exportText.Append(WebUtility.HtmlEncode(title));
                exportText.Append("</title>");
                exportText.Append("<style>");
                exportText.Append(".Header {color: #FFFFFF; font-family: Verdana, Arial, Helvetica, sans-serif;font-size: x-small;font-weight: bold;}");
                exportText.Append(".rows {font-family: Verdana, Arial, Helvetica, sans-serif; font-size: x-small; }");
                exportText.Append("</style>");
                exportText.Append("</head>");
                exportText.Append("<body>");

                exportText.Append("<table width='90%'  border='1' align='center' cellpadding='2' cellspacing='0'>");

                // i tracks the column position and is reset for each row, so i == Columns.Count -
                // 1 marks the last column.
                int i = 0;

                // traverse headers
                foreach (DataColumn dc in table.Columns)
                {
                    // Both branches write the same header cell: one encoded td for each column
                    // name, in column order.
                    if (i == table.Columns.Count - 1)
                    {
                        exportText.Append("<td>");
                        exportText.Append(WebUtility.HtmlEncode(dc.ColumnName));
                        exportText.Append("</td>");
                    }
                    else
                    {
                        exportText.Append("<td>");
                        exportText.Append(WebUtility.HtmlEncode(dc.ColumnName + ""));
                        exportText.Append("</td>");
                    }

                    i++;
                }

                // traverse rows
                foreach (DataRow dr in table.Rows)
                {
                    exportText.Append("  <tr>");

                    i = 0;
                    // ItemArray holds the row's values in column order, so the cells line up with
                    // the header cells written above.
                    foreach (object o in dr.ItemArray)
                    {
                        if (i == table.Columns.Count - 1)
                        {
                            if (o != null)
                            {
                                exportText.Append("<td>");
                                // Each non-null value gets ", " appended before encoding; for
                                // example, the value 42 is written as "<td>42, </td>".
                                exportText.Append(WebUtility.HtmlEncode(o.ToString() + ", "));
                                exportText.Append("</td>");
                            }
                            else
                            {
                                exportText.Append("<td>");
                                exportText.Append(emptyMsg);
                                exportText.Append("</td>");
                            }
                        }
                        else
                        {
                            if (o != null)
                            {
                                exportText.Append("<td>");
                                exportText.Append(WebUtility.HtmlEncode(o.ToString() + ", "));
                                exportText.Append("</td>");
                            }
                            else
                            {
                                exportText.Append("<td>");
                                exportText.Append("none");
                                exportText.Append("</td>");
                            }
                        }

                        i++;
                    }
                }

                exportText.Append("  </tr>");

                exportText.Append("</table>");
                exportText.Append("</body>");
                exportText.Append("</html>");


                // save file
                StreamWriter file = new StreamWriter(location);
                // A StreamWriter created from a path alone replaces any existing file and writes
                // UTF-8; Close flushes the text to disk.
                file.Write(exportText);
                file.Close();
            }
        }

        /// <summary>
        /// Uses the same order and the same early return on a failed query as the other exporters,
        /// writing one ".csv" file per chosen dataset with no header row. Only the query sits
        /// inside the try.
        /// </summary>
        private bool ExportCsv(string location, bool wh, bool ch, bool dh, bool fh, bool allData)
        {
            if (wh && WebHistoryDataGridView.Rows.Count > 0) // if user wants to export web history && there are rows in the table
            {
                DataTable dataTableToSave = null;

                try
                {
                    if (allData)
                        dataTableToSave = WebHistoryDataGridView.GetDataTable("SELECT * FROM UrlHistoryItem");
                    else
                        dataTableToSave = WebHistoryDataGridView.GetDataTable("SELECT * FROM UrlHistoryItem WHERE " + WebHistoryDataGridView.GetFilterQuery());
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Failed to export web history:  " + ex.Message);
                    return false;
                }

                // The path is the per-dataset class field plus ".csv" inside location.
                string fulllocation = location + "\\" + webhistoryfilename + ".csv";
                // The using block closes the writer even if writing stops with an exception.
                using (StreamWriter file = new StreamWriter(fulllocation))
                {
                    for (int x = 0; x < dataTableToSave.Rows.Count; x++)
                    {
                        string temptext = "";

                        // Each value's ToString is followed by a comma, and DBNull.ToString
                        // returns an empty string, so a row holding "a", 3 and a database null
                        // becomes "a,3,,".
                        for (int y = 0; y < dataTableToSave.Rows[x].ItemArray.Length; y++)
                        {
                            temptext = temptext + dataTableToSave.Rows[x].ItemArray[y].ToString() + ",";
                        }

                        // WriteLine ends each row with the platform newline, "\r\n" on Windows.
                        file.WriteLine(temptext);
                    }
                }

                dataTableToSave = null;
            }

            if (ch && CookieHistoryDataGridView.Rows.Count > 0) // if user wants to export cookie history && there are rows in the table
            {
                DataTable dataTableToSave = null;

                try
                {
                    if (allData)
                        dataTableToSave = CookieHistoryDataGridView.GetDataTable("SELECT * FROM CookieHistoryItem");
                    else
                        dataTableToSave = CookieHistoryDataGridView.GetDataTable("SELECT * FROM CookieHistoryItem WHERE " + CookieHistoryDataGridView.GetFilterQuery());
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Failed to export cookie history:  " + ex.Message);
                    return false;
                }

                // Cookie rows go to cookiehistoryfilename plus ".csv", written the same way as the
                // web rows.
                string fulllocation = location + "\\" + cookiehistoryfilename + ".csv";
                using (StreamWriter file = new StreamWriter(fulllocation))
                {
                    for (int x = 0; x < dataTableToSave.Rows.Count; x++)
                    {
                        string temptext = "";

                        for (int y = 0; y < dataTableToSave.Rows[x].ItemArray.Length; y++)
                        {
                            temptext = temptext + dataTableToSave.Rows[x].ItemArray[y].ToString() + ",";
                        }

                        file.WriteLine(temptext);
                    }
                }

                dataTableToSave = null;
            }

            if (dh && FileDownloadHistoryDataGridView.Rows.Count > 0) // if user wants to export file download history && there are rows in the table
            {
                DataTable dataTableToSave = null;

                try
                {
                    if (allData)
                        dataTableToSave = FileDownloadHistoryDataGridView.GetDataTable("SELECT * FROM FileDownloadHistoryItem");
                    else
                        dataTableToSave = FileDownloadHistoryDataGridView.GetDataTable("SELECT * FROM FileDownloadHistoryItem WHERE " + FileDownloadHistoryDataGridView.GetFilterQuery());
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Failed to export file download history:  " + ex.Message);
                    return false;
                }

                // File download rows go to filedownloadhistoryfilename plus ".csv".
                string fulllocation = location + "\\" + filedownloadhistoryfilename + ".csv";
                using (StreamWriter file = new StreamWriter(fulllocation))
                {
                    for (int x = 0; x < dataTableToSave.Rows.Count; x++)
                    {
                        string temptext = "";

                        for (int y = 0; y < dataTableToSave.Rows[x].ItemArray.Length; y++)
                        {
                            temptext = temptext + dataTableToSave.Rows[x].ItemArray[y].ToString() + ",";
                        }

                        file.WriteLine(temptext);
                    }
                }

                dataTableToSave = null;
            }

            if (fh && FormHistoryDataGridView.Rows.Count > 0) // if user wants to export form history && there are rows in the table
            {
                DataTable dataTableToSave = null;

                try
                {
                    if (allData)
                        dataTableToSave = FormHistoryDataGridView.GetDataTable("SELECT * FROM FormHistoryItem");
                    else
                        dataTableToSave = FormHistoryDataGridView.GetDataTable("SELECT * FROM FormHistoryItem WHERE " + FormHistoryDataGridView.GetFilterQuery());
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Failed to export form history:  " + ex.Message);
                    return false;
                }

                // Form rows go to formhistoryfilename plus ".csv".
                string fulllocation = location + "\\" + formhistoryfilename + ".csv";
                using (StreamWriter file = new StreamWriter(fulllocation))
                {
                    for (int x = 0; x < dataTableToSave.Rows.Count; x++)
                    {
                        string temptext = "";

                        for (int y = 0; y < dataTableToSave.Rows[x].ItemArray.Length; y++)
                        {
                            temptext = temptext + dataTableToSave.Rows[x].ItemArray[y].ToString() + ",";
                        }

                        file.WriteLine(temptext);
                    }
                }

                dataTableToSave = null;
            }

            return true;
        }


        /// <summary>
        /// Writes a fresh settings file: no saved column lists, search-as-filter and autosave off,
        /// searches applied to all datasets, and the UTC offset unset. currentSettings is left
        /// untouched, so these values reach the form only after LoadXmlSettingsFromFile reads the
        /// file back.
        /// </summary>
        private bool SetDefaultSettings()
        {
            MWHSettings tempSettings = new MWHSettings();
            tempSettings.WhColumns = null;
            tempSettings.ChColumns = null;
            tempSettings.DhColumns = null;
            tempSettings.FhColumns = null;
            tempSettings.ApplySearchAsFilter = false;
            tempSettings.SaveSearchAsFilter = false;
            tempSettings.ApplySearchesToAllDataSets = true;
            tempSettings.UtcOffset = -99; // set this indicates that the user hasn't entered the offset

            try
            {
                XmlSerializer s = new XmlSerializer(typeof(MWHSettings));
                // Passing false as the second argument makes the writer overwrite the file instead
                // of appending to it.
                TextWriter w = new StreamWriter(MWH_SETTINGS_FILENAME, false);
                s.Serialize(w, tempSettings);
                w.Close();
            }
            catch (Exception e)
            {
                // Any failure to create, serialize or write ends with a message and a false
                // result.
                MessageBox.Show("Serialization error:  " + e.Message);
                return false;
            }

            return true;
        }


        /// <summary>
        /// Runs three steps, each with its own message and a false result on failure: building the
        /// serializer, opening the file and deserializing. FileMode.Open throws when the file is
        /// absent, so a missing settings file produces "File read error". currentSettings is
        /// replaced only when deserialization succeeds.
        /// </summary>
        private bool LoadXmlSettingsFromFile()
        {
            XmlSerializer s;

            try
            { s = new XmlSerializer(typeof(MWHSettings)); }
            catch (Exception ex)
            {
                MessageBox.Show("Failed to instantiate XML serializer from the given class.\n\n" + ex.Message);
                return false;
            }

            FileStream fs;
            try
            { fs = new FileStream(MWH_SETTINGS_FILENAME, FileMode.Open); }
            catch (Exception e)
            {
                MessageBox.Show("File read error:  " + e.Message);
                return false;
            }

            try
            { currentSettings = (MWHSettings)s.Deserialize(fs); }
            catch (Exception e)
            {
                // The stream is closed on the failure path as well as on the success path below,
                // so the file is not left open for SaveSettings or SetDefaultSettings to
                // overwrite.
                fs.Close();
                MessageBox.Show("Deserialization error:  " + e.Message);
                return false;
            }
            fs.Close();

            return true;
        }


        /// <summary>
        /// Overwrites the settings file with currentSettings; any failure shows a message and
        /// returns false, leaving the in-memory settings as they are.
        /// </summary>
        private bool SaveSettings()
        {
            try
            {
                XmlSerializer s = new XmlSerializer(typeof(MWHSettings));
                TextWriter w = new StreamWriter(MWH_SETTINGS_FILENAME, false);
                s.Serialize(w, currentSettings);
                w.Close();
            }
            catch (Exception e)
            {
                MessageBox.Show("Serialization error:  " + e.Message);
                return false;
            }

            return true;
        }


        /// <summary>
        /// Copies the loaded settings onto the form; with no settings loaded, the menu checks, the
        /// combo box and the grid keep their current state.
        /// </summary>
        private void ApplySettingsToForm()
        {
            if (currentSettings == null) // there are no saved settings to apply
                return;

            // The three menu checks mirror the three search flags stored in the settings.
            applySearchAsFilterToolStripMenuItem.Checked = currentSettings.ApplySearchAsFilter;
            applySearchesToAllDataSetsToolStripMenuItem.Checked = currentSettings.ApplySearchesToAllDataSets;
            autosaveSearchesToFiltersToolStripMenuItem.Checked = currentSettings.SaveSearchAsFilter;

            // default the dropdown to Not Specified and set the gridview to -99
            if (currentSettings.UtcOffset == -99)
            {
                UtcComboBox_.SelectedIndex = 0;
            }
            else
            {
                // Scans the combo items for the one whose text parses to the saved offset; for
                // example, a saved offset of 5 selects the item whose text is "5". If no item
                // matches, the selection is left as it was.
                int index = 0;
                foreach (object obj in UtcComboBox_.Items)
                {
                    if (int.Parse(obj.ToString()) == currentSettings.UtcOffset)
                    {
                        this.UtcComboBox_.SelectedIndex = index;
                        break;
                    }
                    index += 1;
                }
            }

            // The offset is copied to the web grid even when it is -99, so LoadDatabase keeps
            // warning about local-time columns until an offset is chosen.
            WebHistoryDataGridView.utcoffset.UtcOffset = currentSettings.UtcOffset;
        }


        /// <summary>
        /// Runs on every change to the scan log text and rescans all lines each time; the Contains
        /// check keeps each path only once, and only paths that exist on disk are recorded.
        /// </summary>
        public void UpdateGridviewFromLiveScan(object sender, EventArgs e)
        {
            string searchFor = "Saving command results to";
            foreach (string line in scanWindow.ProgressWindowLog.Lines)
            {
                int index = line.IndexOf(searchFor);
                if (index >= 0)
                {
                    // Skips the marker and the two characters after it, and the Substring length
                    // drops the line's last two characters. Example: with the 25-character marker
                    // at position 0, index becomes 27, and a 40-character line yields
                    // Substring(27, 11).
                    index += searchFor.Length + 2;
                    string filename = line.Substring(index, line.Length - index - 2);
                    if (File.Exists(filename) && !scanResultFiles.Contains(filename))
                        scanResultFiles.Add(filename);
                }
            }
        }

        /// <summary>
        /// The list is reset and the log handler and finish callback are attached before
        /// ShowDialog, because ShowDialog does not return until the scan window closes.
        /// </summary>
        void StartScan()
        {
            scanResultFiles = new ArrayList();
            scanWindow = new ScanWindow();
            scanWindow.ProgressWindowLog.TextChanged += new EventHandler(UpdateGridviewFromLiveScan);
            scanWindow.ScanFinished = new ScanWindow.ScanFinishedNotificationDelegate(ScanFinished);
            scanWindow.ShowDialog();
        }

        void ScanFinished()
        {
            // Every collected path goes through ProcessFiles first, including the system audit
            // file.
            ProcessFiles((string[])scanResultFiles.ToArray(typeof(string)));

            LoadSystemAudit();

            // The system audit file is removed from the list here, so it is not passed to
            // LoadDatabases with the other results.
            if (!string.IsNullOrEmpty(strSysAuditFile) && scanResultFiles.Contains(strSysAuditFile))
                scanResultFiles.Remove(strSysAuditFile);

            // Passes true as LoadDatabases' second argument, then clears the list so the next scan
            // starts empty.
            LoadDatabases((string[])scanResultFiles.ToArray(typeof(string)), true);
            scanResultFiles.Clear();
        }

        /// <summary>
        /// An empty field list passes. Otherwise the first column missing from the grid is named in
        /// a message and the result is false.
        /// </summary>
        private bool IsValidFilter(PagingDataGridView dgv, FilterWindow.MWHFilter filter)
        {
            foreach (string field in filter.fieldNameArray)
            {
                if (!dgv.Columns.Contains(field))
                {
                    MessageBox.Show("The filter '" + filter.filterName + "' cannot be applied to this dataset, because it does not contain the column '" + field + "' which this filter requires.");
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Does nothing when the filter file does not exist, and in that case the dropdowns are not
        /// refreshed either. Each stored filter is applied at most once, in file order, when any
        /// name in filterNames equals its name after " (chain)" is removed; for example, "Recent
        /// (chain)" selects the stored filter "Recent".
        /// </summary>
        private void FilterDoneCallback(string[] filterNames)
        {
            if (File.Exists(FilterWindow.MWH_FILTER_FILENAME))
            {
                XmlSerializer s;
                FilterWindow.MWHFilters filters = null;

                try
                { s = new XmlSerializer(typeof(FilterWindow.MWHFilters)); }
                catch (Exception ex)
                {
                    MessageBox.Show("Failed to instantiate XML serializer from the given class.\n\n" + ex.Message);
                    return;
                }

                FileStream fs;
                try
                { fs = new FileStream(FilterWindow.MWH_FILTER_FILENAME, FileMode.Open); }
                catch (Exception e)
                {
                    MessageBox.Show("File read error:  " + e.Message);
                    return;
                }

                try
                { filters = (FilterWindow.MWHFilters)s.Deserialize(fs); }
                catch (Exception e)
                {
                    fs.Close();
                    MessageBox.Show("Deserialization error:  " + e.Message);
                    return;
                }
                fs.Close();

                // Deserialize can yield null for the root object, and the loop below needs a
                // filter list.
                if (filters == null)
                    return;

                foreach (FilterWindow.MWHFilter filter in filters.filters)
                {
                    bool b = false;
                    foreach (string filterName in filterNames)
                    {
                        if (filterName.Replace(" (chain)", "") == filter.filterName)
                        {
                            b = true;
                            break;
                        }
                    }

                    // The target grid is chosen by the historyItem string; a filter naming none of
                    // the four grids is skipped without a message.
                    if (b)
                    {
                        try
                        {
                            if (filter.historyItem == "WebHistoryDataGridView")
                            {
                                // XmlFilterToSqlClause turns the stored filter into the clause the
                                // grid applies, and the web navigator is refreshed afterwards so
                                // its paging matches.
                                string webfilter = XmlFilterToSqlClause(filter);

                                WebHistoryDataGridView.ApplyFilter(webfilter);

                                UpdateWhNavigator();
                            }
                            else if (filter.historyItem == "CookieHistoryDataGridView")
                            {
                                string cookiefilter = XmlFilterToSqlClause(filter);

                                CookieHistoryDataGridView.ApplyFilter(cookiefilter);

                                UpdateChNavigator();
                            }
                            else if (filter.historyItem == "FileDownloadHistoryDataGridView")
                            {
                                string downloadfilter = XmlFilterToSqlClause(filter);

                                FileDownloadHistoryDataGridView.ApplyFilter(downloadfilter);

                                UpdateDhNavigator();
                            }
                            else if (filter.historyItem == "FormHistoryDataGridView")
                            {
                                string formfilter = XmlFilterToSqlClause(filter);

                                FormHistoryDataGridView.ApplyFilter(formfilter);

                                UpdateFhNavigator();
                            }
                        }
                        catch (Exception e)
                        {
                            // A failing filter is reported, and the loop carries on with the
                            // remaining stored filters.
                            MessageBox.Show("Failed to apply filter '" + filter.filterName + "':  " + e.Message);
                        }
                    }
                }

                // Once every filter has been handled, the status strip and all four quick-filter
                // dropdowns are refreshed, including grids that no filter touched.
                UpdateStatusStripLabel();

                PopulateMyFiltersDropDown(WebHistoryDataGridView, WHQuickFilterDropDown);
                PopulateMyFiltersDropDown(CookieHistoryDataGridView, CHQuickFilterDropDown);
                PopulateMyFiltersDropDown(FileDownloadHistoryDataGridView, DHQuickFilterDropDown);
                PopulateMyFiltersDropDown(FormHistoryDataGridView, FHQuickFilterDropDown);
            }
        }
    }
}
