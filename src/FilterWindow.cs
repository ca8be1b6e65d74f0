/*
 * A Windows Forms dialog for building, editing, deleting and choosing named filters over history
 * grids, kept on disk as one XML file. Each filter is an MWHFilter whose parallel arrays hold one
 * rule per index: a single rule has one entry and a chain has several. The constructor loads the
 * stored set into myFilters. SaveFilter and DeleteFilter change that set and rewrite the whole
 * file through SaveMyFilters. While a chain is being built or edited, CurrentFilterChain holds it,
 * and lastFilterIndex tracks which rule of a saved filter the form shows. Apply, double-click and
 * closing each pass the selected list entries to FilterParentWindowCallback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

namespace WebHistorian
{
    public class FilterWindow : Form
    {
        /// <summary>
        /// Receives the selected list entries. ApplyFilterButton_Click,
        /// MyFiltersListbox_MouseDoubleClick and FilterWindow_FormClosing call it directly, so the
        /// owner must assign it before the form can be applied or closed.
        /// </summary>
        public FilterCompleteDelegate FilterParentWindowCallback;
        /// <summary>
        /// Every saved filter lives in this one file under the machine-wide common application data
        /// folder. LoadMyFilters reads it and SaveMyFilters overwrites it as a whole.
        /// </summary>
        public static string MWH_FILTER_FILENAME = Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + "\\QUARIZO\\Web Historian\\MWHFilters.xml";
        /// <summary>
        /// Joins the lower and upper bound of a range into one stored value string; the preview and
        /// the form tell a range from a plain value by whether this text occurs in it. For example,
        /// a range of 1 to 100 is stored as "1", then this separator, then "100".
        /// </summary>
        public static string multipleValueSeparator = "~~!!~~!!..~[]1010wh";

        // contains key value pair of allowed history item and the field names
        // for that history item.
        Dictionary<string, string[]> AllowedHistoryItems;

        // contains all of the filters we've saved
        MWHFilters myFilters;

        // contains values submitted to the filter
        ArrayList CurrentFilterChain;

        // used for tracking EDIT calls in a chain
        int lastFilterIndex = -1;

        private IContainer components;
        private Button ApplyFilterButton;
        private Button StartChainButton;
        private TabControl FiltersTabControl;
        private TabPage MyFiltersTabPage;
        private TabPage NewFilterTabPage;
        private Label label9;
        private TextBox FilterPreviewTextbox;
        private DateTimePicker FilterDateRange2;
        private Label label8;
        private DateTimePicker FilterDateRange1;
        private TextBox FilterRange2;
        private Label label7;
        private TextBox FilterRange1;
        private Label label6;
        private ComboBox FilterFieldName;
        private Label label5;
        private Label label3;
        private Label label2;
        private TextBox FilterValue;
        private Label label1;
        private ComboBox FilterHistoryItem;
        private Button NewFilterButton;
        private Button DeleteFilterButton;
        private ListBox MyFiltersListbox;
        private Button SaveFilterButton;
        private Button EditFilterButton;
        private Label FilterNoteLabel;
        private ComboBox ValueVerb;
        private Button NextInChainButton;
        private Label label10;
        private TextBox FilterName;
        private ComboBox FilterLogicalOp;
        private Label label4;

        /// <summary>
        /// itemMap maps each history item name to the field names offered for it; its keys fill the
        /// history item list, and FilterHistoryItem_SelectedIndexChanged reads its values.
        /// </summary>
        public FilterWindow(Dictionary<string, string[]> itemMap)
        {
            InitializeComponent();
            AllowedHistoryItems = itemMap;
            CurrentFilterChain = new ArrayList();

            if (itemMap.Count <= 0)
            {
                MessageBox.Show("Fatal error:  empty dictionary.");
                Close();
            }

            // LoadMyFilters assigns myFilters through the ref argument. On success it holds either
            // the file's filters or an empty MWHFilters when no file exists.
            if (!LoadMyFilters(ref myFilters))
            {
                Close();
            }


            foreach (KeyValuePair<string, string[]> fields in itemMap)
            {
                FilterHistoryItem.Items.Add(fields.Key);
            }
 

            // Must follow the load, because PopulateMyFiltersDropdown returns without listing
            // anything while myFilters or its array is null.
            PopulateMyFiltersDropdown();

            // Index 0 is "IS" for the verb and "AND" for the operator, as added in
            // InitializeComponent.
            ValueVerb.SelectedIndex = 0;
            FilterLogicalOp.SelectedIndex = 0;

        }

        /// <summary>
        /// The entries still carry the " (chain)" suffix from PopulateMyFiltersDropdown. Close then
        /// raises FormClosing, whose handler calls the callback again with the same selection.
        /// </summary>
        private void ApplyFilterButton_Click(object sender, EventArgs e)
        {
            string[] FiltersToApply = new string[MyFiltersListbox.SelectedItems.Count];
            MyFiltersListbox.SelectedItems.CopyTo(FiltersToApply, 0);
            FilterParentWindowCallback(FiltersToApply);
            this.Close();
        }

        /// <summary>
        /// Keeps a typed value and the numeric range apart: any text clears and disables both range
        /// boxes, and clearing the text enables them again. For example, emptying the value while
        /// FilterRange1 is empty refills the boxes with 1 and 100 and disables the verb.
        /// </summary>
        private void FilterValue_TextChanged(object sender, EventArgs e)
        {

            // reset field values if a field value is entered
            if (FilterValue.Text != "")
            {
                ValueVerb.Enabled = true;
                FilterRange1.Text = "";
                FilterRange2.Text = "";

                FilterRange1.Enabled = false;
                FilterRange2.Enabled = false;
            }
            else
            {
                // set it to the default
                if (FilterRange1.Text == "")
                {
                    ValueVerb.Enabled = false;
                    FilterRange1.Text = "1";
                    FilterRange2.Text = "100";

                    FilterRange1.Enabled = true;
                    FilterRange2.Enabled = true;
                }
                else
                {
                    FilterRange1.Enabled = true;
                    FilterRange2.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Edit and Delete are enabled on any selection change, but Apply only when an item is
        /// actually selected.
        /// </summary>
        private void MyFiltersDropDown_SelectedIndexChanged(object sender, EventArgs e)
        {
            EditFilterButton.Enabled = true;
            DeleteFilterButton.Enabled = true;

            if (MyFiltersListbox.SelectedItem != null)
                ApplyFilterButton.Enabled = true;
        }

        /// <summary>
        /// Applies the selection the same way ApplyFilterButton_Click does, including the second
        /// callback from the closing handler.
        /// </summary>
        private void MyFiltersListbox_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            string[] FiltersToApply = new string[MyFiltersListbox.SelectedItems.Count];
            MyFiltersListbox.SelectedItems.CopyTo(FiltersToApply, 0);
            FilterParentWindowCallback(FiltersToApply);
            this.Close();
        }

        /// <summary>
        /// Adds the form's rule to CurrentFilterChain. The button's label picks the path: "Start
        /// Chain" creates a new one-rule filter, and any other label appends to the chain filter
        /// whose name equals FilterName. Afterwards the name and history item are locked so that
        /// later rules join the same filter. The preview is rebuilt before ClearForm(false) empties
        /// only the rule inputs.
        /// </summary>
        private void StartChainButton_Click(object sender, EventArgs e)
        {

            if (!ValidateForm())
                return;

            // process filter additions to chain
            if (StartChainButton.Text == "Start Chain")
            {
                // starting a new chain
                MWHFilter newFilter = new MWHFilter();

                newFilter.historyItem = (string)FilterHistoryItem.SelectedItem;

                //
                // Create one item filter chains to list all filter properties uniformly
                //
                newFilter.fieldNameArray = new string[] { (string)FilterFieldName.SelectedItem };
                // Even the first rule stores an operator. In the preview, logicalArray[i] links
                // rule i to rule i+1.
                newFilter.logicalArray = new string[] { (string)FilterLogicalOp.SelectedItem };
                // A typed value takes precedence over a range, and only a typed value records a
                // verb. A range rule keeps the empty verb array from the MWHFilter constructor.
                if (FilterValue.Text != "")
                {
                    newFilter.verbArray = new string[] { (string)ValueVerb.SelectedItem };
                    newFilter.fieldValueArray = new string[] { FilterValue.Text };
                }
                else
                {
                    // A date range is stored as two UTC FILETIME tick counts joined by the
                    // separator, which PopulateFilterForm and the preview parse back as longs.
                    // Other ranges keep the two box texts exactly as typed.
                    if (IsDateField(newFilter.fieldNameArray[0]))
                        newFilter.fieldValueArray = new string[] { FilterDateRange1.Value.ToFileTimeUtc().ToString() + multipleValueSeparator + FilterDateRange2.Value.ToFileTimeUtc().ToString() };
                    else
                        newFilter.fieldValueArray = new string[] { FilterRange1.Text + multipleValueSeparator + FilterRange2.Text };

                }

                newFilter.filterName = FilterName.Text;

                // The new label routes the next click to the append branch below;
                // SaveFilterButton_Click sets it back to "Start Chain".
                StartChainButton.Text = "Add to Chain";
                CurrentFilterChain.Add(newFilter);
            }
            else
            {
                // process additions to chain
                MWHFilter[] Chain;
                // ToArray copies references, so resizing arrays on filterPart changes the same
                // MWHFilter object that CurrentFilterChain holds.
                Chain = (MWHFilter[])CurrentFilterChain.ToArray(typeof(MWHFilter));
                foreach (MWHFilter filterPart in Chain)
                {
                    // The names must match exactly. If no chain filter matches, nothing is
                    // appended, but the controls below are still updated.
                    if (filterPart.filterName == FilterName.Text)
                    {
                        // Each array grows by one, and the new rule goes in the last slot. For
                        // example, a chain with 2 rules grows to length 3 and the new rule is at
                        // index 2.
                        Array.Resize(ref filterPart.fieldNameArray, filterPart.fieldNameArray.Length + 1);
                        filterPart.fieldNameArray[filterPart.fieldNameArray.Length - 1] = (string)FilterFieldName.SelectedItem;

                        Array.Resize(ref filterPart.logicalArray, filterPart.logicalArray.Length + 1);
                        filterPart.logicalArray[filterPart.logicalArray.Length - 1] = (string)FilterLogicalOp.SelectedItem;

                        // A null value array becomes a one-slot array for this rule.
                        if (filterPart.fieldValueArray != null)
                            Array.Resize(ref filterPart.fieldValueArray, filterPart.fieldValueArray.Length + 1);
                        else
                            filterPart.fieldValueArray = new string[1];

                        // The verb array grows to the value array's length, so each verb sits at
                        // its value's index; a range rule leaves its verb null.
                        if (filterPart.verbArray != null)
                            Array.Resize(ref filterPart.verbArray, filterPart.fieldValueArray.Length);
                        else
                            filterPart.verbArray = new string[filterPart.fieldValueArray.Length];

                        // CONTAINS or IS (only if a value was manually entered in FilterValue)
                        if (FilterValue.Text != "")
                        {
                            filterPart.verbArray[filterPart.verbArray.Length - 1] = (string)ValueVerb.SelectedItem;
                            filterPart.fieldValueArray[filterPart.fieldValueArray.Length - 1] = FilterValue.Text;
                            // Ends the search after the first filter with this name, so only that
                            // filter gains the rule.
                            break;
                        }

                        // date range handling
                        if (IsDateField(filterPart.fieldNameArray[filterPart.fieldNameArray.Length - 1]))
                            filterPart.fieldValueArray[filterPart.fieldValueArray.Length - 1] = FilterDateRange1.Value.ToFileTimeUtc().ToString() + multipleValueSeparator + FilterDateRange2.Value.ToFileTimeUtc().ToString();
                        else
                            filterPart.fieldValueArray[filterPart.fieldValueArray.Length - 1] = FilterRange1.Text + multipleValueSeparator + FilterRange2.Text;
                        // A range rule leaves its verb slot null, which ValidateFilter accepts
                        // because it only limits the verb array to the value array's length.
                        break;
                    }
                }

            }


            // Locking the name keeps later clicks matching the same chain filter; ClearForm(true)
            // unlocks it.
            FilterName.Enabled = false;
            FilterNoteLabel.Visible = true;
            FilterHistoryItem.Enabled = false;
            SaveFilterButton.Enabled = true;

            UpdateFilterPreviewTextbox();

            ClearForm(false);

        }

        /// <summary>
        /// With a pending chain, the form's current rule is written back only in edit mode
        /// (lastFilterIndex &gt;= 0); then every chain filter is saved and the chain is emptied.
        /// With no chain, the form becomes a new single-rule filter. ClearForm(true) ends both
        /// paths.
        /// </summary>
        private void SaveFilterButton_Click(object sender, EventArgs e)
        {

            // save the filters
            if (CurrentFilterChain.Count > 0)
            {
                MWHFilter[] Chain;

                // .. we're here if either we started a new chain with the 'start chain' button or if we're currently editing a chain
                // if we're editing, we need to process the last value for the updated chain
                if (lastFilterIndex >= 0)
                {
                    // Validation comes first so that a rejected form leaves the stored rule
                    // untouched and keeps the chain pending.
                    if (!ValidateForm())
                        return;

                    Chain = (MWHFilter[])CurrentFilterChain.ToArray(typeof(MWHFilter));

                    foreach (MWHFilter filterPart in Chain)
                    {
                        // Strips the list suffix in case the name box holds a list entry rather
                        // than a stored name.
                        if (filterPart.filterName == FilterName.Text.Replace(" (chain)", ""))
                        {
                            // Overwrites the rule at lastFilterIndex in place, so array lengths
                            // and the other rules stay as they were.
                            filterPart.fieldNameArray[lastFilterIndex] = FilterFieldName.Text;
                            filterPart.logicalArray[lastFilterIndex] = (string)FilterLogicalOp.SelectedItem;

                            if (FilterValue.Text != "")
                            {
                                filterPart.verbArray[lastFilterIndex] = (string)ValueVerb.SelectedItem;
                                filterPart.fieldValueArray[lastFilterIndex] = FilterValue.Text;
                                break;
                            }
                            else
                            {
                                // Same encoding as in StartChainButton_Click: FILETIME pair for
                                // date fields, box texts for other ranges.
                                if (IsDateField((string)FilterFieldName.SelectedItem))
                                    filterPart.fieldValueArray[lastFilterIndex] = FilterDateRange1.Value.ToFileTimeUtc().ToString() + multipleValueSeparator + FilterDateRange2.Value.ToFileTimeUtc().ToString();
                                else
                                    filterPart.fieldValueArray[lastFilterIndex] = FilterRange1.Text + multipleValueSeparator + FilterRange2.Text;
                                break;
                            }

                            
                        }
                    }
                }

                // now save all the chain filters we've got
                Chain = (MWHFilter[])CurrentFilterChain.ToArray(typeof(MWHFilter));
                // SaveFilter replaces any stored filter with the same name and rewrites the file
                // once per filter.
                foreach (MWHFilter newFilter in Chain)
                {
                    // save the filter
                    SaveFilter(newFilter);
                }

                // Clearing the chain and restoring the label puts the next Start Chain click back
                // on the new-filter path.
                CurrentFilterChain.Clear();
                PopulateMyFiltersDropdown();
                StartChainButton.Text = "Start Chain";

                FilterNoteLabel.Visible = false;
                ApplyFilterButton.Enabled = true;
                FilterHistoryItem.Enabled = true;
                FilterName.Enabled = true;
            }
            else
            {
                // creating a single rule

                if (!ValidateForm())
                    return;

                // Builds the same one-element layout as StartChainButton_Click, so single rules
                // and chains are read the same way.
                MWHFilter filter = new MWHFilter();
                filter.historyItem = (string)FilterHistoryItem.SelectedItem;
                filter.fieldNameArray = new string[] { (string)FilterFieldName.SelectedItem };
                filter.logicalArray = new string[] { (string)FilterLogicalOp.SelectedItem };
                if (FilterValue.Text != "")
                {
                    filter.verbArray = new string[] { (string)ValueVerb.SelectedItem };
                    filter.fieldValueArray = new string[] { FilterValue.Text };
                }
                else
                {
                    if (IsDateField(filter.fieldNameArray[0]))
                        filter.fieldValueArray = new string[] { FilterDateRange1.Value.ToFileTimeUtc().ToString() + multipleValueSeparator + FilterDateRange2.Value.ToFileTimeUtc().ToString() };
                    else
                        filter.fieldValueArray = new string[] { FilterRange1.Text + multipleValueSeparator + FilterRange2.Text };

                }

                filter.filterName = FilterName.Text;
                // A filter with the same name as a stored one replaces it.
                SaveFilter(filter);

                PopulateMyFiltersDropdown();
                ApplyFilterButton.Enabled = true;

                // Leaves chain-edit mode if an earlier edit left the Next in Chain button showing.
                if (NextInChainButton.Visible)
                {
                    StartChainButton.Text = "Start Chain";
                    NextInChainButton.Visible = false;
                }
            }



            // Resets lastFilterIndex to -1 and unlocks the name and history item.
            ClearForm(true);
        }

        /// <summary>
        /// Fills the field list with the fields mapped to the chosen history item. A null or
        /// unmapped item leaves the list as it was.
        /// </summary>
        private void FilterHistoryItem_SelectedIndexChanged(object sender, EventArgs e)
        {

            string selected = (string)FilterHistoryItem.SelectedItem;

            if (selected == null)
                return;

            if (!AllowedHistoryItems.ContainsKey(selected))
                return;


            FilterFieldName.Items.Clear();
            foreach (string field in AllowedHistoryItems[selected])
            {
                FilterFieldName.Items.Add(field);
            }
            FilterFieldName.Enabled = true;


        }

        /// <summary>
        /// Enables the inputs that suit the field: date fields use the two pickers, "visitcount"
        /// uses the numeric range, and other fields allow a typed value with a verb or a range.
        /// Returns early on an empty selection, which occurs when ClearForm sets SelectedItem to
        /// null.
        /// </summary>
        private void FilterFieldName_SelectedIndexChanged(object sender, EventArgs e)
        {
            string field = (string)FilterFieldName.SelectedItem;

            if (String.IsNullOrEmpty(field))
                return;

            SaveFilterButton.Enabled = true;
            StartChainButton.Enabled = true;

            if (IsDateField(field))
            {
                FilterDateRange1.Enabled = true;
                FilterDateRange2.Enabled = true;

                FilterValue.Enabled = false;
                FilterRange1.Enabled = false;
                FilterRange2.Enabled = false;
                ValueVerb.Enabled = false;


                // Emptying the value raises FilterValue_TextChanged if the text was not already
                // empty.
                FilterValue.Text = "";
                return;
            }

            if (IsIntegerField(field))
            {
                FilterDateRange1.Enabled = false;
                FilterDateRange2.Enabled = false;

                FilterValue.Enabled = false;
                FilterValue.Text = "";

                FilterRange1.Enabled = true;
                FilterRange2.Enabled = true;
                ValueVerb.Enabled = false;


                return;
            }

            // other fields should be text input
            FilterDateRange1.Enabled = false;
            FilterDateRange2.Enabled = false;

            FilterValue.Enabled = true;
            FilterRange1.Enabled = true;
            FilterRange2.Enabled = true;
            ValueVerb.Enabled = true;


            return;
        }

        /// <summary>
        /// Index 1 is the New Filter tab. A full clear also ends any edit mode.
        /// </summary>
        private void NewFilterButton_Click(object sender, EventArgs e)
        {
            FiltersTabControl.SelectedIndex = 1;
            ClearForm(true);
        }

        /// <summary>
        /// Only the first selected entry is deleted, after a Yes answer; No and Cancel do nothing.
        /// DeleteFilter strips the " (chain)" suffix itself.
        /// </summary>
        private void DeleteFilterButton_Click(object sender, EventArgs e)
        {
            if (MyFiltersListbox.SelectedItem == null)
                return;
            if (MessageBox.Show("Delete this filter?", "Confirm delete", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation) == DialogResult.Yes)
            {
                DeleteFilter((string)MyFiltersListbox.SelectedItem);
                PopulateMyFiltersDropdown();
            }
        }

        /// <summary>
        /// Loads the first selected filter into the form. The lookup uses the stored name, so the
        /// list suffix is removed first. Filters whose history item has no entry in
        /// AllowedHistoryItems cannot be edited because their field list could not be filled.
        /// </summary>
        private void EditFilterButton_Click(object sender, EventArgs e)
        {
            if (MyFiltersListbox.SelectedItems.Count == 0)
                return;

            string selectedFilter = ((string)(MyFiltersListbox.SelectedItems[0])).Replace(" (chain)", "");

            MWHFilter[] filters = myFilters.filters;
            FiltersTabControl.SelectedIndex = 1;
            foreach (MWHFilter filter in filters)
            {
                if (filter.filterName == selectedFilter)
                {

                    if (!AllowedHistoryItems.ContainsKey(filter.historyItem))
                    {
                        MessageBox.Show("You cannot edit this filter, because no data has been loaded for the history type '" + filter.historyItem + "'");
                        break;
                    }

                    // handle the case where EDIT is clicked on a chained item
                    if (filter.fieldNameArray.Length > 1)
                    {
                        // For a chain, the saved filter object itself goes into
                        // CurrentFilterChain, so Save writes its changes back into that same
                        // instance.
                        NextInChainButton.Visible = true;
                        StartChainButton.Enabled = true;
                        StartChainButton.Text = "Add to Chain";
                        CurrentFilterChain.Clear();
                        CurrentFilterChain.Add(filter);
                        UpdateFilterPreviewTextbox();

                    }

                    // Setting 0 marks edit mode. SaveFilterButton_Click then writes the form into
                    // rule 0 unless Next in Chain has moved on.
                    lastFilterIndex = 0;
                    PopulateFilterForm(filter, ref lastFilterIndex);

                    SaveFilterButton.Enabled = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Shows the next rule of the saved filter named in FilterName. PopulateFilterForm wraps
        /// the index, so with 3 rules, clicks go 0, 1, 2, 0.
        /// </summary>
        private void NextInChainButton_Click(object sender, EventArgs e)
        {

            MWHFilter[] filters = myFilters.filters;
            foreach (MWHFilter filter in filters)
            {
                if (filter.filterName == FilterName.Text)
                {
                    lastFilterIndex++;
                    PopulateFilterForm(filter, ref lastFilterIndex);
                    break;
                }
            }
        }

        /// <summary>
        /// Checks the shape of one deserialized filter: both names are set, the history item is one
        /// of four grid names, field and value arrays match in length, the verb array is no longer
        /// than the value array, and chains have one operator per field. For example, two fields
        /// with two values and one verb pass, while two fields with one value fail.
        /// </summary>
        public static bool ValidateFilter(FilterWindow.MWHFilter filter)
        {
            // XML serialized objects don't have data validation, unfortunately.  Validate object
            // to ensure it wasn't tampered with prior to use.
            if (filter.historyItem == null || filter.filterName == null)
                return false;

            if (!(filter.historyItem == "WebHistoryDataGridView" || filter.historyItem == "CookieHistoryDataGridView" 
                || filter.historyItem == "FileDownloadHistoryDataGridView" || filter.historyItem == "FormHistoryDataGridView"))
                return false;

            if (filter.fieldNameArray == null)
                return false;

            if (filter.fieldValueArray != null && filter.verbArray == null)
                return false;

            if (filter.fieldNameArray.Length != filter.fieldValueArray.Length)
                return false;

            if (filter.verbArray != null && filter.verbArray.Length > filter.fieldValueArray.Length)
                return false;

            // Only multi-rule filters need operators; a single rule passes with any logicalArray.
            if (filter.fieldNameArray.Length > 1)
            {
                if (filter.logicalArray == null)
                    return false;

                if (filter.logicalArray.Length != filter.fieldNameArray.Length)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Shows a message and returns false at the first failing check. The order is: history item
        /// and field, a value source, integer range bounds, operator, name.
        /// </summary>
        private bool ValidateForm()
        {
            // validate filter form data
            if (FilterHistoryItem.SelectedItem == null || FilterFieldName.SelectedItem == null)
            {
                MessageBox.Show("Please select a history item and field name");
                return false;
            }

            if (String.IsNullOrEmpty((string)FilterHistoryItem.SelectedItem) || String.IsNullOrEmpty((string)FilterFieldName.SelectedItem))
            {
                MessageBox.Show("Please select a history item and field name");
                return false;
            }

            // When both date pickers are disabled and no value is typed, both range bounds are
            // required.
            if (!FilterDateRange1.Enabled && !FilterDateRange2.Enabled && FilterValue.Text == "")
            {
                if (FilterRange1.Text == "" || FilterRange2.Text == "")
                {
                    MessageBox.Show("Please specify a date range, filter value or value range.");
                    return false;
                }
            }

            // Runs whenever both range boxes hold text, even if a value or date range will be
            // used. Each bound must parse as an int, so "1" and "abc" fail.
            if (FilterRange1.Text != "" && FilterRange2.Text != "")
            {
                int tmp = 0;
                if (!int.TryParse(FilterRange1.Text, out tmp) || !int.TryParse(FilterRange2.Text, out tmp))
                {
                    MessageBox.Show("The value range must be an integer type.");
                    return false;
                }
            }

            if (FilterLogicalOp.SelectedItem == null)
            {
                MessageBox.Show("Please select a logical operator.");
                return false;
            }

            if (FilterName.Text == "")
            {
                MessageBox.Show("Please specify a filter name.");
                return false;
            }

            return true;
        }


        /// <summary>
        /// Compares case-insensitively through ToLower against a fixed list; field must not be
        /// null. Ranges on these fields are stored as FILETIME pairs.
        /// </summary>
        public static bool IsDateField(string field)
        {
            if (field.ToLower() == "lastvisitdate" || field.ToLower() == "created" || field.ToLower() == "creationdate" || 
                field.ToLower() == "expirationdate" || field.ToLower() == "lastaccesseddate" || field.ToLower() == "lastmodifieddate" || 
                field.ToLower() == "startdate" || field.ToLower() == "enddate" || field.ToLower() == "lastcheckeddate" || field.ToLower() == "firstuseddate" || 
                field.ToLower() == "lastuseddate" || field.ToLower() == "lastcheckeddate" || field.ToLower() == "lastcachesynchdate" || field.ToLower() == "firstbookmarkdate" ||
                field.ToLower() == "lastvisitdatelocal")
                return true;
            return false;
        }

        /// <summary>
        /// Only "visitcount", in any case, counts as an integer field.
        /// </summary>
        public static bool IsIntegerField(string field)
        {
            if (field.ToLower() == "visitcount")
                return true;
            return false;
        }
        #region FILTER SAVE/LOAD/VALIDATION FUNCTIONS

        /// <summary>
        /// Replaces by name: any stored filter with this name is removed, the new one is appended
        /// at the end, and the file is written. An edited filter therefore moves to the end of the
        /// list.
        /// </summary>
        private void SaveFilter(MWHFilter filter)
        {
            // first see if it exists.  if it does, delete it
            DeleteFilter(filter.filterName);

            // Relies on myFilters.filters being non-null; the MWHFilters constructor starts it as
            // an empty array.
            int numFilters = myFilters.filters.Length;
            Array.Resize(ref myFilters.filters, numFilters + 1);
            myFilters.filters[numFilters] = filter;
            SaveMyFilters(myFilters);
        }

        /// <summary>
        /// Rebuilds the array without every filter whose name equals filterName minus " (chain)",
        /// then rewrites the file. For example, "Recent (chain)" removes the stored filter named
        /// "Recent".
        /// </summary>
        private void DeleteFilter(string filterName)
        {
            // load the filters, delete the one we don't need, save the rest again to overwrite
            MWHFilter[] filters = myFilters.filters;

            ArrayList filteredArrayList = new ArrayList();
            foreach (MWHFilter filter in filters)
            {
                if (filterName.Replace(" (chain)","") != filter.filterName)
                    filteredArrayList.Add(filter);
            }

            MWHFilter[] filteredFilters = (MWHFilter[])filteredArrayList.ToArray(typeof(MWHFilter));
           
            myFilters.filters = filteredFilters;
            SaveMyFilters(myFilters);

            // With nothing left to choose, Apply is disabled.
            if (myFilters.filters.Length == 0)
            {
                ApplyFilterButton.Enabled = false;
            }
        }

        /// <summary>
        /// Serializes the whole set, overwriting the file rather than appending. A null set is
        /// ignored, and errors are shown in a message box rather than thrown.
        /// </summary>
        public static void SaveMyFilters(MWHFilters myFilters)
        {
            if (myFilters == null)
                return;

            try
            {
                XmlSerializer xs = new XmlSerializer(typeof(MWHFilters));
                TextWriter tw = new StreamWriter(MWH_FILTER_FILENAME, false);
                xs.Serialize(tw, myFilters);
                tw.Close();

            }
            catch (Exception ex)
            {
                MessageBox.Show("Serialization error:  " + ex.Message);
            }

        }

        /// <summary>
        /// Returns the result through the ref argument. With no file, it creates an empty set and
        /// returns true. Creating the serializer, opening the file, parsing, or any filter failing
        /// ValidateFilter shows a message and returns false.
        /// </summary>
        public static bool LoadMyFilters(ref MWHFilters myFilters)
        {
            // see if we have filters -- if so, load them.
            if (File.Exists(MWH_FILTER_FILENAME))
            {
                XmlSerializer xs;

                try
                {
                    xs = new XmlSerializer(typeof(MWHFilters));
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Failed to instantiate XML serializer from the given class.\n\n" + ex.Message);
                    return false;

                }

                FileStream fs;
                try
                {
                    fs = new FileStream(MWH_FILTER_FILENAME, FileMode.Open);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("File read error:  " + ex.Message);
                    return false;
                }

                try
                {
                    XmlReaderSettings readerSettings = new XmlReaderSettings();
                    // With DTD processing prohibited and no resolver, a DTD in the file raises an
                    // exception that the catch below turns into false, and external references are
                    // not resolved.
                    readerSettings.DtdProcessing = DtdProcessing.Prohibit;
                    readerSettings.XmlResolver = null;
                    myFilters = (MWHFilters)xs.Deserialize(XmlReader.Create(fs, readerSettings));
                }
                catch (Exception ex)
                {
                    fs.Close();
                    MessageBox.Show("Deserialization error:  " + ex.Message);
                    return false;
                }

                fs.Close();

                // validate the retrieved data -- XML serialized objects don't have a way of
                // preserving data validity, unfortunately (they do have schemas, but can't have constraints)
                MWHFilter[] filters = myFilters.filters;
                foreach (MWHFilter filter in filters)
                {
                    if (!ValidateFilter(filter))
                    {
                        MessageBox.Show("One or more filters are invalid.  The filter XML file is corrupt.  Please delete it and retry.");
                        // Clearing the array makes PopulateMyFiltersDropdown return without
                        // listing anything.
                        myFilters.filters = null;
                        return false;
                    }
                }


            }
            else // empty filters
            {
                myFilters = new MWHFilters();
            }
            return true;
        }

        #endregion

        #region FORM POPULATION & UI HELPERS

        /// <summary>
        /// Writes one line per rule of every pending chain filter: "HistoryItem.Field VERB value"
        /// or "HistoryItem.Field BETWEEN a AND b". Rules are joined by their operator and a CRLF.
        /// For example, with history item H, rules A IS x and B from 1 to 5, and AND, the text
        /// reads "H.A IS x AND", then "H.B BETWEEN 1 AND 5".
        /// </summary>
        private void UpdateFilterPreviewTextbox()
        {
            string tmp = "";

            MWHFilter[] Chain;
            Chain = (MWHFilter[])CurrentFilterChain.ToArray(typeof(MWHFilter));

            foreach (MWHFilter filter in Chain)
            {
                string firstpart = filter.historyItem;
                for (int i = 0; i < filter.fieldNameArray.Length; i++)
                {
                    tmp += firstpart + "." + filter.fieldNameArray[i];
                    // A value without the separator is a plain value and needs a verb at the same
                    // index.
                    if (!filter.fieldValueArray[i].Contains(multipleValueSeparator))
                        tmp += " " + filter.verbArray[i] + " " + filter.fieldValueArray[i] ;
                    else
                    {
                        if (IsDateField(filter.fieldNameArray[i]))
                        {
                            string[] tmpstr = filter.fieldValueArray[i].Split(new string[] { multipleValueSeparator }, StringSplitOptions.None);
                            long int1;
                            long int2;
                            // Both bounds must parse as long FILETIME counts. If either fails,
                            // nothing is appended for this range.
                            bool isNum1 = long.TryParse(tmpstr[0], out int1);
                            bool isNum2 = long.TryParse(tmpstr[1], out int2);
                            if (isNum1 && isNum2)
                                tmp += " BETWEEN " + DateTime.FromFileTimeUtc(int1).ToShortDateString() + " AND " + DateTime.FromFileTimeUtc(int2).ToShortDateString();
                        }
                        else
                        {
                            string[] tmpstr = filter.fieldValueArray[i].Split(new string[] { multipleValueSeparator }, StringSplitOptions.None);
                            tmp += " BETWEEN " + tmpstr[0] + " AND " + tmpstr[1];
                        }
                    }

                    // The operator is written after every rule except the last, so the last rule's
                    // operator never appears.
                    if (i+1 < filter.fieldNameArray.Length)
                        tmp += " " + filter.logicalArray[i] + "\r\n";
                }
                
            }

            FilterPreviewTextbox.Text = tmp;
            FilterPreviewTextbox.Refresh();
        }



        /// <summary>
        /// Rebuilds the list from myFilters and appends " (chain)" to filters with more than one
        /// field. Other methods strip that suffix to get back the stored name.
        /// </summary>
        private void PopulateMyFiltersDropdown()
        {
            if (myFilters == null)
                return;
            if (myFilters.filters == null)
                return;

            MyFiltersListbox.Items.Clear();
            MWHFilter[] filters = myFilters.filters;
            string tmp;
            foreach (MWHFilter filter in filters)
            {
                tmp = filter.filterName;
                if (filter.fieldNameArray.Length > 1)
                    tmp = tmp + " (chain)";
                MyFiltersListbox.Items.Add(tmp);
            }
        }

        /// <summary>
        /// Loads the rule at index into the form. An index past the end wraps to 0 through ref,
        /// which also resets the caller's lastFilterIndex. Any exception is swallowed, which can
        /// leave the form partly filled.
        /// </summary>
        private void PopulateFilterForm(MWHFilter filter, ref int index)
        {
            if (filter == null)
                return;

            if (filter.fieldNameArray == null)
                return;

            if (index >= filter.fieldNameArray.Length)
                index = 0;

            try
            {
                // The history item is set first so its handler fills the field list before the
                // field is selected; selecting the field then sets which inputs are enabled.
                FilterHistoryItem.SelectedItem = filter.historyItem;
                FilterFieldName.SelectedItem = filter.fieldNameArray[index];
                FilterName.Text = filter.filterName;
                FilterLogicalOp.SelectedItem = filter.logicalArray[index];

                // Date fields parse a FILETIME pair, other values containing the separator parse
                // an int range, and anything else is a plain value with its verb.
                if (IsDateField(filter.fieldNameArray[index]))
                {
                    string[] tmp = filter.fieldValueArray[index].Split(new string[] { multipleValueSeparator }, StringSplitOptions.None);
                    
                    long int1;
                    long int2;
                    bool isNum1 = long.TryParse(tmp[0], out int1);
                    bool isNum2 = long.TryParse(tmp[1], out int2);
                    if (isNum1 && isNum2)
                    {
                        FilterDateRange1.Value = DateTime.FromFileTimeUtc(int1);
                        FilterDateRange2.Value = DateTime.FromFileTimeUtc(int2);
                    }
                }
                else if (filter.fieldValueArray[index].Contains(multipleValueSeparator))
                {
                    string[] tmp = filter.fieldValueArray[index].Split(new string[] { multipleValueSeparator }, StringSplitOptions.None);
                    int int1;
                    int int2;
                    bool isNum1 = int.TryParse(tmp[0], out int1);
                    bool isNum2 = int.TryParse(tmp[1], out int2);
                    if (isNum1 && isNum2)
                    {
                        FilterRange1.Text = int1.ToString();
                        FilterRange2.Text = int2.ToString();
                    }
                }
                else
                {
                    ValueVerb.SelectedItem = filter.verbArray[index];
                    FilterValue.Text = filter.fieldValueArray[index];
                }
            }
            catch (Exception) { }
        }

        #endregion

        /// <summary>
        /// With resetAll false, only the rule inputs are cleared, keeping the name, history item
        /// and preview for the next chain rule. With true, edit mode also ends and the locked
        /// controls are released.
        /// </summary>
        private void ClearForm(bool resetAll)
        {
            // A null selection makes FilterFieldName_SelectedIndexChanged return early.
            FilterFieldName.SelectedItem = null;

            ValueVerb.ResetText();

            FilterValue.ResetText();

            FilterRange1.ResetText();

            FilterRange2.ResetText();

            FilterDateRange1.ResetText();

            FilterDateRange2.ResetText();

            if (resetAll)
            {
                // No rule of a saved filter is being edited any more.
                lastFilterIndex = -1;

                FilterHistoryItem.ResetText();
                FilterHistoryItem.Enabled = true;
                FilterPreviewTextbox.ResetText();
                FilterName.Enabled = true;
                FilterName.ResetText();
            }
        }

        /// <summary>
        /// Reports the current selection however the form closes, so the owner receives an empty
        /// array when nothing is selected.
        /// </summary>
        private void FilterWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            string[] FiltersToApply = new string[MyFiltersListbox.SelectedItems.Count];
            MyFiltersListbox.SelectedItems.CopyTo(FiltersToApply, 0);
            FilterParentWindowCallback(FiltersToApply);
        }

        /// <summary>
        /// Disposes the designer container when called with disposing true, then lets the base form
        /// dispose its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls and wires the handlers. Apply, Start Chain, Save,
        /// Edit, Delete, the field list and both date pickers start disabled. The value starts as
        /// "*" and the range as 1 to 100.
        /// </summary>
        private void InitializeComponent()
        {
            this.ApplyFilterButton = new Button();
            this.StartChainButton = new Button();
            this.FiltersTabControl = new TabControl();
            this.MyFiltersTabPage = new TabPage();
            this.EditFilterButton = new Button();
            this.DeleteFilterButton = new Button();
            this.MyFiltersListbox = new ListBox();
            this.NewFilterButton = new Button();
            this.NewFilterTabPage = new TabPage();
            this.FilterLogicalOp = new ComboBox();
            this.label4 = new Label();
            this.label10 = new Label();
            this.FilterName = new TextBox();
            this.NextInChainButton = new Button();
            this.ValueVerb = new ComboBox();
            this.FilterNoteLabel = new Label();
            this.SaveFilterButton = new Button();
            this.label9 = new Label();
            this.FilterPreviewTextbox = new TextBox();
            this.FilterDateRange2 = new DateTimePicker();
            this.label8 = new Label();
            this.FilterDateRange1 = new DateTimePicker();
            this.FilterRange2 = new TextBox();
            this.label7 = new Label();
            this.FilterRange1 = new TextBox();
            this.label6 = new Label();
            this.FilterFieldName = new ComboBox();
            this.label5 = new Label();
            this.label3 = new Label();
            this.label2 = new Label();
            this.FilterValue = new TextBox();
            this.label1 = new Label();
            this.FilterHistoryItem = new ComboBox();
            this.FiltersTabControl.SuspendLayout();
            this.MyFiltersTabPage.SuspendLayout();
            this.NewFilterTabPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // ApplyFilterButton
            // 
            this.ApplyFilterButton.Enabled = false;
            this.ApplyFilterButton.Location = new Point(260, 454);
            this.ApplyFilterButton.Name = "ApplyFilterButton";
            this.ApplyFilterButton.Size = new Size(75, 23);
            this.ApplyFilterButton.TabIndex = 5;
            this.ApplyFilterButton.Text = "Apply";
            this.ApplyFilterButton.UseVisualStyleBackColor = true;
            this.ApplyFilterButton.Click += new EventHandler(this.ApplyFilterButton_Click);
            // 
            // StartChainButton
            // 
            this.StartChainButton.Enabled = false;
            this.StartChainButton.Location = new Point(115, 369);
            this.StartChainButton.Name = "StartChainButton";
            this.StartChainButton.Size = new Size(75, 23);
            this.StartChainButton.TabIndex = 21;
            this.StartChainButton.Text = "Start Chain";
            this.StartChainButton.UseVisualStyleBackColor = true;
            this.StartChainButton.Click += new EventHandler(this.StartChainButton_Click);
            // 
            // FiltersTabControl
            // 
            this.FiltersTabControl.Controls.Add(this.MyFiltersTabPage);
            this.FiltersTabControl.Controls.Add(this.NewFilterTabPage);
            this.FiltersTabControl.Location = new Point(12, 12);
            this.FiltersTabControl.Name = "FiltersTabControl";
            this.FiltersTabControl.SelectedIndex = 0;
            this.FiltersTabControl.Size = new Size(570, 436);
            this.FiltersTabControl.TabIndex = 27;
            // 
            // MyFiltersTabPage
            // 
            this.MyFiltersTabPage.Controls.Add(this.EditFilterButton);
            this.MyFiltersTabPage.Controls.Add(this.DeleteFilterButton);
            this.MyFiltersTabPage.Controls.Add(this.MyFiltersListbox);
            this.MyFiltersTabPage.Controls.Add(this.NewFilterButton);
            this.MyFiltersTabPage.Location = new Point(4, 22);
            this.MyFiltersTabPage.Name = "MyFiltersTabPage";
            this.MyFiltersTabPage.Padding = new Padding(3);
            this.MyFiltersTabPage.Size = new Size(562, 410);
            this.MyFiltersTabPage.TabIndex = 0;
            this.MyFiltersTabPage.Text = "My Filters";
            this.MyFiltersTabPage.UseVisualStyleBackColor = true;
            // 
            // EditFilterButton
            // 
            this.EditFilterButton.Enabled = false;
            this.EditFilterButton.Location = new Point(481, 71);
            this.EditFilterButton.Name = "EditFilterButton";
            this.EditFilterButton.Size = new Size(75, 23);
            this.EditFilterButton.TabIndex = 32;
            this.EditFilterButton.Text = "Edit";
            this.EditFilterButton.UseVisualStyleBackColor = true;
            this.EditFilterButton.Click += new EventHandler(this.EditFilterButton_Click);
            // 
            // DeleteFilterButton
            // 
            this.DeleteFilterButton.Enabled = false;
            this.DeleteFilterButton.Location = new Point(481, 42);
            this.DeleteFilterButton.Name = "DeleteFilterButton";
            this.DeleteFilterButton.Size = new Size(75, 23);
            this.DeleteFilterButton.TabIndex = 31;
            this.DeleteFilterButton.Text = "Delete";
            this.DeleteFilterButton.UseVisualStyleBackColor = true;
            this.DeleteFilterButton.Click += new EventHandler(this.DeleteFilterButton_Click);
            // 
            // MyFiltersListbox
            // 
            this.MyFiltersListbox.FormattingEnabled = true;
            this.MyFiltersListbox.Location = new Point(6, 13);
            this.MyFiltersListbox.Name = "MyFiltersListbox";
            this.MyFiltersListbox.SelectionMode = SelectionMode.MultiExtended;
            this.MyFiltersListbox.Size = new Size(458, 368);
            this.MyFiltersListbox.TabIndex = 30;
            this.MyFiltersListbox.MouseDoubleClick += new MouseEventHandler(this.MyFiltersListbox_MouseDoubleClick);
            this.MyFiltersListbox.SelectedIndexChanged += new EventHandler(this.MyFiltersDropDown_SelectedIndexChanged);
            // 
            // NewFilterButton
            // 
            this.NewFilterButton.Location = new Point(481, 13);
            this.NewFilterButton.Name = "NewFilterButton";
            this.NewFilterButton.Size = new Size(75, 23);
            this.NewFilterButton.TabIndex = 29;
            this.NewFilterButton.Text = "New";
            this.NewFilterButton.UseVisualStyleBackColor = true;
            this.NewFilterButton.Click += new EventHandler(this.NewFilterButton_Click);
            // 
            // NewFilterTabPage
            // 
            this.NewFilterTabPage.Controls.Add(this.FilterLogicalOp);
            this.NewFilterTabPage.Controls.Add(this.label4);
            this.NewFilterTabPage.Controls.Add(this.label10);
            this.NewFilterTabPage.Controls.Add(this.FilterName);
            this.NewFilterTabPage.Controls.Add(this.NextInChainButton);
            this.NewFilterTabPage.Controls.Add(this.ValueVerb);
            this.NewFilterTabPage.Controls.Add(this.FilterNoteLabel);
            this.NewFilterTabPage.Controls.Add(this.SaveFilterButton);
            this.NewFilterTabPage.Controls.Add(this.StartChainButton);
            this.NewFilterTabPage.Controls.Add(this.label9);
            this.NewFilterTabPage.Controls.Add(this.FilterPreviewTextbox);
            this.NewFilterTabPage.Controls.Add(this.FilterDateRange2);
            this.NewFilterTabPage.Controls.Add(this.label8);
            this.NewFilterTabPage.Controls.Add(this.FilterDateRange1);
            this.NewFilterTabPage.Controls.Add(this.FilterRange2);
            this.NewFilterTabPage.Controls.Add(this.label7);
            this.NewFilterTabPage.Controls.Add(this.FilterRange1);
            this.NewFilterTabPage.Controls.Add(this.label6);
            this.NewFilterTabPage.Controls.Add(this.FilterFieldName);
            this.NewFilterTabPage.Controls.Add(this.label5);
            this.NewFilterTabPage.Controls.Add(this.label3);
            this.NewFilterTabPage.Controls.Add(this.label2);
            this.NewFilterTabPage.Controls.Add(this.FilterValue);
            this.NewFilterTabPage.Controls.Add(this.label1);
            this.NewFilterTabPage.Controls.Add(this.FilterHistoryItem);
            this.NewFilterTabPage.Location = new Point(4, 22);
            this.NewFilterTabPage.Name = "NewFilterTabPage";
            this.NewFilterTabPage.Padding = new Padding(3);
            this.NewFilterTabPage.Size = new Size(562, 410);
            this.NewFilterTabPage.TabIndex = 1;
            this.NewFilterTabPage.Text = "New Filter";
            this.NewFilterTabPage.UseVisualStyleBackColor = true;
            // 
            // FilterLogicalOp
            // 
            this.FilterLogicalOp.DropDownStyle = ComboBoxStyle.DropDownList;
            this.FilterLogicalOp.FormattingEnabled = true;
            this.FilterLogicalOp.Items.AddRange(new object[] { "AND", "OR" });
            this.FilterLogicalOp.Location = new Point(414, 184);
            this.FilterLogicalOp.Name = "FilterLogicalOp";
            this.FilterLogicalOp.Size = new Size(100, 21);
            this.FilterLogicalOp.TabIndex = 51;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(322, 187);
            this.label4.Name = "label4";
            this.label4.Size = new Size(59, 13);
            this.label4.TabIndex = 50;
            this.label4.Text = "Logical op:";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new Point(20, 24);
            this.label10.Name = "label10";
            this.label10.Size = new Size(61, 13);
            this.label10.TabIndex = 49;
            this.label10.Text = "Filter name:";
            // 
            // FilterName
            // 
            this.FilterName.Location = new Point(90, 24);
            this.FilterName.Name = "FilterName";
            this.FilterName.Size = new Size(190, 20);
            this.FilterName.TabIndex = 48;
            // 
            // NextInChainButton
            // 
            this.NextInChainButton.Location = new Point(205, 369);
            this.NextInChainButton.Name = "NextInChainButton";
            this.NextInChainButton.Size = new Size(84, 23);
            this.NextInChainButton.TabIndex = 47;
            this.NextInChainButton.Text = "Next in Chain";
            this.NextInChainButton.UseVisualStyleBackColor = true;
            this.NextInChainButton.Visible = false;
            this.NextInChainButton.Click += new EventHandler(this.NextInChainButton_Click);
            // 
            // ValueVerb
            // 
            this.ValueVerb.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ValueVerb.FormattingEnabled = true;
            this.ValueVerb.Items.AddRange(new object[] { "IS", "CONTAINS" });
            this.ValueVerb.Location = new Point(90, 84);
            this.ValueVerb.Name = "ValueVerb";
            this.ValueVerb.Size = new Size(100, 21);
            this.ValueVerb.TabIndex = 46;
            // 
            // FilterNoteLabel
            // 
            this.FilterNoteLabel.AutoSize = true;
            this.FilterNoteLabel.Location = new Point(196, 374);
            this.FilterNoteLabel.Name = "FilterNoteLabel";
            this.FilterNoteLabel.Size = new Size(163, 13);
            this.FilterNoteLabel.TabIndex = 45;
            this.FilterNoteLabel.Text = "Click 'save' to end this filter chain";
            this.FilterNoteLabel.Visible = false;
            // 
            // SaveFilterButton
            // 
            this.SaveFilterButton.Enabled = false;
            this.SaveFilterButton.Location = new Point(23, 369);
            this.SaveFilterButton.Name = "SaveFilterButton";
            this.SaveFilterButton.Size = new Size(75, 23);
            this.SaveFilterButton.TabIndex = 44;
            this.SaveFilterButton.Text = "Save";
            this.SaveFilterButton.UseVisualStyleBackColor = true;
            this.SaveFilterButton.Click += new EventHandler(this.SaveFilterButton_Click);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new Point(20, 223);
            this.label9.Name = "label9";
            this.label9.Size = new Size(48, 13);
            this.label9.TabIndex = 41;
            this.label9.Text = "Preview:";
            // 
            // FilterPreviewTextbox
            // 
            this.FilterPreviewTextbox.Location = new Point(90, 223);
            this.FilterPreviewTextbox.Multiline = true;
            this.FilterPreviewTextbox.Name = "FilterPreviewTextbox";
            this.FilterPreviewTextbox.ReadOnly = true;
            this.FilterPreviewTextbox.ScrollBars = ScrollBars.Both;
            this.FilterPreviewTextbox.Size = new Size(425, 129);
            this.FilterPreviewTextbox.TabIndex = 40;
            // 
            // FilterDateRange2
            // 
            this.FilterDateRange2.CustomFormat = "yyyy-MM-dd HH:mm:ss";
            this.FilterDateRange2.Enabled = false;
            this.FilterDateRange2.Format = DateTimePickerFormat.Custom;
            this.FilterDateRange2.Location = new Point(325, 151);
            this.FilterDateRange2.Name = "FilterDateRange2";
            this.FilterDateRange2.Size = new Size(190, 20);
            this.FilterDateRange2.TabIndex = 39;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new Point(293, 157);
            this.label8.Name = "label8";
            this.label8.Size = new Size(16, 13);
            this.label8.TabIndex = 38;
            this.label8.Text = "to";
            // 
            // FilterDateRange1
            // 
            this.FilterDateRange1.CustomFormat = "yyyy-MM-dd HH:mm:ss";
            this.FilterDateRange1.Enabled = false;
            this.FilterDateRange1.Format = DateTimePickerFormat.Custom;
            this.FilterDateRange1.Location = new Point(90, 151);
            this.FilterDateRange1.Name = "FilterDateRange1";
            this.FilterDateRange1.Size = new Size(190, 20);
            this.FilterDateRange1.TabIndex = 37;
            // 
            // FilterRange2
            // 
            this.FilterRange2.Location = new Point(325, 115);
            this.FilterRange2.Name = "FilterRange2";
            this.FilterRange2.Size = new Size(190, 20);
            this.FilterRange2.TabIndex = 36;
            this.FilterRange2.Text = "100";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new Point(293, 118);
            this.label7.Name = "label7";
            this.label7.Size = new Size(16, 13);
            this.label7.TabIndex = 35;
            this.label7.Text = "to";
            // 
            // FilterRange1
            // 
            this.FilterRange1.Location = new Point(90, 115);
            this.FilterRange1.Name = "FilterRange1";
            this.FilterRange1.Size = new Size(190, 20);
            this.FilterRange1.TabIndex = 34;
            this.FilterRange1.Text = "1";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new Point(20, 118);
            this.label6.Name = "label6";
            this.label6.Size = new Size(42, 13);
            this.label6.TabIndex = 33;
            this.label6.Text = "Range:";
            // 
            // FilterFieldName
            // 
            this.FilterFieldName.DropDownStyle = ComboBoxStyle.DropDownList;
            this.FilterFieldName.Enabled = false;
            this.FilterFieldName.FormattingEnabled = true;
            this.FilterFieldName.Items.AddRange(new object[] { "WebHistoryDataGridView", "CookieHistoryDataGridView", "FileDownloadHistoryDataGridView", "FormHistoryDataGridView" });
            this.FilterFieldName.Location = new Point(360, 53);
            this.FilterFieldName.Name = "FilterFieldName";
            this.FilterFieldName.Size = new Size(154, 21);
            this.FilterFieldName.TabIndex = 32;
            this.FilterFieldName.SelectedIndexChanged += new EventHandler(this.FilterFieldName_SelectedIndexChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(322, 56);
            this.label5.Name = "label5";
            this.label5.Size = new Size(32, 13);
            this.label5.TabIndex = 31;
            this.label5.Text = "Field:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new Font("Microsoft Sans Serif", 7F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label3.Location = new Point(87, 184);
            this.label3.Name = "label3";
            this.label3.Size = new Size(168, 13);
            this.label3.TabIndex = 30;
            this.label3.Text = "Enter * to show any non-null value";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(20, 84);
            this.label2.Name = "label2";
            this.label2.Size = new Size(37, 13);
            this.label2.TabIndex = 29;
            this.label2.Text = "Value:";
            // 
            // FilterValue
            // 
            this.FilterValue.Location = new Point(199, 84);
            this.FilterValue.Name = "FilterValue";
            this.FilterValue.Size = new Size(316, 20);
            this.FilterValue.TabIndex = 28;
            this.FilterValue.Text = "*";
            this.FilterValue.TextChanged += new EventHandler(this.FilterValue_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(20, 56);
            this.label1.Name = "label1";
            this.label1.Size = new Size(65, 13);
            this.label1.TabIndex = 27;
            this.label1.Text = "History Item:";
            // 
            // FilterHistoryItem
            // 
            this.FilterHistoryItem.DropDownStyle = ComboBoxStyle.DropDownList;
            this.FilterHistoryItem.FormattingEnabled = true;
            this.FilterHistoryItem.Location = new Point(90, 53);
            this.FilterHistoryItem.Name = "FilterHistoryItem";
            this.FilterHistoryItem.Size = new Size(199, 21);
            this.FilterHistoryItem.TabIndex = 26;
            this.FilterHistoryItem.SelectedIndexChanged += new EventHandler(this.FilterHistoryItem_SelectedIndexChanged);
            // 
            // FilterWindow
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(598, 489);
            this.Controls.Add(this.FiltersTabControl);
            this.Controls.Add(this.ApplyFilterButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FilterWindow";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Apply filter...";
            this.FormClosing += new FormClosingEventHandler(this.FilterWindow_FormClosing);
            this.FiltersTabControl.ResumeLayout(false);
            this.MyFiltersTabPage.ResumeLayout(false);
            this.NewFilterTabPage.ResumeLayout(false);
            this.NewFilterTabPage.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Root of the XML file: the whole saved set, written and read as one document by
        /// SaveMyFilters and LoadMyFilters.
        /// </summary>
        [XmlRootAttribute("MWHFilters", Namespace = "http://www.quarizo.com", IsNullable = false)]
        public class MWHFilters
        {
            [XmlArray("Filters")]
            public MWHFilter[] filters;

            public MWHFilters()
            {
                // Starting with an empty array lets SaveFilter resize it and lets LoadMyFilters
                // iterate it without a null check.
                this.filters = new MWHFilter[0];
            }
        }

        /// <summary>
        /// One named filter. Its arrays run in parallel by rule index: field name, value, verb
        /// (left null for range rules) and the operator linking the rule to the next one.
        /// </summary>
        public class MWHFilter
        {
            [XmlElement("FilterName")]
            public string filterName;

            [XmlElement("HistoryItem")]
            public string historyItem;

            [XmlArray("FieldNameArray")]
            public string[] fieldNameArray;

            [XmlArray("VerbArray")]
            public string[] verbArray;

            /// <summary>
            /// Each entry is either plain text or two bounds joined by multipleValueSeparator.
            /// </summary>
            [XmlArray("ValueArray")]
            public string[] fieldValueArray;

            [XmlArray("LogicalArray")]
            public string[] logicalArray;

            /// <summary>
            /// Empty defaults give a new filter non-null arrays for the resize and append code in
            /// StartChainButton_Click.
            /// </summary>
            public MWHFilter()
            {
                this.filterName = "";
                this.historyItem = "";
                this.fieldNameArray = new string[0];
                this.verbArray = new string[0];
                this.fieldValueArray = new string[0];
                this.logicalArray = new string[0];
            }
        }

        /// <summary>
        /// The strings are list entry texts, so names of chain filters carry the " (chain)" suffix.
        /// </summary>
        public delegate void FilterCompleteDelegate(string[] filterNames);

     }
}
