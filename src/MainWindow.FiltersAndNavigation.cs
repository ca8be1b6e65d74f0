/*
 * Turns saved filter definitions into SQL condition text and applies it to four history grids. It
 * also drives page navigation for those grids and for a thumbnail view, handles the web history
 * context menu and the UTC offset setting, and copies found history files into a chosen folder.
 * After any change to a grid's filter, page or sort, the matching Update*Navigator is called so
 * the page box and "of N" label match the grid. Thumbnail paging keeps its own state in
 * ThumbnailCurrPage, ThumbnailMaxPage and ThumbnailCount, which GoToThumbnailPage recomputes on
 * every call before UpdateThumbNavigator reads them.
 */
using System;
using System.IO;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.ServiceProcess;
using System.Data.SQLite;

namespace WebHistorian
{
	/// <summary>
	/// Summary description for MainWindow.
	/// </summary>
	public partial class MainWindow : System.Windows.Forms.Form
	{
		#region Private Methods

		/// <summary>
		/// Builds one SQL condition per filter entry, in array order, and joins them with the
		/// entry's logical operator, which is placed only between conditions and never after the
		/// last one. For example, URL with "contains" and value abc, then AND, then VisitCount with
		/// value "5" separator "10" gives "(URL LIKE '%abc%') AND (VisitCount &gt;= '5' AND
		/// VisitCount &lt;= '10')". A date field, a non-numeric range or a low bound above the high
		/// bound throws, so no partial clause is returned.
		/// </summary>
		private string XmlFilterToSqlClause(FilterWindow.MWHFilter filter)
		{
			ArrayList sqlquery = new ArrayList();
			for (int i=0; i<filter.fieldNameArray.Length; i++)
			{
				if( FilterWindow.IsDateField(filter.fieldNameArray[i]) )
				{
					//If date field, the value should be a date range
					string[] daterange = filter.fieldValueArray[i].Split(new string[]{FilterWindow.multipleValueSeparator}, StringSplitOptions.None);
					// Both range ends are FILETIME tick counts, converted with
					// DateTime.FromFileTimeUtc and written in round-trip ("o") form.
					long startdate, enddate;
					bool validstart = long.TryParse(daterange[0], out startdate);
					bool validend = long.TryParse(daterange[1], out enddate);
					if( !validstart || !validend )
						throw new Exception("Required date range field is invalid.");
					// Removing 'Z' from both the column value and the bounds lets SQLite
					// datetime() compare them in the same form, and datetime() output has
					// whole-second precision, so both bounds are inclusive to the second.
					sqlquery.Add("( "+
						"datetime(REPLACE(" + filter.fieldNameArray[i] + ",'Z','')) >= " +
						"datetime(REPLACE('" + DateTime.FromFileTimeUtc(startdate).ToString("o") + "','Z',''))" + 
						" AND " + 
						"datetime(REPLACE(" + filter.fieldNameArray[i] + ",'Z','')) <= " +
						"datetime(REPLACE('" + DateTime.FromFileTimeUtc(enddate).ToString("o") + "','Z',''))" +
						")");
				}
				else if( filter.fieldValueArray[i].Contains(FilterWindow.multipleValueSeparator) )
				{
					//If there are two values separated by the multiple value separator, then assume we want to use a range for the filter condition
					string[] valarray = filter.fieldValueArray[i].Split(new string[]{FilterWindow.multipleValueSeparator}, StringSplitOptions.None);
					// The separator check comes before the verb checks, so any value containing
					// the separator becomes a numeric range whatever its verb is.
					int low = 0;
					int high = 0;
					if( !int.TryParse(valarray[0], out low) || !int.TryParse(valarray[1], out high) )
						throw new Exception("Required range field is non-integer type.");
					if( low > high )
						throw new Exception("Invalid range field.");
					// The bounds are compared as quoted text literals, while the int parsing above
					// only checks that they are integers.
					sqlquery.Add("(" + filter.fieldNameArray[i] + " >= '" + low.ToString() + "'" + " AND " + filter.fieldNameArray[i] + " <= '" + high.ToString() + "')");
				}
				else if( filter.verbArray[i].ToLower() == "is" )
				{
					// Only the exact value "*" is special here; any other value, including one
					// that contains an asterisk, is an equality match.
					if( filter.fieldValueArray[i] == "*" )
					{
						//Asterisk means, select where field is not empty
						sqlquery.Add("(" + filter.fieldNameArray[i] + " != ''" + ")");
					}
					else
					{
						// Single quotes are doubled so the value stays inside its SQL string
						// literal.
						string val = filter.fieldValueArray[i].Replace("'", "''");
						sqlquery.Add("(" + filter.fieldNameArray[i] + " = '" + val + "')");
					}
				}
				else if( filter.verbArray[i].ToLower() == "contains" )
				{
					string val = filter.fieldValueArray[i].Replace("'", "''");
					// The value is wrapped in % wildcards, so it matches anywhere in the field.
					sqlquery.Add("(" + filter.fieldNameArray[i] + " LIKE '%" + val + "%'" + ")");
				}
				//Add the logical clause if there is one
				if( i+1 < filter.fieldNameArray.Length )
					sqlquery.Add(" " + filter.logicalArray[i] + " ");
			}
			// An empty filter gives an empty string.
			string sqlclause = String.Join("", (string[])sqlquery.ToArray(typeof(string)));
			return sqlclause;
		}

