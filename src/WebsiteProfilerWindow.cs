/*
 * Builds a per-domain profile window over SQLite browser-artifact databases: a dropdown lists
 * every host found in URL history, and picking or typing one fills labels, text boxes, list views
 * and a rotating thumbnail with that host's visits, cookies, downloads and form entries. The
 * constructor stores the four database paths and fills the dropdown, and the two filter checkboxes
 * rebuild the dropdown from either the thumbnail rows or the artifact sources.
 * CreateWebsiteProfile is the central path: it strips the " [n]" suffix, resolves the host, resets
 * the UI and then calls one query helper per data source. The thumbnail fields are shared between
 * CreateWebsiteProfile, LoadThumbnail and the timer tick, which advances one image every interval.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace WebHistorian
{
    public class WebsiteProfilerWindow : Form
    {
        /// <summary>
        /// Host-to-URL-count cache for the unfiltered dropdown; it is queried only while empty, so
        /// the history database is read once per window unless it yielded no hosts.
        /// </summary>
        private SortedDictionary<string, decimal> allDomainsSorted;
        private string WebHistoryDbPath = "";
        /// <summary>
        /// Cookie, download and form paths may be empty; each artifact helper returns without
        /// adding items when its path is null or empty, so that source simply contributes nothing.
        /// </summary>
        private string CookieHistoryDbPath = "";
        private string FileDownloadHistoryDbPath = "";
        private string FormHistoryDbPath = "";
        /// <summary>
        /// Zero-based position of the thumbnail now shown; the timer tick loads the next one from
        /// here.
        /// </summary>
        private int currentThumbImageIndex = 0;
        /// <summary>
        /// Despite the name this holds the count of distinct thumbnails for lastDomain, not the
        /// last index; valid indexes run from 0 to this value minus one, and 0 disables
        /// LoadThumbnail.
        /// </summary>
        private int maxThumbImageIndex = 0;
        /// <summary>
        /// Host of the current profile, kept so the timer tick, which has no domain argument,
        /// rotates the images of the right site.
        /// </summary>
        private string lastDomain = "";

        private System.ComponentModel.IContainer components;
        private PictureBox WebsiteThumbnail;
        private Label DomainNameLabel;
        private Label TotalVisitsLabel;
        private Label VisitorsLabel;
        private Label LastVisitedLabel;
        private TextBox PageTitlesTextbox;
        private Label label1;
        private Label label2;
        private TextBox ReferrersTextbox;
        private Label label3;
        private TextBox VisitTypesTextbox;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label BookmarkLabel;
        private Label BrowsersUsedLabel;
        private ComboBox DomainsDropdown;
        private Label label7;
        private Label ThumbCaption;
        /// <summary>
        /// Fires every 3000 ms once enabled by CreateWebsiteProfile, which does so only when a
        /// domain has two or more thumbnails.
        /// </summary>
        private System.Windows.Forms.Timer ThumbRotatorTimer;
        private ListView CookiesListview;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private ListView DownloadedFilesListview;
        private ColumnHeader columnHeader5;
        private ColumnHeader columnHeader6;
        private ColumnHeader columnHeader7;
        private ColumnHeader columnHeader8;
        private ListView FormsListview;
        private ColumnHeader columnHeader9;
        private ColumnHeader columnHeader10;
        private ColumnHeader columnHeader11;
        private ColumnHeader columnHeader12;
        private CheckBox DomainFilterAtLeastOneArtifact;
        private Label label8;
        private CheckBox DomainFilterHasThumbnail;

        /// <summary>
        /// Disposes the designer container, which owns the rotation timer, when disposing is true;
        /// base.Dispose then releases the form and its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) { components.Dispose(); }
            base.Dispose(disposing);
        }

        // -------------------------------------------------------

        public WebsiteProfilerWindow(string w, string c, string d, string f)
        {
            // Must run first: PopulateDomainListDropdown below writes into DomainsDropdown, which
            // is only created here.
            InitializeComponent();

            WebHistoryDbPath = w;
            CookieHistoryDbPath = c;
            FileDownloadHistoryDbPath = d;
            FormHistoryDbPath = f;

            // Paths must be assigned before this call because the domain query reads
            // WebHistoryDbPath.
            PopulateDomainListDropdown();
        }

        //------------------------------------------------------
        // Event handlers and utility functions
        //------------------------------------------------------

        private void PopulateDomainListDropdown()
        {
            // Items are cleared first so a filtered list shown earlier is replaced, not appended
            // to.
            DomainsDropdown.Items.Clear();

            if (allDomainsSorted == null) { allDomainsSorted = new SortedDictionary<string, decimal>(); }
            if (allDomainsSorted.Count == 0)
            {
                // The min and max arguments are passed as 0 and are not read by the query method.
                GetUniqueDomainFrequences(ref allDomainsSorted, 0, 0);
            }

            foreach (KeyValuePair<string, decimal> kvp in allDomainsSorted)
            {
                // Each entry reads "host [count]", for example "example.com [5]";
                // CreateWebsiteProfile and the artifact filter strip everything from the bracket
                // on to get the host back.
                DomainsDropdown.Items.Add(kvp.Key + " [" + kvp.Value.ToString() + "]");
            }
        }

        /// <summary>
        /// Handles both directions of the checkbox: unchecking restores the full list, checking
        /// narrows the dropdown to hosts that have at least one cookie, download or form row.
        /// </summary>
        private void DomainFilterAtLeastOneArtifact_CheckedChanged(object sender, EventArgs e)
        {
            //
            // Reset the domains dropdown to full list if filter is not checked
            //

            if (!DomainFilterAtLeastOneArtifact.Checked)
            {
                PopulateDomainListDropdown();
                // Re-applies the thumbnail filter if it is still on, so unchecking one filter does
                // not silently drop the other; the call cannot loop because the thumbnail handler
                // only calls back here when its own box is unchecked.
                if (DomainFilterHasThumbnail.Checked) { DomainFilterHasThumbnail_CheckedChanged(sender, e); }
                return;
            }

            //
            // Filter the domains dropdown if the filter is checked
            //

            SortedDictionary<string, decimal> filteredList = new SortedDictionary<string, decimal>();
            // The artifact filter walks the entries currently in DomainsDropdown, so with the
            // thumbnail filter already applied only thumbnail hosts are checked, and every host
            // costs three database queries.
            int totalItems = GetFilteredDomainList("artifact", ref filteredList, 0, 0);

            // When no host qualifies the dropdown keeps its current entries.
            if (totalItems <= 0) { return; }

            DomainsDropdown.Items.Clear();
            foreach (KeyValuePair<string, decimal> kvp in filteredList)
            {
                // The bracketed number here is the artifact total, not the URL count shown in the
                // unfiltered list.
                DomainsDropdown.Items.Add(kvp.Key + " [" + kvp.Value.ToString() + "]");
            }
            filteredList.Clear();
        }

        /// <summary>
        /// Mirrors the artifact handler but pivots on thumbnail rows; unlike that filter it queries
        /// the database directly and ignores what the dropdown currently shows.
        /// </summary>
        private void DomainFilterHasThumbnail_CheckedChanged(object sender, EventArgs e)
        {
            //
            // Reset the domains dropdown to full list if filter is not checked
            //

            if (!DomainFilterHasThumbnail.Checked)
            {
                PopulateDomainListDropdown();
                // Keeps the artifact filter applied when only the thumbnail box is cleared; the
                // artifact filter then runs over the freshly restored full list.
                if (DomainFilterAtLeastOneArtifact.Checked) { DomainFilterAtLeastOneArtifact_CheckedChanged(sender, e); }
                return;
            }

            //
            // Filter the domains dropdown if the filter is checked
            //

            SortedDictionary<string, decimal> filteredList = new SortedDictionary<string, decimal>();
            int totalItems = GetFilteredDomainList("thumbnail", ref filteredList, 0, 0);

            // If the data set has no thumbnails, GetFilteredDomainList has already shown a message
            // and returned 0, and the dropdown stays as it was.
            if (totalItems <= 0) { return; }

            DomainsDropdown.Items.Clear();
            foreach (KeyValuePair<string, decimal> kvp in filteredList)
            {
                // The bracketed number is the count of distinct thumbnailed URLs for that host.
                DomainsDropdown.Items.Add(kvp.Key + " [" + kvp.Value.ToString() + "]");
            }
        }

        private void DomainsDropdown_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Selection can become null while the item list is cleared and refilled, so the
            // profile is only built for a real item.
            if (DomainsDropdown.SelectedItem == null) { return; }
            CreateWebsiteProfile((string)DomainsDropdown.SelectedItem);
        }

        private void DomainsDropdown_KeyUp(object sender, KeyEventArgs e)
        {
            // Return builds a profile from typed text, which need not be an existing entry; empty
            // text is ignored.
            if (e.KeyCode == Keys.Return) { if (DomainsDropdown.Text == "") { return; } CreateWebsiteProfile(DomainsDropdown.Text); }
        }

        /// <summary>
        /// Rebuilds every profile control for one host; the UI reset must come before the queries,
        /// because list views are appended to and the visit-types box is built by concatenation.
        /// </summary>
        private void CreateWebsiteProfile(string domain)
        {
            if (string.IsNullOrEmpty(domain)) { return; }

            // Hack to remove artifact counts after domain name
            if (domain.IndexOf("[") >= 0) { domain = domain.Remove(domain.IndexOf("[")).Trim(); }
            // A value such as " [3]" becomes empty after stripping, so it is rejected here before
            // parsing.
            if (string.IsNullOrEmpty(domain)) { return; }

            string rawUrl = domain;
            // rawUrl keeps the typed text while domain is overwritten with the parsed host; when
            // parsing fails the previous profile stays partly cleared only after this point, so
            // nothing has been reset yet.
            if (!CommonFunctions.ParseHostFromUrl(rawUrl, ref domain)) { return; }

            // web history data results
            ArrayList visitDates = new ArrayList();
            ArrayList visitors = new ArrayList();
            ArrayList browsers = new ArrayList();
            ArrayList pageTitles = new ArrayList();
            ArrayList referrers = new ArrayList();
            SortedDictionary<DateTime, string> bookmarkDateUrls = new SortedDictionary<DateTime, string>();
            Dictionary<string, int> visitTypes = new Dictionary<string, int>();

            // reset UI values
            DomainNameLabel.Text = "";
            TotalVisitsLabel.Text = "";
            PageTitlesTextbox.Clear();
            ReferrersTextbox.Clear();
            VisitTypesTextbox.Clear();

            // Reset ListViews
            CookiesListview.Items.Clear();
            DownloadedFilesListview.Items.Clear();
            FormsListview.Items.Clear();

            // Populate data structures
            GetUrlHistoryArtifacts(domain, ref visitDates, ref visitors, ref browsers, ref pageTitles, ref referrers, ref bookmarkDateUrls, ref visitTypes);

            // Visitors and browsers are already deduplicated by GetUrlHistoryArtifacts; these
            // labels are overwritten rather than cleared above.
            VisitorsLabel.Text = "User accounts:  " + string.Join(",", (string[])visitors.ToArray(typeof(string)));
            BrowsersUsedLabel.Text = "Browsers used:  " + string.Join(",", (string[])browsers.ToArray(typeof(string)));

            // Last visited on
            DateTime last = DateTime.MinValue;
            // Dates arrive as strings; each is parsed and the latest wins, and unparseable strings
            // are skipped, so all-invalid input shows "(never)".
            foreach (string item in (string[])visitDates.ToArray(typeof(string)))
            {
                DateTime temp;
                if (DateTime.TryParse(item, out temp) && temp > last) { last = temp; }
            }
            if (last != DateTime.MinValue) { LastVisitedLabel.Text = "Last visited on:  " + last.ToShortDateString(); }
            else { LastVisitedLabel.Text = "Last visited on:  (never)"; }

            // Last bookmarked Date
            DateTime BookmarkDate = DateTime.MinValue;
            string BookmarkUrl = "";
            // The sorted dictionary yields ascending dates, so the last entry wins; the comparison
            // with the running maximum gives the same result in any order.
            foreach (KeyValuePair<DateTime, string> kvp in bookmarkDateUrls)
            {
                if (kvp.Key > BookmarkDate) { BookmarkUrl = kvp.Value; BookmarkDate = kvp.Key; }
            }
            if (BookmarkDate != DateTime.MinValue) { BookmarkLabel.Text = "Last bookmarked:  " + BookmarkDate.ToShortDateString() + " (" + BookmarkUrl + ")"; }
            else { BookmarkLabel.Text = "Last bookmarked:  (never)"; }

            // Reset thumbnail rotation, repopulate it, and start rotation if needed
            ThumbRotatorTimer.Enabled = false;
            WebsiteThumbnail.Image = WebsiteThumbnail.InitialImage;
            ThumbCaption.Text = "";
            ThumbCaption.Visible = false;

            // lastDomain and maxThumbImageIndex must both be set before LoadThumbnail and before
            // the timer runs, since LoadThumbnail returns at once when the count is 0 and wraps
            // indexes by it.
            lastDomain = domain;
            maxThumbImageIndex = GetMaxThumbnailIndex(domain);
            if (maxThumbImageIndex > 0)
            {
                // With exactly one thumbnail it is shown once and never rotated.
                if (maxThumbImageIndex > 1) { ThumbRotatorTimer.Enabled = true; }
                LoadThumbnail(0, domain);
            }

            // Updating UI titles
            PageTitlesTextbox.Text = string.Join("\r\n", (string[])pageTitles.ToArray(typeof(string)));
            ReferrersTextbox.Text = string.Join("\r\n", (string[])referrers.ToArray(typeof(string)));
            foreach (KeyValuePair<string, int> kvp in visitTypes)
            {
                // Each visit type becomes one line such as "X-3" for a type seen in three history
                // rows.
                VisitTypesTextbox.Text += kvp.Key + "-" + kvp.Value.ToString() + "\r\n";
            }

            //
            // Processing other data sources
            //

            // Cookies
            ArrayList listviewItems = new ArrayList();
            // Each helper fills a fresh ArrayList of ListViewItems; a new list is created per
            // source so items are never shared between two list views.
            GetCookieHistoryArtifacts(domain, ref listviewItems);
            if (listviewItems.Count > 0)
            {
                ListViewItem[] items = (ListViewItem[])listviewItems.ToArray(typeof(ListViewItem));
                foreach (ListViewItem item in items) { CookiesListview.Items.Add(item); }
            }

            // File Downloads
            listviewItems = new ArrayList();
            GetFileDownloadHistoryArtifacts(domain, ref listviewItems);
            if (listviewItems.Count > 0)
            {
                ListViewItem[] items = (ListViewItem[])listviewItems.ToArray(typeof(ListViewItem));
                foreach (ListViewItem item in items) { DownloadedFilesListview.Items.Add(item); }
            }

            // Forms Data
            listviewItems = new ArrayList();
            GetFormHistoryArtifacts(domain, ref listviewItems);
            if (listviewItems.Count > 0)
            {
                ListViewItem[] items = (ListViewItem[])listviewItems.ToArray(typeof(ListViewItem));
                foreach (ListViewItem item in items) { FormsListview.Items.Add(item); }
            }

            CookiesListview.Refresh();
            DownloadedFilesListview.Refresh();
            FormsListview.Refresh();

            // Update site profile values for links and error checking
            int listviewItemsTotal = CookiesListview.Items.Count + DownloadedFilesListview.Items.Count + FormsListview.Items.Count;
            // The "no data" check counts history rows and artifact items only; thumbnails do not
            // count, and on this path the domain and total labels stay blank.
            if (visitDates.Count == 0 && listviewItemsTotal == 0)
            {
                MessageBox.Show("Could not find any data for the domain '" + domain + "'");
                return;
            }

            DomainNameLabel.Text = domain;
            // The total counts list view rows only, not history visits; a saved login counts twice
            // because the form helper emits a username row and a password row.
            TotalVisitsLabel.Text = "Total artifacts:  " + listviewItemsTotal.ToString();
        }

        // Get the list of unique domains with their URL frequencies
        private int GetUniqueDomainFrequences(ref SortedDictionary<string, decimal> results, int min, int max)
        {
            // A new explorer is created per call; none of the helpers keep a connection object
            // between calls.
            SqliteDbExplorer dbExplorer = new SqliteDbExplorer(WebHistoryDbPath, null);

            DataTable data = dbExplorer.GetDataTable("SELECT URL,COUNT(URL) as total FROM UrlHistoryItem GROUP BY URL");
            foreach (DataRow row in data.Rows)
            {
                string host = null;
                if (CommonFunctions.ParseHostFromUrl(row["URL"].ToString(), ref host))
                {
                    // The double cast unboxes the COUNT value as long before widening to decimal;
                    // a value boxed as any other type would throw InvalidCastException.
                    if (results.ContainsKey(host)) { results[host] += (decimal)(long)row["total"]; }
                    else { results.Add(host, (decimal)(long)row["total"]); }
                }
            }
            // Returns the number of hosts in results, including any entries the caller already
            // had.
            return results.Count;
        }

        // Get the list of unique domains filtered by a set of filters
        private int GetFilteredDomainList(string filter, ref SortedDictionary<string, decimal> results, int min, int max)
        {
            //
            // Filter using Thumbnails as a pivot
            //

            if(filter == "thumbnail")
            {
                SqliteDbExplorer thumb = new SqliteDbExplorer(WebHistoryDbPath, null);

                // A history table without a Thumbnail column makes this filter impossible, so the
                // user is told and 0 is returned, which the caller treats as "leave the list
                // alone".
                if (!thumb.PrimaryTableHasColumn("Thumbnail")) { MessageBox.Show("There are no thumbnails in this data set."); return 0; }

                DataTable tdata = thumb.GetDataTable("SELECT DISTINCT URL FROM UrlHistoryItem WHERE Thumbnail != ''");
                foreach (DataRow row in tdata.Rows)
                {
                    string host = null;
                    if (CommonFunctions.ParseHostFromUrl((string)row["URL"], ref host))
                    {
                        // Each distinct thumbnailed URL adds 1 to its host, so three such URLs on
                        // one host give 3.
                        if (results.ContainsKey(host)) { results[host]++; }
                        else { results.Add(host, 1); }
                    }
                }
            }

            //
            // Filter using sum total of other artifacts as a pivot
            //

            else if(filter == "artifact")
            {
                foreach (object key in DomainsDropdown.Items)
                {
                    string domain = (string)key;

                    // Hack to remove artifact counts after domain name
                    if (domain.IndexOf("[") >= 0) { domain = domain.Remove(domain.IndexOf("[")).Trim(); }
                    // An entry that is only a bracketed count strips to empty and is skipped.
                    if (string.IsNullOrEmpty(domain)) { continue; }

                    string rawUrl = domain;
                    if (CommonFunctions.ParseHostFromUrl(rawUrl, ref domain))
                    {
                        // ====================================== ARTIFACTS ============================
                        ArrayList ckData = new ArrayList();
                        ArrayList fdData = new ArrayList();
                        ArrayList fmData = new ArrayList();
                        GetCookieHistoryArtifacts(domain, ref ckData);
                        GetFileDownloadHistoryArtifacts(domain, ref fdData);
                        GetFormHistoryArtifacts(domain, ref fmData);
                        // =============================================================================

                        int count = ckData.Count + fdData.Count + fmData.Count;
                        if (count > 0)
                        {
                            // Duplicate hosts in the dropdown, possible when two entries parse to
                            // one host, add their counts together.
                            if (results.ContainsKey(domain)) { results[domain] += count; }
                            else { results.Add(domain, count); }
                        }
                    }
                }
            }
            return results.Count;
        }

        //----------------------------------------------------------------
        // Thumbnail and web history functions
        //----------------------------------------------------------------

        private void ThumbRotatorTimer_Tick(object sender, EventArgs e)
        {
            // Passes the next index without checking the bound; LoadThumbnail wraps it back to 0
            // past the last image.
            LoadThumbnail(currentThumbImageIndex + 1, lastDomain);
        }

        /// <summary>
        /// Counts distinct non-empty thumbnail values on URLs whose text contains the domain
        /// anywhere, so a host that is a substring of another host also matches those URLs.
        /// </summary>
        private int GetMaxThumbnailIndex(string domain)
        {
            SqliteDbExplorer dbExp = new SqliteDbExplorer(WebHistoryDbPath, null);
            if (!dbExp.PrimaryTableHasColumn("Thumbnail")) { return 0; }

            // Doubling single quotes keeps a quote in the domain from ending the SQL string
            // literal early.
            string safeDomain = domain.Replace("'", "''");
            string sql = "SELECT COUNT(DISTINCT Thumbnail) as total FROM UrlHistoryItem WHERE URL LIKE '%" + safeDomain + "%' AND Thumbnail != ''";

            DataTable data = dbExp.GetDataTable(sql);
            // COUNT always returns one row; any other shape is treated as no thumbnails.
            if (data.Rows.Count != 1) { return 0; }
            DataRow row = data.Rows[0];

            return int.Parse(row["total"].ToString());
        }

        /// <summary>
        /// Fetches the index-th distinct thumbnail for the domain, decodes it from a base64 JPEG
        /// data URI and swaps it into the picture box, updating the caption and
        /// currentThumbImageIndex.
        /// </summary>
        private void LoadThumbnail(int index, string domain)
        {
            SqliteDbExplorer dbExp = new SqliteDbExplorer(WebHistoryDbPath, null);
            if (!dbExp.PrimaryTableHasColumn("Thumbnail") || maxThumbImageIndex == 0) { return; }

            // Wraps the rotation: with 3 thumbnails, a tick at index 2 asks for 3, which becomes
            // 0.
            if (index > (maxThumbImageIndex - 1)) { index = 0; }

            string safeDomain = domain.Replace("'", "''");
            // The LIMIT offset,count form picks the index-th distinct Thumbnail, the same values
            // that GetMaxThumbnailIndex counts.
            string sql = "SELECT DISTINCT Thumbnail FROM UrlHistoryItem WHERE URL LIKE '%" + safeDomain + "%' AND Thumbnail != '' LIMIT " + index + ",1";

            DataTable data = dbExp.GetDataTable(sql);
            // If the row is gone, for example because the data changed, the current image and
            // index stay as they are.
            if (data.Rows.Count != 1) { return; }
            DataRow row = data.Rows[0];

            byte[] bytes = null;
            MemoryStream stream = null;
            Image bitmap = null;
            try
            {
                // get raw data
                string u = row["Thumbnail"].ToString();
                // The check covers the 23-character prefix exactly; a non-JPEG value returns with
                // the image and index unchanged, and a value shorter than 23 characters throws,
                // which the catch below absorbs.
                if (u.Substring(0, 23) != "data:image/jpeg;base64,") { return; }
                // Everything after the prefix is the base64 payload.
                string s = u.Substring(23, u.Length - 23);
                bytes = Convert.FromBase64String(s);

                // create stream, bitmap and add raw data to it.
                stream = new MemoryStream(bytes);
                // The decoded image is copied, so the copy no longer needs the stream.
                using (Image decoded = Image.FromStream(stream)) { bitmap = new Bitmap(decoded); }
                // Any failure in decoding or image creation lands in the empty catch with bitmap
                // still null, so the picture box is then cleared rather than keeping the old
                // image.
                stream.Close();
            }
            catch (Exception) { }

            currentThumbImageIndex = index;
            Image shown = WebsiteThumbnail.Image;
            WebsiteThumbnail.Image = bitmap;
            // The replaced image is disposed so rotation does not accumulate bitmaps, but the
            // designer's InitialImage is kept because CreateWebsiteProfile reassigns it on every
            // new profile.
            if (shown != null && shown != WebsiteThumbnail.InitialImage) { shown.Dispose(); }
            WebsiteThumbnail.Refresh();
            ThumbCaption.Visible = true;
            // The caption shows a one-based position, for example index 0 of 4 reads "1 of 4".
            ThumbCaption.Text = "Showing thumbnail " + (index + 1).ToString() + " of " + maxThumbImageIndex.ToString();
        }

        /// <summary>
        /// Collects one domain's history rows into the caller's containers; every column is
        /// optional and checked with Columns.Contains, so a history table missing a column just
        /// leaves that container empty.
        /// </summary>
        private void GetUrlHistoryArtifacts(string domain, ref ArrayList visitDates, ref ArrayList visitors, ref ArrayList browsers, ref ArrayList pageTitles, ref ArrayList referrers, ref SortedDictionary<DateTime, string> bookmarkDateUrls, ref Dictionary<string, int> visitTypes)
        {
            SqliteDbExplorer dbExplorer = new SqliteDbExplorer(WebHistoryDbPath, null);

            string safeDomain = domain.Replace("'", "''");
            // SELECT * is used because the set of present columns varies between data sets; the
            // LIKE pattern matches the domain anywhere in the URL.
            string sql = "SELECT * FROM UrlHistoryItem WHERE URL LIKE '%" + safeDomain + "%'";

            DataTable data = dbExplorer.GetDataTable(sql);
            foreach (DataRow row in data.Rows)
            {
                // ArrayList.Contains is a linear scan, so deduplication grows with the square of
                // the distinct values.
                if (data.Columns.Contains("LastVisitDate") && row["LastVisitDate"] != DBNull.Value && !visitDates.Contains(row["LastVisitDate"].ToString())) { visitDates.Add(row["LastVisitDate"].ToString()); }
                if (data.Columns.Contains("UserName") && row["UserName"] != DBNull.Value && !visitors.Contains(row["UserName"].ToString())) { visitors.Add(row["UserName"].ToString()); }
                if (data.Columns.Contains("BrowserName") && row["BrowserName"] != DBNull.Value && !browsers.Contains(row["BrowserName"].ToString())) { browsers.Add(row["BrowserName"].ToString()); }
                if (data.Columns.Contains("PageTitle") && row["PageTitle"] != DBNull.Value && !pageTitles.Contains(row["PageTitle"].ToString())) { pageTitles.Add(row["PageTitle"].ToString()); }
                if (data.Columns.Contains("VisitFrom") && row["VisitFrom"] != DBNull.Value && !referrers.Contains(row["VisitFrom"].ToString())) { referrers.Add(row["VisitFrom"].ToString()); }

                if (data.Columns.Contains("FirstBookmarkDate") && row["FirstBookmarkDate"] != DBNull.Value && row["FirstBookmarkDate"].ToString() != "")
                {
                    DateTime bdate;
                    // Only the first URL seen for a given parsed bookmark date is kept; later rows
                    // with the same date are dropped because the date is the dictionary key.
                    if (DateTime.TryParse(row["FirstBookmarkDate"].ToString(), out bdate) && !bookmarkDateUrls.ContainsKey(bdate)) { bookmarkDateUrls.Add(bdate, row["URL"].ToString()); }
                }
                if (data.Columns.Contains("VisitType") && row["VisitType"] != DBNull.Value && row["VisitType"].ToString() != "")
                {
                    // Counts history rows per visit type string; empty strings and nulls are not
                    // counted.
                    if (visitTypes.ContainsKey(row["VisitType"].ToString())) { visitTypes[row["VisitType"].ToString()]++; }
                    else { visitTypes.Add(row["VisitType"].ToString(), 1); }
                }
            }
        }

        //--------------------------------------------
        // Data source artifact functions
        //--------------------------------------------

        /**
         * Retrieves the cookies matching the domain
         */
        private void GetCookieHistoryArtifacts(string domain, ref ArrayList cookieListviewItems)
        {
            // Builds one item per matching cookie with columns path, name, value and creation
            // date.
            if (string.IsNullOrEmpty(CookieHistoryDbPath)) { return; }  // no cookies db

            SqliteDbExplorer dbExplorer = new SqliteDbExplorer(CookieHistoryDbPath, null);

            string safeDomain = domain.Replace("'", "''");
            string sql = "SELECT * FROM CookieHistoryItem WHERE ";
            ArrayList whereStatements = new ArrayList();

            // The WHERE clause is assembled only from columns that exist, joined with OR, so a
            // cookie matches on either path or host.
            if (dbExplorer.PrimaryTableHasColumn("CookiePath")) { whereStatements.Add("CookiePath LIKE '%" + safeDomain + "%'"); }
            if (dbExplorer.PrimaryTableHasColumn("HostName")) { whereStatements.Add("HostName LIKE '%" + safeDomain + "%'"); }

            // With neither column present the clause is "WHERE 1", which selects every cookie row.
            if (whereStatements.Count == 0) { sql += "1"; }
            else { sql += string.Join(" OR ", (string[])whereStatements.ToArray(typeof(string))); }

            DataTable data = dbExplorer.GetDataTable(sql);
            foreach (DataRow row in data.Rows)
            {
                string path = "";
                if (data.Columns.Contains("CookiePath") && row["CookiePath"] != DBNull.Value) { path = row["CookiePath"].ToString(); }

                string name = "";
                if (data.Columns.Contains("CookieName") && row["CookieName"] != DBNull.Value) { name = row["CookieName"].ToString(); }

                string value = "";
                if (data.Columns.Contains("CookieValue") && row["CookieValue"] != DBNull.Value) { value = row["CookieValue"].ToString(); }

                string cdate = "";
                DateTime temp;
                // The creation date is shown only if it parses; otherwise the cell stays empty.
                if (data.Columns.Contains("CreationDate") && row["CreationDate"] != DBNull.Value && DateTime.TryParse(row["CreationDate"].ToString(), out temp)) { cdate = temp.ToShortDateString(); }

                ListViewItem item = new ListViewItem(new string[] { path, name, value, cdate });
                cookieListviewItems.Add(item);
            }
        }

        /**
         * Retrieves the files downloaded from the domain
         */
        private void GetFileDownloadHistoryArtifacts(string domain, ref ArrayList FdListviewItems)
        {
            // Builds one item per download with columns name, target directory, bytes and date.
            if (string.IsNullOrEmpty(FileDownloadHistoryDbPath)) { return; } // no file downloads db

            SqliteDbExplorer dbExplorer = new SqliteDbExplorer(FileDownloadHistoryDbPath, null);

            string safeDomain = domain.Replace("'", "''");
            string sql = "SELECT * FROM FileDownloadHistoryItem WHERE ";

            // Without a SourceURL column the query returns every row, but the loop below then adds
            // none, since it requires that column.
            if (dbExplorer.PrimaryTableHasColumn("SourceURL")) { sql += "SourceURL LIKE '%" + safeDomain + "%'"; }
            else { sql += "1"; }

            DataTable data = dbExplorer.GetDataTable(sql);
            foreach (DataRow row in data.Rows)
            {
                // The Contains check is an ordinal, case-sensitive match, narrower than SQLite
                // LIKE, which ignores ASCII case; rows differing from the domain only in case are
                // therefore skipped here.
                if (data.Columns.Contains("SourceURL") && row["SourceURL"] != DBNull.Value && row["SourceURL"].ToString().Contains(domain))
                {
                    string name = "";
                    if (data.Columns.Contains("FileName") && row["FileName"] != DBNull.Value) { name = row["FileName"].ToString(); }

                    string path = "";
                    if (data.Columns.Contains("TargetDirectory") && row["TargetDirectory"] != DBNull.Value) { path = row["TargetDirectory"].ToString(); }

                    string bytes = "";
                    if (data.Columns.Contains("BytesDownloaded") && row["BytesDownloaded"] != DBNull.Value) { bytes = row["BytesDownloaded"].ToString(); }
                    // When both values exist the cell reads downloaded over total, for example
                    // "500/1000"; with only a total it stays empty.
                    if (data.Columns.Contains("MaxBytes") && row["MaxBytes"] != DBNull.Value) { string maxBytes = row["MaxBytes"].ToString(); if (bytes != "" && maxBytes != "") { bytes = bytes + "/" + maxBytes; } }

                    string cdate = "";
                    DateTime temp;
                    if (data.Columns.Contains("StartDate") && row["StartDate"] != DBNull.Value && DateTime.TryParse(row["StartDate"].ToString(), out temp)) { cdate = temp.ToShortDateString(); }
                    // LastAccessedDate is used only when StartDate is missing or unparseable.
                    if (data.Columns.Contains("LastAccessedDate") && cdate == "" && row["LastAccessedDate"] != DBNull.Value && DateTime.TryParse(row["LastAccessedDate"].ToString(), out temp)) { cdate = temp.ToShortDateString(); }
                    ListViewItem item = new ListViewItem(new string[] { name, path, bytes, cdate });
                    FdListviewItems.Add(item);
                }
            }
        }

        /**
         * Retrieves the forms data matching the domain
         */
        private void GetFormHistoryArtifacts(string domain, ref ArrayList FormListviewItems)
        {
            // Builds form items with columns type, field name, field value and submit URL; a row
            // may yield one or two items.
            if (string.IsNullOrEmpty(FormHistoryDbPath)) { return; } // no form history db 

            SqliteDbExplorer dbExplorer = new SqliteDbExplorer(FormHistoryDbPath, null);

            string sql = "SELECT * FROM FormHistoryItem WHERE ";
            ArrayList whereStatements = new ArrayList();
            string safeDomain = domain.Replace("'", "''");

            // Host, realm and submit URL are matched with OR, each only if its column exists; none
            // present selects every row.
            if (dbExplorer.PrimaryTableHasColumn("HostName")) { whereStatements.Add("HostName LIKE '%" + safeDomain + "%'"); }
            if (dbExplorer.PrimaryTableHasColumn("HttpRealm")) { whereStatements.Add("HttpRealm LIKE '%" + safeDomain + "%'"); }
            if (dbExplorer.PrimaryTableHasColumn("FormSubmitURL")) { whereStatements.Add("FormSubmitURL LIKE '%" + safeDomain + "%'"); }

            if (whereStatements.Count == 0) { sql += "1"; }
            else { sql += string.Join(" OR ", (string[])whereStatements.ToArray(typeof(string))); }

            DataTable data = dbExplorer.GetDataTable(sql);
            foreach (DataRow row in data.Rows)
            {
                string formsubmitURL = "";
                if (data.Columns.Contains("FormSubmitURL") && row["FormSubmitURL"] != DBNull.Value) { formsubmitURL = row["FormSubmitURL"].ToString(); }

                string formType = "";
                if (data.Columns.Contains("FormType") && row["FormType"] != DBNull.Value) { formType = row["FormType"].ToString(); }

                string formUsernameFieldName = "";
                if (data.Columns.Contains("UsernameFieldName") && row["UsernameFieldName"] != DBNull.Value) { formUsernameFieldName = row["UsernameFieldName"].ToString(); }

                string formPasswordFieldName = "";
                if (data.Columns.Contains("PasswordFieldName") && row["PasswordFieldName"] != DBNull.Value) { formPasswordFieldName = row["PasswordFieldName"].ToString(); }

                string formUsernameFieldValue = "";
                if (data.Columns.Contains("UsernameFieldValue") && row["UsernameFieldValue"] != DBNull.Value) { formUsernameFieldValue = row["UsernameFieldValue"].ToString(); }

                string formEncryptedPassword = "";
                if (data.Columns.Contains("EncryptedPassword") && row["EncryptedPassword"] != DBNull.Value) { formEncryptedPassword = row["EncryptedPassword"].ToString(); }

                string formFieldName = "";
                if (data.Columns.Contains("FormFieldName") && row["FormFieldName"] != DBNull.Value) { formFieldName = row["FormFieldName"].ToString(); }

                string formFieldValue = "";
                if (data.Columns.Contains("FormFieldValue") && row["FormFieldValue"] != DBNull.Value) { formFieldValue = row["FormFieldValue"].ToString(); }
                
                // A non-empty username field name marks a saved login, which is split into a
                // username item and a password item carrying the stored encrypted value as text.
                if (formUsernameFieldName != "")    // UserName auth data type
                {
                    ListViewItem item1 = new ListViewItem(new string[] { formType, formUsernameFieldName, formUsernameFieldValue, formsubmitURL });
                    ListViewItem item2 = new ListViewItem(new string[] { formType, formPasswordFieldName, formEncryptedPassword, formsubmitURL });
                    FormListviewItems.Add(item1);
                    FormListviewItems.Add(item2);
                }
                else  // FormField data type
                {
                    // Any other row is shown as a single form field name and value pair.
                    ListViewItem item = new ListViewItem(new string[] { formType, formFieldName, formFieldValue, formsubmitURL });
                    FormListviewItems.Add(item);
                }
            }
        }

        /// <summary>
        /// Creates and lays out all controls, sets the timer to 3000 ms and wires the dropdown,
        /// checkbox and timer events to the handlers above; the thumbnail's Image and InitialImage
        /// both start as the same resource image, which LoadThumbnail relies on when deciding what
        /// to dispose.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WebsiteProfilerWindow));
            this.WebsiteThumbnail = new PictureBox();
            this.DomainNameLabel = new Label();
            this.TotalVisitsLabel = new Label();
            this.VisitorsLabel = new Label();
            this.LastVisitedLabel = new Label();
            this.PageTitlesTextbox = new TextBox();
            this.label1 = new Label();
            this.label2 = new Label();
            this.ReferrersTextbox = new TextBox();
            this.label3 = new Label();
            this.VisitTypesTextbox = new TextBox();
            this.label4 = new Label();
            this.label5 = new Label();
            this.label6 = new Label();
            this.BookmarkLabel = new Label();
            this.BrowsersUsedLabel = new Label();
            this.DomainsDropdown = new ComboBox();
            this.label7 = new Label();
            this.ThumbCaption = new Label();
            this.ThumbRotatorTimer = new System.Windows.Forms.Timer(this.components);
            this.CookiesListview = new ListView();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.columnHeader3 = new ColumnHeader();
            this.columnHeader4 = new ColumnHeader();
            this.DownloadedFilesListview = new ListView();
            this.columnHeader5 = new ColumnHeader();
            this.columnHeader6 = new ColumnHeader();
            this.columnHeader7 = new ColumnHeader();
            this.columnHeader8 = new ColumnHeader();
            this.FormsListview = new ListView();
            this.columnHeader9 = new ColumnHeader();
            this.columnHeader10 = new ColumnHeader();
            this.columnHeader11 = new ColumnHeader();
            this.columnHeader12 = new ColumnHeader();
            this.DomainFilterAtLeastOneArtifact = new CheckBox();
            this.label8 = new Label();
            this.DomainFilterHasThumbnail = new CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.WebsiteThumbnail)).BeginInit();
            this.SuspendLayout();
            // 
            // WebsiteThumbnail
            // 
            this.WebsiteThumbnail.BorderStyle = BorderStyle.FixedSingle;
            this.WebsiteThumbnail.Image = global::WebHistorian.Properties.Resources.thumb;
            this.WebsiteThumbnail.InitialImage = global::WebHistorian.Properties.Resources.thumb;
            this.WebsiteThumbnail.Location = new Point(39, 50);
            this.WebsiteThumbnail.Name = "WebsiteThumbnail";
            this.WebsiteThumbnail.Size = new Size(220, 126);
            this.WebsiteThumbnail.SizeMode = PictureBoxSizeMode.StretchImage;
            this.WebsiteThumbnail.TabIndex = 0;
            this.WebsiteThumbnail.TabStop = false;
            // 
            // DomainNameLabel
            // 
            this.DomainNameLabel.AutoSize = true;
            this.DomainNameLabel.Font = new Font("Microsoft Sans Serif", 24F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.DomainNameLabel.Location = new Point(265, 47);
            this.DomainNameLabel.Name = "DomainNameLabel";
            this.DomainNameLabel.Size = new Size(0, 37);
            this.DomainNameLabel.TabIndex = 1;
            // 
            // TotalVisitsLabel
            // 
            this.TotalVisitsLabel.AutoSize = true;
            this.TotalVisitsLabel.Location = new Point(269, 84);
            this.TotalVisitsLabel.Name = "TotalVisitsLabel";
            this.TotalVisitsLabel.Size = new Size(74, 13);
            this.TotalVisitsLabel.TabIndex = 2;
            this.TotalVisitsLabel.Text = "Total artifacts:";
            // 
            // VisitorsLabel
            // 
            this.VisitorsLabel.AutoSize = true;
            this.VisitorsLabel.Location = new Point(269, 98);
            this.VisitorsLabel.Margin = new Padding(3, 1, 3, 0);
            this.VisitorsLabel.Name = "VisitorsLabel";
            this.VisitorsLabel.Size = new Size(79, 13);
            this.VisitorsLabel.TabIndex = 3;
            this.VisitorsLabel.Text = "User accounts:";
            // 
            // LastVisitedLabel
            // 
            this.LastVisitedLabel.AutoSize = true;
            this.LastVisitedLabel.Location = new Point(269, 126);
            this.LastVisitedLabel.Margin = new Padding(3, 1, 3, 0);
            this.LastVisitedLabel.Name = "LastVisitedLabel";
            this.LastVisitedLabel.Size = new Size(78, 13);
            this.LastVisitedLabel.TabIndex = 4;
            this.LastVisitedLabel.Text = "Last visited on:";
            // 
            // PageTitlesTextbox
            // 
            this.PageTitlesTextbox.BorderStyle = BorderStyle.FixedSingle;
            this.PageTitlesTextbox.Location = new Point(38, 219);
            this.PageTitlesTextbox.Multiline = true;
            this.PageTitlesTextbox.Name = "PageTitlesTextbox";
            this.PageTitlesTextbox.ReadOnly = true;
            this.PageTitlesTextbox.ScrollBars = ScrollBars.Both;
            this.PageTitlesTextbox.Size = new Size(220, 123);
            this.PageTitlesTextbox.TabIndex = 5;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(38, 203);
            this.label1.Margin = new Padding(3, 1, 3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(59, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "Page titles:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(38, 363);
            this.label2.Margin = new Padding(3, 1, 3, 0);
            this.label2.Name = "label2";
            this.label2.Size = new Size(60, 13);
            this.label2.TabIndex = 8;
            this.label2.Text = "Visits From:";
            // 
            // ReferrersTextbox
            // 
            this.ReferrersTextbox.BorderStyle = BorderStyle.FixedSingle;
            this.ReferrersTextbox.Location = new Point(38, 379);
            this.ReferrersTextbox.Multiline = true;
            this.ReferrersTextbox.Name = "ReferrersTextbox";
            this.ReferrersTextbox.ReadOnly = true;
            this.ReferrersTextbox.ScrollBars = ScrollBars.Both;
            this.ReferrersTextbox.Size = new Size(220, 123);
            this.ReferrersTextbox.TabIndex = 7;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(36, 530);
            this.label3.Margin = new Padding(3, 1, 3, 0);
            this.label3.Name = "label3";
            this.label3.Size = new Size(57, 13);
            this.label3.TabIndex = 10;
            this.label3.Text = "Visit types:";
            // 
            // VisitTypesTextbox
            // 
            this.VisitTypesTextbox.BorderStyle = BorderStyle.FixedSingle;
            this.VisitTypesTextbox.Location = new Point(36, 546);
            this.VisitTypesTextbox.Multiline = true;
            this.VisitTypesTextbox.Name = "VisitTypesTextbox";
            this.VisitTypesTextbox.ReadOnly = true;
            this.VisitTypesTextbox.ScrollBars = ScrollBars.Both;
            this.VisitTypesTextbox.Size = new Size(220, 123);
            this.VisitTypesTextbox.TabIndex = 9;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(284, 203);
            this.label4.Margin = new Padding(3, 1, 3, 0);
            this.label4.Name = "label4";
            this.label4.Size = new Size(48, 13);
            this.label4.TabIndex = 12;
            this.label4.Text = "Cookies:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(284, 530);
            this.label5.Margin = new Padding(3, 1, 3, 0);
            this.label5.Name = "label5";
            this.label5.Size = new Size(38, 13);
            this.label5.TabIndex = 14;
            this.label5.Text = "Forms:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new Point(284, 363);
            this.label6.Margin = new Padding(3, 1, 3, 0);
            this.label6.Name = "label6";
            this.label6.Size = new Size(91, 13);
            this.label6.TabIndex = 16;
            this.label6.Text = "Downloaded files:";
            // 
            // BookmarkLabel
            // 
            this.BookmarkLabel.AutoSize = true;
            this.BookmarkLabel.Location = new Point(269, 140);
            this.BookmarkLabel.Margin = new Padding(3, 1, 3, 0);
            this.BookmarkLabel.Name = "BookmarkLabel";
            this.BookmarkLabel.Size = new Size(92, 13);
            this.BookmarkLabel.TabIndex = 17;
            this.BookmarkLabel.Text = "Last bookmarked:";
            // 
            // BrowsersUsedLabel
            // 
            this.BrowsersUsedLabel.AutoSize = true;
            this.BrowsersUsedLabel.Location = new Point(269, 112);
            this.BrowsersUsedLabel.Margin = new Padding(3, 1, 3, 0);
            this.BrowsersUsedLabel.Name = "BrowsersUsedLabel";
            this.BrowsersUsedLabel.Size = new Size(79, 13);
            this.BrowsersUsedLabel.TabIndex = 18;
            this.BrowsersUsedLabel.Text = "Browsers used:";
            // 
            // DomainsDropdown
            // 
            this.DomainsDropdown.FormattingEnabled = true;
            this.DomainsDropdown.Location = new Point(139, 7);
            this.DomainsDropdown.Name = "DomainsDropdown";
            this.DomainsDropdown.Size = new Size(366, 21);
            this.DomainsDropdown.TabIndex = 19;
            this.DomainsDropdown.SelectedIndexChanged += new EventHandler(this.DomainsDropdown_SelectedIndexChanged);
            this.DomainsDropdown.KeyUp += new KeyEventHandler(this.DomainsDropdown_KeyUp);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new Point(12, 10);
            this.label7.Margin = new Padding(3, 1, 3, 0);
            this.label7.Name = "label7";
            this.label7.Size = new Size(121, 13);
            this.label7.TabIndex = 20;
            this.label7.Text = "Select or type a domain:";
            // 
            // ThumbCaption
            // 
            this.ThumbCaption.AutoSize = true;
            this.ThumbCaption.Font = new Font("Microsoft Sans Serif", 7F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.ThumbCaption.Location = new Point(39, 180);
            this.ThumbCaption.Margin = new Padding(3, 1, 3, 0);
            this.ThumbCaption.Name = "ThumbCaption";
            this.ThumbCaption.Size = new Size(126, 13);
            this.ThumbCaption.TabIndex = 21;
            this.ThumbCaption.Text = "Showing thumbnail 1 of 1";
            this.ThumbCaption.Visible = false;
            // 
            // ThumbRotatorTimer
            // 
            this.ThumbRotatorTimer.Interval = 3000;
            this.ThumbRotatorTimer.Tick += new EventHandler(this.ThumbRotatorTimer_Tick);
            // 
            // CookiesListview
            // 
            this.CookiesListview.Columns.AddRange(new ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4});
            this.CookiesListview.FullRowSelect = true;
            this.CookiesListview.GridLines = true;
            this.CookiesListview.Location = new Point(287, 219);
            this.CookiesListview.Name = "CookiesListview";
            this.CookiesListview.Size = new Size(521, 123);
            this.CookiesListview.TabIndex = 22;
            this.CookiesListview.UseCompatibleStateImageBehavior = false;
            this.CookiesListview.View = View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Path";
            this.columnHeader1.Width = 112;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Name";
            this.columnHeader2.Width = 129;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Value";
            this.columnHeader3.Width = 165;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Creation Date";
            this.columnHeader4.Width = 106;
            // 
            // DownloadedFilesListview
            // 
            this.DownloadedFilesListview.Columns.AddRange(new ColumnHeader[] {
            this.columnHeader5,
            this.columnHeader6,
            this.columnHeader7,
            this.columnHeader8});
            this.DownloadedFilesListview.FullRowSelect = true;
            this.DownloadedFilesListview.GridLines = true;
            this.DownloadedFilesListview.Location = new Point(287, 379);
            this.DownloadedFilesListview.Name = "DownloadedFilesListview";
            this.DownloadedFilesListview.Size = new Size(521, 123);
            this.DownloadedFilesListview.TabIndex = 23;
            this.DownloadedFilesListview.UseCompatibleStateImageBehavior = false;
            this.DownloadedFilesListview.View = View.Details;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Name";
            this.columnHeader5.Width = 112;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Path";
            this.columnHeader6.Width = 179;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "Bytes";
            this.columnHeader7.Width = 108;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "Creation Date";
            this.columnHeader8.Width = 112;
            // 
            // FormsListview
            // 
            this.FormsListview.Columns.AddRange(new ColumnHeader[] {
            this.columnHeader9,
            this.columnHeader10,
            this.columnHeader11,
            this.columnHeader12});
            this.FormsListview.FullRowSelect = true;
            this.FormsListview.GridLines = true;
            this.FormsListview.Location = new Point(287, 546);
            this.FormsListview.Name = "FormsListview";
            this.FormsListview.Size = new Size(521, 123);
            this.FormsListview.TabIndex = 24;
            this.FormsListview.UseCompatibleStateImageBehavior = false;
            this.FormsListview.View = View.Details;
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "Type";
            this.columnHeader9.Width = 65;
            // 
            // columnHeader10
            // 
            this.columnHeader10.Text = "Field Name";
            this.columnHeader10.Width = 129;
            // 
            // columnHeader11
            // 
            this.columnHeader11.Text = "Field Value";
            this.columnHeader11.Width = 165;
            // 
            // columnHeader12
            // 
            this.columnHeader12.Text = "Submit URL";
            this.columnHeader12.Width = 154;
            // 
            // DomainFilterAtLeastOneArtifact
            // 
            this.DomainFilterAtLeastOneArtifact.AutoSize = true;
            this.DomainFilterAtLeastOneArtifact.Location = new Point(611, 12);
            this.DomainFilterAtLeastOneArtifact.Name = "DomainFilterAtLeastOneArtifact";
            this.DomainFilterAtLeastOneArtifact.Size = new Size(117, 17);
            this.DomainFilterAtLeastOneArtifact.TabIndex = 25;
            this.DomainFilterAtLeastOneArtifact.Text = "At least one artifact";
            this.DomainFilterAtLeastOneArtifact.UseVisualStyleBackColor = true;
            this.DomainFilterAtLeastOneArtifact.CheckedChanged += new EventHandler(this.DomainFilterAtLeastOneArtifact_CheckedChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new Point(521, 11);
            this.label8.Name = "label8";
            this.label8.Size = new Size(84, 13);
            this.label8.TabIndex = 26;
            this.label8.Text = "Filter domain list:";
            // 
            // DomainFilterHasThumbnail
            // 
            this.DomainFilterHasThumbnail.AutoSize = true;
            this.DomainFilterHasThumbnail.Location = new Point(611, 35);
            this.DomainFilterHasThumbnail.Name = "DomainFilterHasThumbnail";
            this.DomainFilterHasThumbnail.Size = new Size(93, 17);
            this.DomainFilterHasThumbnail.TabIndex = 27;
            this.DomainFilterHasThumbnail.Text = "Has thumbnail";
            this.DomainFilterHasThumbnail.UseVisualStyleBackColor = true;
            this.DomainFilterHasThumbnail.CheckedChanged += new EventHandler(this.DomainFilterHasThumbnail_CheckedChanged);
            // 
            // WebsiteProfilerWindow
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(834, 689);
            this.Controls.Add(this.DomainFilterHasThumbnail);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.DomainFilterAtLeastOneArtifact);
            this.Controls.Add(this.FormsListview);
            this.Controls.Add(this.DownloadedFilesListview);
            this.Controls.Add(this.CookiesListview);
            this.Controls.Add(this.ThumbCaption);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.DomainsDropdown);
            this.Controls.Add(this.BrowsersUsedLabel);
            this.Controls.Add(this.BookmarkLabel);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.VisitTypesTextbox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.ReferrersTextbox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.PageTitlesTextbox);
            this.Controls.Add(this.LastVisitedLabel);
            this.Controls.Add(this.VisitorsLabel);
            this.Controls.Add(this.TotalVisitsLabel);
            this.Controls.Add(this.DomainNameLabel);
            this.Controls.Add(this.WebsiteThumbnail);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WebsiteProfilerWindow";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Website Profiler";
            ((System.ComponentModel.ISupportInitialize)(this.WebsiteThumbnail)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