		/// <summary>
		/// Clears the filter on the current page
		/// </summary>
		private void ClearCurrentViewFilter()
		{
			// Tab indices 0 to 3 map to web, cookie, download and form history; on any other tab
			// only the status label is refreshed.
			if( HistoryTabControl.SelectedIndex == 0 )
			{
				WebHistoryDataGridView.ClearFilter();
				// Index 0 is the "(My Filters)" placeholder, which the quick-filter handlers
				// ignore, so resetting the drop-down does not reapply a saved filter.
				WHQuickFilterDropDown.SelectedIndex = 0;
				UpdateWhNavigator();
			}
			else if( HistoryTabControl.SelectedIndex == 1 )
			{
				CookieHistoryDataGridView.ClearFilter();
				CHQuickFilterDropDown.SelectedIndex = 0;
				UpdateChNavigator();
			}
			else if( HistoryTabControl.SelectedIndex == 2 )
			{
				FileDownloadHistoryDataGridView.ClearFilter();
				DHQuickFilterDropDown.SelectedIndex = 0;
				UpdateDhNavigator();
			}
			else if( HistoryTabControl.SelectedIndex == 3 )
			{
				FormHistoryDataGridView.ClearFilter();
				FHQuickFilterDropDown.SelectedIndex = 0;
				UpdateFhNavigator();
			}
			UpdateStatusStripLabel();
		}
		/// <summary>
		/// Clears the filter on all pages
		/// </summary>
		private void ClearAllFilters()
		{
			// Same steps as ClearCurrentViewFilter, done for all four grids in turn, with the
			// status label refreshed once at the end.
			WebHistoryDataGridView.ClearFilter();
			WHQuickFilterDropDown.SelectedIndex = 0;
			UpdateWhNavigator();
			CookieHistoryDataGridView.ClearFilter();
			CHQuickFilterDropDown.SelectedIndex = 0;
			UpdateChNavigator();
			FileDownloadHistoryDataGridView.ClearFilter();
			DHQuickFilterDropDown.SelectedIndex = 0;
			UpdateDhNavigator();
			FormHistoryDataGridView.ClearFilter();
			FHQuickFilterDropDown.SelectedIndex = 0;
			UpdateFhNavigator();
			UpdateStatusStripLabel();
		}

		/// <summary>
		/// Populates the drop down for the specified view if the view has any filters defined
		/// </summary>
		/// <param name="dgv">The data grid view whose filters to search for</param>
		/// <param name="combo">The combo box control to populate</param>
		private void PopulateMyFiltersDropDown(DataGridView dgv, ComboBox combo)
		{
			// The combo is shown and enabled only when at least one saved filter belongs to this
			// grid; otherwise it keeps just the placeholder and its Enabled and Visible state are
			// left as they were.
			bool refreshbox = false;
			combo.Items.Clear();
			combo.Items.Add("(My Filters)");
			FilterWindow.MWHFilters currfilters = new FilterWindow.MWHFilters();
			if( FilterWindow.LoadMyFilters(ref currfilters) )
			{
				foreach( FilterWindow.MWHFilter mf in currfilters.filters )
				{
					// Saved filters are tied to a grid by the grid control's Name, so renaming a
					// grid separates it from its saved filters.
					if( mf.historyItem == dgv.Name )
					{
						combo.Items.Add(mf.filterName);
						refreshbox = true;
					}
				}
				if( refreshbox )
				{
					// Selecting the placeholder may raise SelectedIndexChanged, which returns at
					// once for "(My Filters)".
					combo.SelectedIndex = 0;
					combo.Enabled = true;
					combo.Visible = true;
				}
			}
		}

		#endregion
		#region Private event handlers

		/// <summary>
		/// The saved filter with the selected name that belongs to this grid is applied. A filter
		/// that fails validation leaves the grid unchanged.
		/// </summary>
		private void WHQuickFilterDropDown_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The list is reloaded on each selection, so it reflects the saved filters at that
			// moment. If several filters share a name for this grid, only the first is used
			// because of the break.
			if( WHQuickFilterDropDown.SelectedItem == null ) return;
			string selectedfilter = (string)WHQuickFilterDropDown.SelectedItem;
			if( selectedfilter == "(My Filters)" ) return;
			FilterWindow.MWHFilters currfilters = new FilterWindow.MWHFilters();
			if( FilterWindow.LoadMyFilters(ref currfilters) )
			{
				foreach( FilterWindow.MWHFilter mf in currfilters.filters )
				{
					// A name match alone is not enough; the filter must also belong to this grid,
					// since names may repeat across grids.
					if( mf.filterName == selectedfilter && mf.historyItem == WebHistoryDataGridView.Name )
					{
						if( !IsValidFilter(WebHistoryDataGridView, mf) )
							return;
						// The status label and navigator are refreshed after the filter, because
						// the filter changes the row and page counts.
						WebHistoryDataGridView.ApplyFilter(XmlFilterToSqlClause(mf));
						UpdateStatusStripLabel();
						UpdateWhNavigator();
						break;
					}
				}
			}
		}
		/// <summary>
		/// Same flow as the web history handler, for the cookie grid: the first saved filter with
		/// this name that belongs to the cookie grid is validated, converted and applied.
		/// </summary>
		private void CHQuickFilterDropDown_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if( CHQuickFilterDropDown.SelectedItem == null ) return;
			string selectedfilter = (string)CHQuickFilterDropDown.SelectedItem;
			if( selectedfilter == "(My Filters)" ) return;
			FilterWindow.MWHFilters currfilters = new FilterWindow.MWHFilters();
			if( FilterWindow.LoadMyFilters(ref currfilters) )
			{
				foreach( FilterWindow.MWHFilter mf in currfilters.filters )
				{
					if( mf.filterName == selectedfilter && mf.historyItem == CookieHistoryDataGridView.Name )
					{
						if( !IsValidFilter(CookieHistoryDataGridView, mf) )
							return;
						CookieHistoryDataGridView.ApplyFilter(XmlFilterToSqlClause(mf));
						UpdateStatusStripLabel();
						UpdateChNavigator();
						break;
					}
				}
			}
		}
		/// <summary>
		/// Same flow as the web history handler, for the download grid.
		/// </summary>
		private void DHQuickFilterDropDown_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if( DHQuickFilterDropDown.SelectedItem == null ) return;
			string selectedfilter = (string)DHQuickFilterDropDown.SelectedItem;
			if( selectedfilter == "(My Filters)" ) return;
			FilterWindow.MWHFilters currfilters = new FilterWindow.MWHFilters();
			if( FilterWindow.LoadMyFilters(ref currfilters) )
			{
				foreach( FilterWindow.MWHFilter mf in currfilters.filters )
				{
					if( mf.filterName == selectedfilter && mf.historyItem == FileDownloadHistoryDataGridView.Name )
					{
						if( !IsValidFilter(FileDownloadHistoryDataGridView, mf) )
							return;
						FileDownloadHistoryDataGridView.ApplyFilter(XmlFilterToSqlClause(mf));
						UpdateStatusStripLabel();
						UpdateDhNavigator();
						break;
					}
				}
			}
		}
		/// <summary>
		/// Same flow as the web history handler, for the form history grid.
		/// </summary>
		private void FHQuickFilterDropDown_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if( FHQuickFilterDropDown.SelectedItem == null ) return;
			string selectedfilter = (string)FHQuickFilterDropDown.SelectedItem;
			if( selectedfilter == "(My Filters)" ) return;
			FilterWindow.MWHFilters currfilters = new FilterWindow.MWHFilters();
			if( FilterWindow.LoadMyFilters(ref currfilters) )
			{
				foreach( FilterWindow.MWHFilter mf in currfilters.filters )
				{
					if( mf.filterName == selectedfilter && mf.historyItem == FormHistoryDataGridView.Name )
					{
						if( !IsValidFilter(FormHistoryDataGridView, mf) )
							return;
						FormHistoryDataGridView.ApplyFilter(XmlFilterToSqlClause(mf));
						UpdateStatusStripLabel();
						UpdateFhNavigator();
						break;
					}
				}
			}
		}
		#endregion Private Event Handlers
		#region Code for the buttons on the web history tab
		/// <summary>
		/// Each navigation button moves the grid and then refreshes the navigator, so the page box
		/// shows the page the grid actually ended on.
		/// </summary>
		private void WhNavNext_Click(object sender, System.EventArgs e)
		{
			WebHistoryDataGridView.GoToNextPage();
			UpdateWhNavigator();
		}
		private void WhNavPrev_Click(object sender, System.EventArgs e)
		{
			WebHistoryDataGridView.GoToPreviousPage();
			UpdateWhNavigator();
		}
		private void WhNavLast_Click(object sender, System.EventArgs e)
		{
			WebHistoryDataGridView.GoToLastPage();
			UpdateWhNavigator();
		}
		private void WhNavFirst_Click(object sender, System.EventArgs e)
		{
			WebHistoryDataGridView.GoToFirstPage();
			UpdateWhNavigator();
		}
		/// <summary>
		/// Leaving the page box without pressing Return puts back the current page, discarding any
		/// unsubmitted text.
		/// </summary>
		private void WhNavPos_Leave(object sender, System.EventArgs e)
		{
			UpdateWhNavigator();
		}
		private void WhNavPos_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Only Return submits a page number; other keys just edit the text.
			if( e.KeyCode==Keys.Return )
			{
				int pagenum = 0;
				// Non-integer text shows a message and leaves both the grid and the box unchanged.
				if( !int.TryParse(WhNavPos.Text, out pagenum) )
				{
					MessageBox.Show("Invalid integer page number.");
					return;
				}
				WebHistoryDataGridView.GoToPageNumber(pagenum);
				UpdateWhNavigator();
			}
		}
		/// <summary>
		/// The page box is also refreshed whenever the selection changes.
		/// </summary>
		private void WebHistoryDataGridView_SelectionChanged(object sender, System.EventArgs e)
		{
			UpdateWhNavigator();
		}
		private void WhNavClearFilters_Click(object sender, System.EventArgs e)
		{
			ClearCurrentViewFilter();
		}
		/// <summary>
		/// Refreshes the navigator, shows the grid's current sort query in the status bar and
		/// enables the clear-sort button. FlagLocalTimeColumns is called last, after the other
		/// updates.
		/// </summary>
		private void WhSortColumnClick()
		{
			UpdateWhNavigator();
			SortStatusLabel.Text = WebHistoryDataGridView.GetSortQuery();
			toolstripClearSortButton.Enabled = true;
			WebHistoryDataGridView.FlagLocalTimeColumns();
		}
		private void UpdateWhNavigator()
		{
			// The page box and the "of N" label are both read from the grid, so they always show
			// the grid's own page state.
			WhNavPos.Text = WebHistoryDataGridView.GetCurrentPage().ToString();
			WhNavCount.Text = "of " + WebHistoryDataGridView.GetMaxPageCount().ToString();
		}
		#endregion
		#region Code for the buttons on the cookies tab
		/// <summary>
		/// The cookie tab buttons follow the same pattern as the web history tab, using
		/// CookieHistoryDataGridView and UpdateChNavigator.
		/// </summary>
		private void ChNavFirst_Click(object sender, System.EventArgs e)
		{
			CookieHistoryDataGridView.GoToFirstPage();
			UpdateChNavigator();
		}
		private void ChNavPrev_Click(object sender, System.EventArgs e)
		{
			CookieHistoryDataGridView.GoToPreviousPage();
			UpdateChNavigator();
		}
		private void ChNavNext_Click(object sender, System.EventArgs e)
		{
			CookieHistoryDataGridView.GoToNextPage();
			UpdateChNavigator();
		}
		private void ChNavLast_Click(object sender, System.EventArgs e)
		{
			CookieHistoryDataGridView.GoToLastPage();
			UpdateChNavigator();
		}
		private void ChNavPos_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if( e.KeyCode == Keys.Return )
			{
				int pagenum = 0;
				if( !int.TryParse(ChNavPos.Text, out pagenum) )
				{
					MessageBox.Show("Invalid integer page number.");
					return;
				}
				CookieHistoryDataGridView.GoToPageNumber(pagenum);
				UpdateChNavigator();
			}
		}
		private void ChNavPos_Leave(object sender, System.EventArgs e)
		{
			UpdateChNavigator();
		}
		private void CookieHistoryDataGridView_SelectionChanged(object sender, System.EventArgs e)
		{
			UpdateChNavigator();
		}
		private void ChNavClearFilters_Click(object sender, System.EventArgs e)
		{
			ClearCurrentViewFilter();
		}
		/// <summary>
		/// Same steps as WhSortColumnClick, for the cookie grid; the sort label and clear-sort
		/// button are shared by all tabs.
		/// </summary>
		private void ChSortColumnClick()
		{
			UpdateChNavigator();
			SortStatusLabel.Text = CookieHistoryDataGridView.GetSortQuery();
			toolstripClearSortButton.Enabled = true;
			CookieHistoryDataGridView.FlagLocalTimeColumns();
		}
		private void UpdateChNavigator()
		{
			ChNavPos.Text = CookieHistoryDataGridView.GetCurrentPage().ToString();
			ChNavCount.Text = "of " + CookieHistoryDataGridView.GetMaxPageCount().ToString();
		}
		#endregion
		#region Code for the buttons on the downloads tab
		/// <summary>
		/// The download tab buttons follow the same pattern, using FileDownloadHistoryDataGridView
		/// and UpdateDhNavigator.
		/// </summary>
		private void DhNavFirst_Click(object sender, System.EventArgs e)
		{
			FileDownloadHistoryDataGridView.GoToFirstPage();
			UpdateDhNavigator();
		}
		private void DhNavPrev_Click(object sender, System.EventArgs e)
		{
			FileDownloadHistoryDataGridView.GoToPreviousPage();
			UpdateDhNavigator();
		}
		private void DhNavPos_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if( e.KeyCode==Keys.Return )
			{
				int pagenum = 0;
				if( !int.TryParse(DhNavPos.Text, out pagenum) )
				{
					MessageBox.Show("Invalid integer page number.");
					return;
				}
				FileDownloadHistoryDataGridView.GoToPageNumber(pagenum);
				UpdateDhNavigator();
			}
		}
		private void DhNavNext_Click(object sender, System.EventArgs e)
		{
			FileDownloadHistoryDataGridView.GoToNextPage();
			UpdateDhNavigator();
		}
		private void DhNavLast_Click(object sender, System.EventArgs e)
		{
			FileDownloadHistoryDataGridView.GoToLastPage();
			UpdateDhNavigator();
		}
		private void DhNavPos_Leave(object sender, System.EventArgs e)
		{
			UpdateDhNavigator();
		}
		/// <summary>
		/// Same steps as WhSortColumnClick, for the download grid.
		/// </summary>
		private void DhSortColumnClick()
		{
			UpdateDhNavigator();
			SortStatusLabel.Text = FileDownloadHistoryDataGridView.GetSortQuery();
			toolstripClearSortButton.Enabled = true;
			FileDownloadHistoryDataGridView.FlagLocalTimeColumns();
		}
		private void FileDownloadHistoryDataGridView_SelectionChanged(object sender, System.EventArgs e)
		{
			UpdateDhNavigator();
		}
		private void DhNavClearFilters_Click(object sender, System.EventArgs e)
		{
			ClearCurrentViewFilter();
		}
		private void UpdateDhNavigator()
		{
			DhNavPos.Text = FileDownloadHistoryDataGridView.GetCurrentPage().ToString();
			DhNavCount.Text = "of " + FileDownloadHistoryDataGridView.GetMaxPageCount().ToString();
		}
		#endregion
		#region Code for the buttons on the form history tab
		/// <summary>
		/// The form history tab buttons follow the same pattern, using FormHistoryDataGridView and
		/// UpdateFhNavigator.
		/// </summary>
		private void FhNavFirst_Click(object sender, System.EventArgs e)
		{
			FormHistoryDataGridView.GoToFirstPage();
			UpdateFhNavigator();
		}
		private void FhNavPrev_Click(object sender, System.EventArgs e)
		{
			FormHistoryDataGridView.GoToPreviousPage();
			UpdateFhNavigator();
		}
		private void FhNavPos_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if( e.KeyCode==Keys.Return )
			{
				int pagenum = 0;
				if( !int.TryParse(FhNavPos.Text, out pagenum) )
				{
					MessageBox.Show("Invalid integer page number.");
					return;
				}
				FormHistoryDataGridView.GoToPageNumber(pagenum);
				UpdateFhNavigator();
			}
		}
		private void FhNavNext_Click(object sender, System.EventArgs e)
		{
			FormHistoryDataGridView.GoToNextPage();
			UpdateFhNavigator();
		}
		private void FhNavLast_Click(object sender, System.EventArgs e)
		{
			FormHistoryDataGridView.GoToLastPage();
			UpdateFhNavigator();
		}
		private void FhNavPos_Leave(object sender, System.EventArgs e)
		{
			UpdateFhNavigator();
		}
		/// <summary>
		/// Same steps as WhSortColumnClick, for the form history grid.
		/// </summary>
		private void FhSortColumnClick()
		{
			UpdateFhNavigator();
			SortStatusLabel.Text = FormHistoryDataGridView.GetSortQuery();
			toolstripClearSortButton.Enabled = true;
			FormHistoryDataGridView.FlagLocalTimeColumns();
		}
		private void FormHistoryDataGridView_SelectionChanged(object sender, System.EventArgs e)
		{
			UpdateFhNavigator();
		}
		private void FhNavClearFilters_Click(object sender, System.EventArgs e)
		{
			ClearCurrentViewFilter();
		}
		private void UpdateFhNavigator()
		{
			FhNavPos.Text = FormHistoryDataGridView.GetCurrentPage().ToString();
			FhNavCount.Text = "of " + FormHistoryDataGridView.GetMaxPageCount().ToString();
		}
		#endregion
		#region Code for the thumbnail navigation

		/// <summary>
		/// The thumbnail buttons pass a target page to GoToThumbnailPage, which replaces any page
		/// outside 1..ThumbnailMaxPage with 1.
		/// </summary>
		private void thumbFirst_Click(object sender, System.EventArgs e)
		{
			GoToThumbnailPage(1);
			UpdateThumbNavigator();
		}
		private void thumbPrev_Click(object sender, System.EventArgs e)
		{
			// From page 1 this asks for page 0, which becomes page 1.
			GoToThumbnailPage(ThumbnailCurrPage-1);
			UpdateThumbNavigator();
		}
		private void thumbPos_Leave(object sender, System.EventArgs e)
		{
			UpdateThumbNavigator();
		}
		private void thumbPos_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if( e.KeyCode==Keys.Return )
			{
				int pagenum = 0;
				if( !int.TryParse(thumbPos.Text, out pagenum) )
				{
					MessageBox.Show("Invalid integer page number.");
					return;
				}
				GoToThumbnailPage(pagenum);
				UpdateThumbNavigator();
			}
		}
		private void thumbNext_Click(object sender, System.EventArgs e)
		{
			// Past the last page this resets to page 1; UpdateThumbNavigator disables this button
			// on the last page.
			GoToThumbnailPage(ThumbnailCurrPage+1);
			UpdateThumbNavigator();
		}
		private void thumbLast_Click(object sender, System.EventArgs e)
		{
			GoToThumbnailPage(ThumbnailMaxPage);
			UpdateThumbNavigator();
		}
		/// <summary>
		/// Makes the navigator visible and sets the button states from the current page. First and
		/// Previous are off at page 1 or below. Next and Last are off only when the current page
		/// equals the maximum.
		/// </summary>
		private void UpdateThumbNavigator()
		{
			ThumbnailNavigator.Enabled = true;
			ThumbnailNavigator.Visible = true;
			thumbPos.Enabled = true;
			thumbCountLabel.Enabled = true;
			thumbPos.Text = ThumbnailCurrPage.ToString();
			thumbCountLabel.Text = "of " + ThumbnailMaxPage.ToString();
			if( ThumbnailCurrPage <= 1 )
			{
				thumbFirst.Enabled = false;
				thumbPrev.Enabled = false;
			}
			else
			{
				thumbFirst.Enabled = true;
				thumbPrev.Enabled = true;
			}
			if( ThumbnailCurrPage == ThumbnailMaxPage )
			{
				thumbNext.Enabled = false;
				thumbLast.Enabled = false;
			}
			else
			{
				thumbNext.Enabled = true;
				thumbLast.Enabled = true;
			}
		}

		/// <summary>
		/// Empties the thumbnail view first, so an empty result or a failed query leaves it empty.
		/// It then counts distinct non-empty thumbnails and loads one page of rows, sorted by URL.
		/// Each row whose thumbnail starts with the JPEG data prefix is decoded into an image list
		/// entry and a list item.
		/// </summary>
		private void GoToThumbnailPage(int pagenum)
		{
			thumbnailsImageList.Images.Clear();
			ThumbnailsListview.Items.Clear();
			SqliteDbExplorer explorer = new SqliteDbExplorer(WebHistoryDataGridView.GetDatabasePath(), WebHistoryDataGridView.GetPrimaryTableName());
			explorer.filterQuery = " Thumbnail != ''";
			// The count and maximum page are recomputed on every call, so they track the current
			// database.
			ThumbnailCount = explorer.GetDistinctRowCount("Thumbnail");
			if( ThumbnailCount == 0 ) return;
			// Ceiling division: with 45 thumbnails and 20 per page, 45/20 = 2 and the remainder 5
			// adds a page, giving 3.
			ThumbnailMaxPage = ThumbnailCount / ThumbsPerPage;
			if( ThumbnailCount % ThumbsPerPage != 0 ) ThumbnailMaxPage++;
			if( pagenum > ThumbnailMaxPage || pagenum <= 0 ) pagenum = 1;
			// SQLite's "LIMIT offset,count" form; for page 3 at 20 per page this is "40,20".
			string limit = ((pagenum-1)*ThumbsPerPage).ToString() + "," + ThumbsPerPage.ToString();
			string query = "SELECT DISTINCT Thumbnail,URL,LastVisitDate,Username,PageTitle,VisitType,VisitCount FROM UrlHistoryItem WHERE Thumbnail != '' ORDER BY URL ASC LIMIT " + limit;
			DataTable singles = new DataTable();
			try
			{
				singles = explorer.GetDataTable(query);
			}
			catch( Exception ex )
			{
				// If the query fails, the view is left empty, the current page is not changed and
				// the error is shown.
				MessageBox.Show("Failed to load thumbnails:  " + ex.Message);
				return;
			}
			int count = 0;
			// The current page is stored only after the query succeeds.
			ThumbnailCurrPage = pagenum;
			foreach( DataRow r in singles.Rows )
			{
				// The counter advances for every row, including skipped ones, so the row number in
				// an error message is its position on this page.
				count++;
				if( r["Thumbnail"] != null && r["Thumbnail"] != DBNull.Value && !String.IsNullOrEmpty(r["Thumbnail"].ToString()) )
				{
					Image thumbnail = null;
					try
					{
						MemoryStream ms = null;
						string img = r["Thumbnail"].ToString();
						//The image data is base64 encoded and prefixed with "data:image/jpeg;base64,"
						//so test for that and strip it off before decoding.
						if( img.Substring(0, 23) != "data:image/jpeg;base64," )
							continue;
						// The 23 characters removed are exactly the length of the prefix checked
						// above.
						string data = img.Substring(23, img.Length-23);
						Byte[] bytes = Convert.FromBase64String(data);
						ms = new MemoryStream(bytes);
						// The decoded image is copied, so the copy no longer needs the stream.
						using( Image decoded = Image.FromStream(ms) )
							thumbnail = new Bitmap(decoded);
						ms.Close();
					}
					catch( Exception ex )
					{
						// A bad image is reported and skipped; the remaining rows still load.
						MessageBox.Show("Failed to load image on row #" + count + ":  " + ex.Message);
						continue;
					}
					thumbnailsImageList.Images.Add(thumbnail);
					string url = "";
					if( r["URL"] != DBNull.Value && r["URL"] != null )
						url = r["URL"].ToString();
					ListViewItem item = new ListViewItem(new string[]{url, ""});
					string tooltip = "User:  " + r["Username"].ToString() + "\n";
					tooltip += "Page title:  " + r["PageTitle"].ToString() + "\n";
					tooltip += "Visit type:  " + r["VisitType"].ToString() + "\n";
					tooltip += "Visit count:  " + r["VisitCount"].ToString() + "\n";
					tooltip += "Last visited:  " + r["LastVisitDate"].ToString() + "\n";
					item.ToolTipText = tooltip;
					// The item points at the image just added, so the image must be added before
					// the index is read.
					item.ImageIndex = thumbnailsImageList.Images.Count-1;
					ThumbnailsListview.Items.Add(item);
				}
			}
			singles = null;
			// The thumbnail tab is added only once, and only when something was loaded; this
			// method never removes it.
			if( !HistoryTabControl.TabPages.Contains(ThumbnailTabPage) && ThumbnailsListview.Items.Count > 0 )
				HistoryTabControl.TabPages.Add(ThumbnailTabPage);
			UpdateStatusStripLabel();
		}

		#endregion
		#region Code for right-clicking on the web history datagrid

		/// <summary>
		/// Uses the first selected row only. An empty URL or a missing URL column does nothing.
		/// </summary>
		private void followURLToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			if( WebHistoryDataGridView.SelectedRows.Count == 0 )
				return;
			if( !WebHistoryDataGridView.Columns.Contains("URL") )
				return;
			string url = WebHistoryDataGridView.SelectedRows[0].Cells["URL"].Value.ToString();
			if( String.IsNullOrEmpty(url) )
				return;
			Process p = new Process();
			p.StartInfo.FileName = "iexplore";
			// Embedded double quotes become %22, so the URL stays one quoted argument for the
			// started process.
			p.StartInfo.Arguments = "\"" + url.Replace("\"", "%22") + "\"";
			p.Start();
		}

		/// <summary>
		/// Filters the web history grid to rows whose LastVisitDate text contains the selected
		/// row's date as year-month-day, with the month and day zero-padded.
		/// </summary>
		private void filterOnThisVisitDateToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			if( WebHistoryDataGridView.SelectedRows.Count == 0 )
				return;
			string visitdate = WebHistoryDataGridView.SelectedRows[0].Cells["LastVisitDate"].Value.ToString();
			if( String.IsNullOrEmpty(visitdate) )
				return;
			DateTime vd;
			// The cell text is parsed with the current culture's rules.
			bool valid = DateTime.TryParse(visitdate, out vd);
			if( !valid )
			{
				MessageBox.Show("The date '" + visitdate + "' appears to be invalid.");
				return;
			}
			// We want "%Y-%-m-%d" basically, don't use %Y/%-m/%-d like normal
			string safedate = vd.ToString("yyyy") + "-" + vd.ToString("MM") + "-" + vd.ToString("dd");
			// The LIKE pattern matches that date anywhere in the stored text, whatever time it
			// carries.
			WebHistoryDataGridView.ApplyFilter("LastVisitDate LIKE '%" + safedate + "%'");
			UpdateStatusStripLabel();
			UpdateWhNavigator();
		}

		private void filterOnExactURLToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			if( WebHistoryDataGridView.SelectedRows.Count == 0 )
				return;
			if( !WebHistoryDataGridView.Columns.Contains("URL") )
				return;
			string url = WebHistoryDataGridView.SelectedRows[0].Cells["URL"].Value.ToString();
			if( String.IsNullOrEmpty(url) )
				return;
			// Filters on exact equality with the selected URL; quotes are doubled for the SQL
			// literal.
			string safeurl = url.Replace("'", "''");
			WebHistoryDataGridView.ApplyFilter("URL = '" + safeurl + "'");
			UpdateStatusStripLabel();
			UpdateWhNavigator();
		}

		private void filterOnHostToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			if( WebHistoryDataGridView.SelectedRows.Count == 0 )
				return;
			if( !WebHistoryDataGridView.Columns.Contains("URL") )
				return;
			string url = WebHistoryDataGridView.SelectedRows[0].Cells["URL"].Value.ToString();
			if( String.IsNullOrEmpty(url) )
				return;
			string host = "";
			bool success = false;
			// Any exception from the host parser counts as a failure and is reported the same way
			// as a false return.
			try
			{
				success = CommonFunctions.ParseHostFromUrl(url, ref host);
			}
			catch( Exception )
			{
			}
			if( !success )
			{
				MessageBox.Show("Could not parse host from URL '" + url + "'.");
				return;
			}
			string safestr = host.Replace("'", "''");
			// A substring match, so any URL containing the host text is kept, not only URLs on
			// that host.
			WebHistoryDataGridView.ApplyFilter("URL LIKE '%" + safestr + "%'");
			UpdateStatusStripLabel();
			UpdateWhNavigator();
		}

		#endregion

		#region Private methods used by the menu options

		/// <summary>
		/// Asks for a folder and runs a file scan on it in a modal ProgressWindow, with the folder
		/// as the only work item. FileScanComplete receives the results as the completion delegate.
		/// </summary>
		private static void ExtractHistoryData()
		{
			FolderBrowserDialog fdr = new FolderBrowserDialog();
			fdr.Description = "Specify the path to history data...";
			if( fdr.ShowDialog() == DialogResult.OK )
			{
				string path = fdr.SelectedPath;
				if( Directory.Exists(path) )
				{
					ArrayList workItems = new ArrayList();
					workItems.Add(path);
					ProgressWindow pw = new ProgressWindow(1000, 1, workItems, ProgressWindow.RUN_FILE_SCAN);
					pw.WorkComplete = new ProgressWindow.WorkCompleteDelegate(FileScanComplete);
					pw.Text = "Extracting history data in '" + path + "'...Please wait, this could take several minutes...";
					// A result other than OK from the dialog is treated as an unrecoverable scan
					// error.
					if( pw.ShowDialog() != DialogResult.OK ) //If this returns anything but OK, there was an unrecoverable error
					{
						MessageBox.Show("An unrecoverable error was encountered during the scan.");
						return;
					}
				}
			}
		}
		/// <summary>
		/// Keeps scan results whose file name matches one of the known history file names (compared
		/// case-insensitively), any path containing "Archived History", and any index.dat. It then
		/// asks for a destination and copies each file there, recreating its folder path below the
		/// destination. Copy failures are collected and reported together at the end.
		/// </summary>
		private static void FileScanComplete(ArrayList fileSearchResults)
		{
			ArrayList validFiles = new ArrayList();
			foreach( string result in (string[])fileSearchResults.ToArray(typeof(string)) )
			{
				//Get firefox history files
				foreach( string ffhf in ffHistoryFiles )
				{
					if( Path.GetFileName(result.ToLower()) == ffhf.ToLower() )
						validFiles.Add(result);
				}
				//Get chrome history files
				foreach( string chf in chHistoryFiles )
				{
					if( Path.GetFileName(result.ToLower()) == chf.ToLower() )
						validFiles.Add(result);
				}
				//Get archived history file
				if( result.Contains("Archived History") )
					validFiles.Add(result);
				//Get index.dat files
				if( Path.GetFileName(result.ToLower()) == "index.dat" )
				{
					validFiles.Add(result);
				}
				//Get safari History.xml
				foreach( string sfhf in sfHistoryFiles )
				{
					if( Path.GetFileName(result.ToLower()) == sfhf.ToLower() )
						validFiles.Add(result);
				}
			}
			if( validFiles.Count == 0 )
			{
				// Nothing is copied, and no destination is asked for, when no file matches.
				MessageBox.Show("No supported browser history data was found in the given path.");
				return;
			}
			FolderBrowserDialog fdr = new FolderBrowserDialog();
			fdr.Description = "Web Historian discovered " + validFiles.Count.ToString() + " history files.\n\nWhere would you like to extract the associated history data?";
			if( fdr.ShowDialog() == DialogResult.OK )
			{
				//Copy the files
				string errlist = "";
				try
				{
					string selectedpath = fdr.SelectedPath;
					foreach( string vf in (string[])validFiles.ToArray(typeof(string)) )
					{
						// Splits on both separator kinds. For example, "C:\a\b\History" gives C:,
						// a, b, History; the loop creates dest\a and dest\b and stops at History.
						string[] components = vf.Split(new char[]{'\\', '/'});
						string currpath = selectedpath;
						// Starting at 1 skips the drive component, e.g. "C:" (empty before a leading "/"). The source folder
						// tree is recreated under the destination, stopping at the file name.
						for( int i=1; i<components.Length; i++ )
						{
							if( components[i] == Path.GetFileName(vf) )
								break;
							currpath += "\\" + components[i];
							if( !Directory.Exists(currpath) )
								Directory.CreateDirectory(currpath);
							// For a path through Content.IE5, every file in each subfolder beside
							// the history file is also copied into a matching subfolder.
							if( components[i].ToLower() == "content.ie5" )
							{
								//Then we also need to get the cache files
								string[] dirlist = Directory.GetDirectories(Path.GetDirectoryName(vf));
								string cachepath = currpath;
								foreach( string dir in dirlist )
								{
									if( dir == "." || dir == ".." )
										continue;
									cachepath += "\\" + Path.GetFileName(dir);
									if( !Directory.Exists(cachepath) )
										Directory.CreateDirectory(cachepath);
									//Copy all the files from the current directory
									string[] dirfiles = Directory.GetFiles(Path.GetDirectoryName(vf) + "\\" + Path.GetFileName(dir));
									foreach( string df in dirfiles )
									{
										try
										{
											File.Copy(df, cachepath + "\\" + Path.GetFileName(df), true);
										}
										catch( Exception ex )
										{
											errlist += "Failed to copy cache file '" + df + "':  " + ex.Message + "\n\n";
											continue;
										}
									}
									// Resets the path so the next subfolder is created directly
									// under currpath, not nested inside the previous one.
									cachepath = currpath;
								}
							}
							else if( components[i].ToLower() == "cookies" && components[i-1].ToLower() == "windows" )
							{
								//Then we also need to get the cookies files
								string[] cookiefiles = Directory.GetFiles(Path.GetDirectoryName(vf));
								foreach( string cf in cookiefiles )
								{
									try
									{
										File.Copy(cf, currpath + "\\" + Path.GetFileName(cf), true);
									}
									catch( Exception ex )
									{
										errlist += "Failed to copy cookie file '" + cf + "':  " + ex.Message + "\n\n";
										continue;
									}
								}
							}
						}
						//Here we copy the actual history file, after we've made sure that the output directory exists
						string outname = selectedpath + "\\" + vf.Substring( Directory.GetDirectoryRoot(vf).Length );
						try
						{
							// A failed copy is recorded and the loop moves on to the next file.
							File.Copy(vf, outname, true); //true = overwrite any files that already exist
						}
						catch( Exception ex )
						{
							errlist += "Failed to copy history file '" + vf + "':  " + ex.Message + "\n\n";
							continue;
						}
					}
					if( errlist == "" )
						MessageBox.Show("Successfully extracted all history data.");
					else
						MessageBox.Show("Extracted history data with the following errors:\n\n" + errlist);
				}
				catch( Exception ex )
				{
					// Errors outside the per-file copies, such as creating or listing folders,
					// stop the whole extraction with one message.
					MessageBox.Show("Unrecoverable error encountered while extracting history data:  " + ex.Message);
				}
			}
		}

		/// <summary>
		/// Applies the chosen UTC offset to the web history grid and saves it in the settings. It
		/// does nothing when there is no grid, no selection or no rows, and it always switches to
		/// the web history tab first.
		/// </summary>
		private void UtcComboBox__SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if( WebHistoryDataGridView == null )
				return;
			if( UtcComboBox_.SelectedItem == null )
				return;
			if( WebHistoryDataGridView.Rows.Count == 0 )
				return;
			HistoryTabControl.SelectedIndex = 0;
			//Check for a data table with already localized dates
			if( !WebHistoryDataGridView.Columns.Contains("LastVisitDateLocal") )
			{
				MessageBox.Show("No UTC adjustment is necessary for this data set.  The times are already shown in UTC.");
				int i=0;
				// The handler is detached while the selection is reset, so the change does not
				// call this method again; it is attached again before returning.
				UtcComboBox_.SelectedIndexChanged -= new System.EventHandler(UtcComboBox__SelectedIndexChanged);
				foreach( object obj in UtcComboBox_.Items )
				{
					// Each combo item must parse as an integer for this comparison.
					if( int.Parse(obj.ToString()) == currentSettings.UtcOffset )
					{
						UtcComboBox_.SelectedIndex = i;
						break;
					}
					i++;
				}
				UtcComboBox_.SelectedIndexChanged += new System.EventHandler(UtcComboBox__SelectedIndexChanged);
				return;
			}
			WebHistoryDataGridView.utcoffset.UtcOffset = int.Parse(UtcComboBox_.SelectedItem.ToString());
			// The offset is saved to the settings before it is applied, so the stored value
			// matches even if applying fails.
			currentSettings.UtcOffset = WebHistoryDataGridView.utcoffset.UtcOffset;
			SaveSettings();
			WebHistoryDataGridView.ApplyUtcOffset(currentSettings.UtcOffset);
		}
		#endregion
		/// <summary>
		/// When disposing, the designer component container is disposed before the base form cleans
		/// up.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
	}
}
