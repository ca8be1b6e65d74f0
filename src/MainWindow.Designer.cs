namespace WebHistorian
{
    partial class MainWindow
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openDatabasesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loadXmlResultsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.scanToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.exportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.scrubXmlToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.extractHistoryDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.columnsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.filtersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearAllFiltersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.utcOffsetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.UtcComboBox_ = new System.Windows.Forms.ToolStripComboBox();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.analyzeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.websiteProfilerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.applySearchAsFilterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.applySearchesToAllDataSetsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.autosaveSearchesToFiltersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.searchLabel = new System.Windows.Forms.ToolStripLabel();
            this.searchBox = new System.Windows.Forms.ToolStripTextBox();
            this.toolstripClearSortButton = new System.Windows.Forms.ToolStripButton();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.SortStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.HistoryTabControl = new System.Windows.Forms.TabControl();
            this.WebHistoryTabPage = new System.Windows.Forms.TabPage();
            this.WebHistoryDataGridView = new PagingDataGridView();
            this.WHBindingNavigator = new System.Windows.Forms.BindingNavigator(this.components);
            this.WhNavFirst = new System.Windows.Forms.ToolStripButton();
            this.WhNavPrev = new System.Windows.Forms.ToolStripButton();
            this.WhNavPos = new System.Windows.Forms.ToolStripTextBox();
            this.WhNavCount = new System.Windows.Forms.ToolStripLabel();
            this.WhNavNext = new System.Windows.Forms.ToolStripButton();
            this.WhNavLast = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.WhNavClearFilters = new System.Windows.Forms.ToolStripButton();
            this.WHQuickFilterDropDown = new System.Windows.Forms.ComboBox();
            this.CookieHistoryTabPage = new System.Windows.Forms.TabPage();
            this.CookieHistoryDataGridView = new PagingDataGridView();
            this.CHBindingNavigator = new System.Windows.Forms.BindingNavigator(this.components);
            this.ChNavFirst = new System.Windows.Forms.ToolStripButton();
            this.ChNavPrev = new System.Windows.Forms.ToolStripButton();
            this.ChNavPos = new System.Windows.Forms.ToolStripTextBox();
            this.ChNavCount = new System.Windows.Forms.ToolStripLabel();
            this.ChNavNext = new System.Windows.Forms.ToolStripButton();
            this.ChNavLast = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.ChNavClearFilters = new System.Windows.Forms.ToolStripButton();
            this.CHQuickFilterDropDown = new System.Windows.Forms.ComboBox();
            this.FileDownloadHistoryTabPage = new System.Windows.Forms.TabPage();
            this.FileDownloadHistoryDataGridView = new PagingDataGridView();
            this.DHBindingNavigator = new System.Windows.Forms.BindingNavigator(this.components);
            this.DhNavFirst = new System.Windows.Forms.ToolStripButton();
            this.DhNavPrev = new System.Windows.Forms.ToolStripButton();
            this.DhNavPos = new System.Windows.Forms.ToolStripTextBox();
            this.DhNavCount = new System.Windows.Forms.ToolStripLabel();
            this.DhNavNext = new System.Windows.Forms.ToolStripButton();
            this.DhNavLast = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.DhNavClearFilters = new System.Windows.Forms.ToolStripButton();
            this.DHQuickFilterDropDown = new System.Windows.Forms.ComboBox();
            this.FormHistoryTabPage = new System.Windows.Forms.TabPage();
            this.FormHistoryDataGridView = new PagingDataGridView();
            this.FHBindingNavigator = new System.Windows.Forms.BindingNavigator(this.components);
            this.FhNavFirst = new System.Windows.Forms.ToolStripButton();
            this.FhNavPrev = new System.Windows.Forms.ToolStripButton();
            this.FhNavPos = new System.Windows.Forms.ToolStripTextBox();
            this.FhNavCount = new System.Windows.Forms.ToolStripLabel();
            this.FhNavNext = new System.Windows.Forms.ToolStripButton();
            this.FhNavLast = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.FhNavClearFilters = new System.Windows.Forms.ToolStripButton();
            this.FHQuickFilterDropDown = new System.Windows.Forms.ComboBox();
            this.WebHistoryContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.followURLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.filterOnThisVisitDateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.filterOnExactURLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.filterOnHostToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SystemTabPage = new System.Windows.Forms.TabPage();
            this.SystemInfoListview = new System.Windows.Forms.ListView();
            this.SystemNameColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.SystemValueColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.ThumbnailTabPage = new System.Windows.Forms.TabPage();
            this.ThumbnailsListview = new System.Windows.Forms.ListView();
            this.thumbnailsImageList = new System.Windows.Forms.ImageList(this.components);
            this.ThumbnailNavigator = new System.Windows.Forms.ToolStrip();
            this.thumbFirst = new System.Windows.Forms.ToolStripButton();
            this.thumbPrev = new System.Windows.Forms.ToolStripButton();
            this.thumbPos = new System.Windows.Forms.ToolStripTextBox();
            this.thumbCountLabel = new System.Windows.Forms.ToolStripLabel();
            this.thumbNext = new System.Windows.Forms.ToolStripButton();
            this.thumbLast = new System.Windows.Forms.ToolStripButton();
            this.menuStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.HistoryTabControl.SuspendLayout();
            this.WebHistoryTabPage.SuspendLayout();
            this.CookieHistoryTabPage.SuspendLayout();
            this.FileDownloadHistoryTabPage.SuspendLayout();
            this.FormHistoryTabPage.SuspendLayout();
            this.SystemTabPage.SuspendLayout();
            this.ThumbnailTabPage.SuspendLayout();
            this.ThumbnailNavigator.SuspendLayout();
            this.WebHistoryContextMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.WebHistoryDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CookieHistoryDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FileDownloadHistoryDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FormHistoryDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.WHBindingNavigator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CHBindingNavigator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DHBindingNavigator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FHBindingNavigator)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.toolsToolStripMenuItem,
            this.settingsToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1000, 24);
            this.menuStrip1.TabIndex = 0;
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openDatabasesToolStripMenuItem,
            this.loadXmlResultsToolStripMenuItem,
            this.scanToolStripMenuItem,
            this.toolStripSeparator1,
            this.exportToolStripMenuItem,
            this.scrubXmlToolStripMenuItem,
            this.extractHistoryDataToolStripMenuItem,
            this.toolStripSeparator2,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // openDatabasesToolStripMenuItem
            // 
            this.openDatabasesToolStripMenuItem.Name = "openDatabasesToolStripMenuItem";
            this.openDatabasesToolStripMenuItem.Text = "&Open databases...";
            this.openDatabasesToolStripMenuItem.Click += new System.EventHandler(this.openDatabasesToolStripMenuItem_Click);
            // 
            // loadXmlResultsToolStripMenuItem
            // 
            this.loadXmlResultsToolStripMenuItem.Name = "loadXmlResultsToolStripMenuItem";
            this.loadXmlResultsToolStripMenuItem.Text = "&Load XML results...";
            this.loadXmlResultsToolStripMenuItem.Click += new System.EventHandler(this.loadXmlResultsToolStripMenuItem_Click);
            // 
            // scanToolStripMenuItem
            // 
            this.scanToolStripMenuItem.Name = "scanToolStripMenuItem";
            this.scanToolStripMenuItem.Text = "&Scan...";
            this.scanToolStripMenuItem.Click += new System.EventHandler(this.scanToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // exportToolStripMenuItem
            // 
            this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
            this.exportToolStripMenuItem.Text = "&Export...";
            this.exportToolStripMenuItem.Click += new System.EventHandler(this.exportToolStripMenuItem_Click);
            // 
            // scrubXmlToolStripMenuItem
            // 
            this.scrubXmlToolStripMenuItem.Name = "scrubXmlToolStripMenuItem";
            this.scrubXmlToolStripMenuItem.Text = "Sc&rub XML result file...";
            this.scrubXmlToolStripMenuItem.Click += new System.EventHandler(this.scrubXmlToolStripMenuItem_Click);
            // 
            // extractHistoryDataToolStripMenuItem
            // 
            this.extractHistoryDataToolStripMenuItem.Name = "extractHistoryDataToolStripMenuItem";
            this.extractHistoryDataToolStripMenuItem.Text = "Extract &history data...";
            this.extractHistoryDataToolStripMenuItem.Click += new System.EventHandler(this.extractHistoryDataToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.columnsToolStripMenuItem,
            this.filtersToolStripMenuItem,
            this.clearAllFiltersToolStripMenuItem,
            this.toolStripSeparator3,
            this.utcOffsetToolStripMenuItem,
            this.UtcComboBox_});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Text = "&View";
            // 
            // columnsToolStripMenuItem
            // 
            this.columnsToolStripMenuItem.Name = "columnsToolStripMenuItem";
            this.columnsToolStripMenuItem.Text = "&Columns...";
            this.columnsToolStripMenuItem.Click += new System.EventHandler(this.ColumnsButton_Click);
            // 
            // filtersToolStripMenuItem
            // 
            this.filtersToolStripMenuItem.Name = "filtersToolStripMenuItem";
            this.filtersToolStripMenuItem.Text = "&Filters...";
            this.filtersToolStripMenuItem.Click += new System.EventHandler(this.FilterButton_Click);
            // 
            // clearAllFiltersToolStripMenuItem
            // 
            this.clearAllFiltersToolStripMenuItem.Name = "clearAllFiltersToolStripMenuItem";
            this.clearAllFiltersToolStripMenuItem.Text = "Clear &all filters";
            this.clearAllFiltersToolStripMenuItem.Click += new System.EventHandler(this.clearAllFiltersToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            // 
            // utcOffsetToolStripMenuItem
            // 
            this.utcOffsetToolStripMenuItem.Name = "utcOffsetToolStripMenuItem";
            this.utcOffsetToolStripMenuItem.Text = "UTC offset of local times (-99 = not specified):";
            this.utcOffsetToolStripMenuItem.Enabled = false;
            // 
            // UtcComboBox_
            // 
            this.UtcComboBox_.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.UtcComboBox_.Items.AddRange(new object[] {
            "-99",
            "-12",
            "-11",
            "-10",
            "-9",
            "-8",
            "-7",
            "-6",
            "-5",
            "-4",
            "-3",
            "-2",
            "-1",
            "0",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12",
            "13",
            "14"});
            this.UtcComboBox_.Name = "UtcComboBox_";
            this.UtcComboBox_.Size = new System.Drawing.Size(121, 23);
            this.UtcComboBox_.ToolTipText = "UTC offset in hours of the times stored in local time";
            this.UtcComboBox_.SelectedIndexChanged += new System.EventHandler(this.UtcComboBox__SelectedIndexChanged);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.analyzeToolStripMenuItem,
            this.websiteProfilerToolStripMenuItem});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Text = "&Tools";
            // 
            // analyzeToolStripMenuItem
            // 
            this.analyzeToolStripMenuItem.Name = "analyzeToolStripMenuItem";
            this.analyzeToolStripMenuItem.Text = "&Analyze...";
            this.analyzeToolStripMenuItem.Click += new System.EventHandler(this.AnalyzeButton_Click);
            // 
            // websiteProfilerToolStripMenuItem
            // 
            this.websiteProfilerToolStripMenuItem.Name = "websiteProfilerToolStripMenuItem";
            this.websiteProfilerToolStripMenuItem.Text = "&Website profiler...";
            this.websiteProfilerToolStripMenuItem.Click += new System.EventHandler(this.WebsiteProfilerButton_Click);
            // 
            // settingsToolStripMenuItem
            // 
            this.settingsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.applySearchAsFilterToolStripMenuItem,
            this.applySearchesToAllDataSetsToolStripMenuItem,
            this.autosaveSearchesToFiltersToolStripMenuItem});
            this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
            this.settingsToolStripMenuItem.Text = "&Settings";
            // 
            // applySearchAsFilterToolStripMenuItem
            // 
            this.applySearchAsFilterToolStripMenuItem.Name = "applySearchAsFilterToolStripMenuItem";
            this.applySearchAsFilterToolStripMenuItem.Text = "Apply search as &filter";
            this.applySearchAsFilterToolStripMenuItem.Click += new System.EventHandler(this.applySearchAsFilterToolStripMenuItem_Click);
            // 
            // applySearchesToAllDataSetsToolStripMenuItem
            // 
            this.applySearchesToAllDataSetsToolStripMenuItem.Name = "applySearchesToAllDataSetsToolStripMenuItem";
            this.applySearchesToAllDataSetsToolStripMenuItem.Text = "Apply searches to &all data sets";
            this.applySearchesToAllDataSetsToolStripMenuItem.Click += new System.EventHandler(this.applySearchesToAllDataSetsToolStripMenuItem_Click);
            // 
            // autosaveSearchesToFiltersToolStripMenuItem
            // 
            this.autosaveSearchesToFiltersToolStripMenuItem.Name = "autosaveSearchesToFiltersToolStripMenuItem";
            this.autosaveSearchesToFiltersToolStripMenuItem.Text = "Auto&save searches to filters";
            this.autosaveSearchesToFiltersToolStripMenuItem.Click += new System.EventHandler(this.autosaveSearchesToFiltersToolStripMenuItem_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolstripClearSortButton,
            this.searchLabel,
            this.searchBox});
            this.toolStrip1.Location = new System.Drawing.Point(0, 24);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1000, 25);
            this.toolStrip1.TabIndex = 1;
            // 
            // searchLabel
            // 
            this.searchLabel.Name = "searchLabel";
            this.searchLabel.Text = "Search:";
            // 
            // searchBox
            // 
            this.searchBox.Name = "searchBox";
            this.searchBox.Size = new System.Drawing.Size(250, 25);
            // Mono sizes a tool strip text box to its text, so an empty box needs a minimum width.
            this.searchBox.TextBox.MinimumSize = new System.Drawing.Size(250, 0);
            this.searchBox.Click += new System.EventHandler(this.searchBox_Click);
            this.searchBox.Leave += new System.EventHandler(this.searchBox_Leave);
            this.searchBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.searchBox_KeyUp);
            // 
            // toolstripClearSortButton
            // 
            this.toolstripClearSortButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolstripClearSortButton.Enabled = false;
            this.toolstripClearSortButton.Name = "toolstripClearSortButton";
            this.toolstripClearSortButton.Text = "Clear sort";
            this.toolstripClearSortButton.Click += new System.EventHandler(this.toolstripClearSortButton_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.SortStatusLabel});
            this.statusStrip1.Location = new System.Drawing.Point(0, 678);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1000, 22);
            this.statusStrip1.TabIndex = 2;
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Spring = true;
            this.toolStripStatusLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // SortStatusLabel
            // 
            this.SortStatusLabel.Name = "SortStatusLabel";
            // 
            // HistoryTabControl
            // 
            this.HistoryTabControl.Controls.Add(this.WebHistoryTabPage);
            this.HistoryTabControl.Controls.Add(this.CookieHistoryTabPage);
            this.HistoryTabControl.Controls.Add(this.FileDownloadHistoryTabPage);
            this.HistoryTabControl.Controls.Add(this.FormHistoryTabPage);
            this.HistoryTabControl.Controls.Add(this.SystemTabPage);
            this.HistoryTabControl.Controls.Add(this.ThumbnailTabPage);
            this.HistoryTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.HistoryTabControl.Location = new System.Drawing.Point(0, 49);
            this.HistoryTabControl.Name = "HistoryTabControl";
            this.HistoryTabControl.SelectedIndex = 0;
            this.HistoryTabControl.Size = new System.Drawing.Size(1000, 629);
            this.HistoryTabControl.TabIndex = 3;
            this.HistoryTabControl.SelectedIndexChanged += new System.EventHandler(this.HistoryTabControl_SelectedIndexChanged);
            // 
            // WebHistoryTabPage
            // 
            this.WebHistoryTabPage.Controls.Add(this.WebHistoryDataGridView);
            this.WebHistoryTabPage.Controls.Add(this.WHQuickFilterDropDown);
            this.WebHistoryTabPage.Controls.Add(this.WHBindingNavigator);
            this.WebHistoryTabPage.Location = new System.Drawing.Point(4, 22);
            this.WebHistoryTabPage.Name = "WebHistoryTabPage";
            this.WebHistoryTabPage.Size = new System.Drawing.Size(992, 603);
            this.WebHistoryTabPage.TabIndex = 0;
            this.WebHistoryTabPage.Text = "Web History";
            this.WebHistoryTabPage.UseVisualStyleBackColor = true;
            // 
            // WebHistoryDataGridView
            // 
            this.WebHistoryDataGridView.AllowUserToAddRows = false;
            this.WebHistoryDataGridView.AllowUserToDeleteRows = false;
            this.WebHistoryDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.WebHistoryDataGridView.ContextMenuStrip = this.WebHistoryContextMenu;
            this.WebHistoryDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WebHistoryDataGridView.Location = new System.Drawing.Point(0, 46);
            this.WebHistoryDataGridView.MultiSelect = false;
            this.WebHistoryDataGridView.Name = "WebHistoryDataGridView";
            this.WebHistoryDataGridView.ReadOnly = true;
            this.WebHistoryDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.WebHistoryDataGridView.Size = new System.Drawing.Size(992, 557);
            this.WebHistoryDataGridView.TabIndex = 0;
            this.WebHistoryDataGridView.SelectionChanged += new System.EventHandler(this.WebHistoryDataGridView_SelectionChanged);
            // 
            // WHQuickFilterDropDown
            // 
            this.WHQuickFilterDropDown.Dock = System.Windows.Forms.DockStyle.Top;
            this.WHQuickFilterDropDown.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.WHQuickFilterDropDown.Enabled = false;
            this.WHQuickFilterDropDown.Items.AddRange(new object[] {
            "(My Filters)"});
            this.WHQuickFilterDropDown.Location = new System.Drawing.Point(0, 25);
            this.WHQuickFilterDropDown.Name = "WHQuickFilterDropDown";
            this.WHQuickFilterDropDown.Size = new System.Drawing.Size(992, 21);
            this.WHQuickFilterDropDown.TabIndex = 1;
            this.WHQuickFilterDropDown.Visible = false;
            this.WHQuickFilterDropDown.SelectedIndexChanged += new System.EventHandler(this.WHQuickFilterDropDown_SelectedIndexChanged);
            // 
            // WHBindingNavigator
            // 
            this.WHBindingNavigator.AddNewItem = null;
            this.WHBindingNavigator.CountItem = null;
            this.WHBindingNavigator.DeleteItem = null;
            this.WHBindingNavigator.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.WhNavFirst,
            this.WhNavPrev,
            this.WhNavPos,
            this.WhNavCount,
            this.WhNavNext,
            this.WhNavLast,
            this.toolStripSeparator4,
            this.WhNavClearFilters});
            this.WHBindingNavigator.Location = new System.Drawing.Point(0, 0);
            this.WHBindingNavigator.MoveFirstItem = null;
            this.WHBindingNavigator.MoveLastItem = null;
            this.WHBindingNavigator.MoveNextItem = null;
            this.WHBindingNavigator.MovePreviousItem = null;
            this.WHBindingNavigator.Name = "WHBindingNavigator";
            this.WHBindingNavigator.PositionItem = null;
            this.WHBindingNavigator.Size = new System.Drawing.Size(992, 25);
            this.WHBindingNavigator.TabIndex = 2;
            this.WHBindingNavigator.Visible = false;
            // 
            // WhNavFirst
            // 
            this.WhNavFirst.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.WhNavFirst.Name = "WhNavFirst";
            this.WhNavFirst.Text = "First";
            this.WhNavFirst.Click += new System.EventHandler(this.WhNavFirst_Click);
            // 
            // WhNavPrev
            // 
            this.WhNavPrev.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.WhNavPrev.Name = "WhNavPrev";
            this.WhNavPrev.Text = "Previous";
            this.WhNavPrev.Click += new System.EventHandler(this.WhNavPrev_Click);
            // 
            // WhNavPos
            // 
            this.WhNavPos.Name = "WhNavPos";
            this.WhNavPos.Size = new System.Drawing.Size(50, 25);
            this.WhNavPos.TextBox.MinimumSize = new System.Drawing.Size(50, 0);
            this.WhNavPos.Leave += new System.EventHandler(this.WhNavPos_Leave);
            this.WhNavPos.KeyUp += new System.Windows.Forms.KeyEventHandler(this.WhNavPos_KeyUp);
            // 
            // WhNavCount
            // 
            this.WhNavCount.Name = "WhNavCount";
            this.WhNavCount.Text = "of 0";
            // 
            // WhNavNext
            // 
            this.WhNavNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.WhNavNext.Name = "WhNavNext";
            this.WhNavNext.Text = "Next";
            this.WhNavNext.Click += new System.EventHandler(this.WhNavNext_Click);
            // 
            // WhNavLast
            // 
            this.WhNavLast.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.WhNavLast.Name = "WhNavLast";
            this.WhNavLast.Text = "Last";
            this.WhNavLast.Click += new System.EventHandler(this.WhNavLast_Click);
            // 
            // WhNavClearFilters
            // 
            this.WhNavClearFilters.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.WhNavClearFilters.Name = "WhNavClearFilters";
            this.WhNavClearFilters.Text = "Clear filter";
            this.WhNavClearFilters.Click += new System.EventHandler(this.WhNavClearFilters_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            // 
            // CookieHistoryTabPage
            // 
            this.CookieHistoryTabPage.Controls.Add(this.CookieHistoryDataGridView);
            this.CookieHistoryTabPage.Controls.Add(this.CHQuickFilterDropDown);
            this.CookieHistoryTabPage.Controls.Add(this.CHBindingNavigator);
            this.CookieHistoryTabPage.Location = new System.Drawing.Point(4, 22);
            this.CookieHistoryTabPage.Name = "CookieHistoryTabPage";
            this.CookieHistoryTabPage.Size = new System.Drawing.Size(992, 603);
            this.CookieHistoryTabPage.TabIndex = 1;
            this.CookieHistoryTabPage.Text = "Cookie History";
            this.CookieHistoryTabPage.UseVisualStyleBackColor = true;
            // 
            // CookieHistoryDataGridView
            // 
            this.CookieHistoryDataGridView.AllowUserToAddRows = false;
            this.CookieHistoryDataGridView.AllowUserToDeleteRows = false;
            this.CookieHistoryDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.CookieHistoryDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CookieHistoryDataGridView.Location = new System.Drawing.Point(0, 46);
            this.CookieHistoryDataGridView.MultiSelect = false;
            this.CookieHistoryDataGridView.Name = "CookieHistoryDataGridView";
            this.CookieHistoryDataGridView.ReadOnly = true;
            this.CookieHistoryDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.CookieHistoryDataGridView.Size = new System.Drawing.Size(992, 557);
            this.CookieHistoryDataGridView.TabIndex = 0;
            this.CookieHistoryDataGridView.SelectionChanged += new System.EventHandler(this.CookieHistoryDataGridView_SelectionChanged);
            // 
            // CHQuickFilterDropDown
            // 
            this.CHQuickFilterDropDown.Dock = System.Windows.Forms.DockStyle.Top;
            this.CHQuickFilterDropDown.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CHQuickFilterDropDown.Enabled = false;
            this.CHQuickFilterDropDown.Items.AddRange(new object[] {
            "(My Filters)"});
            this.CHQuickFilterDropDown.Location = new System.Drawing.Point(0, 25);
            this.CHQuickFilterDropDown.Name = "CHQuickFilterDropDown";
            this.CHQuickFilterDropDown.Size = new System.Drawing.Size(992, 21);
            this.CHQuickFilterDropDown.TabIndex = 1;
            this.CHQuickFilterDropDown.Visible = false;
            this.CHQuickFilterDropDown.SelectedIndexChanged += new System.EventHandler(this.CHQuickFilterDropDown_SelectedIndexChanged);
            // 
            // CHBindingNavigator
            // 
            this.CHBindingNavigator.AddNewItem = null;
            this.CHBindingNavigator.CountItem = null;
            this.CHBindingNavigator.DeleteItem = null;
            this.CHBindingNavigator.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ChNavFirst,
            this.ChNavPrev,
            this.ChNavPos,
            this.ChNavCount,
            this.ChNavNext,
            this.ChNavLast,
            this.toolStripSeparator5,
            this.ChNavClearFilters});
            this.CHBindingNavigator.Location = new System.Drawing.Point(0, 0);
            this.CHBindingNavigator.MoveFirstItem = null;
            this.CHBindingNavigator.MoveLastItem = null;
            this.CHBindingNavigator.MoveNextItem = null;
            this.CHBindingNavigator.MovePreviousItem = null;
            this.CHBindingNavigator.Name = "CHBindingNavigator";
            this.CHBindingNavigator.PositionItem = null;
            this.CHBindingNavigator.Size = new System.Drawing.Size(992, 25);
            this.CHBindingNavigator.TabIndex = 2;
            this.CHBindingNavigator.Visible = false;
            // 
            // ChNavFirst
            // 
            this.ChNavFirst.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ChNavFirst.Name = "ChNavFirst";
            this.ChNavFirst.Text = "First";
            this.ChNavFirst.Click += new System.EventHandler(this.ChNavFirst_Click);
            // 
            // ChNavPrev
            // 
            this.ChNavPrev.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ChNavPrev.Name = "ChNavPrev";
            this.ChNavPrev.Text = "Previous";
            this.ChNavPrev.Click += new System.EventHandler(this.ChNavPrev_Click);
            // 
            // ChNavPos
            // 
            this.ChNavPos.Name = "ChNavPos";
            this.ChNavPos.Size = new System.Drawing.Size(50, 25);
            this.ChNavPos.TextBox.MinimumSize = new System.Drawing.Size(50, 0);
            this.ChNavPos.Leave += new System.EventHandler(this.ChNavPos_Leave);
            this.ChNavPos.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ChNavPos_KeyUp);
            // 
            // ChNavCount
            // 
            this.ChNavCount.Name = "ChNavCount";
            this.ChNavCount.Text = "of 0";
            // 
            // ChNavNext
            // 
            this.ChNavNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ChNavNext.Name = "ChNavNext";
            this.ChNavNext.Text = "Next";
            this.ChNavNext.Click += new System.EventHandler(this.ChNavNext_Click);
            // 
            // ChNavLast
            // 
            this.ChNavLast.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ChNavLast.Name = "ChNavLast";
            this.ChNavLast.Text = "Last";
            this.ChNavLast.Click += new System.EventHandler(this.ChNavLast_Click);
            // 
            // ChNavClearFilters
            // 
            this.ChNavClearFilters.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ChNavClearFilters.Name = "ChNavClearFilters";
            this.ChNavClearFilters.Text = "Clear filter";
            this.ChNavClearFilters.Click += new System.EventHandler(this.ChNavClearFilters_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            // 
            // FileDownloadHistoryTabPage
            // 
            this.FileDownloadHistoryTabPage.Controls.Add(this.FileDownloadHistoryDataGridView);
            this.FileDownloadHistoryTabPage.Controls.Add(this.DHQuickFilterDropDown);
            this.FileDownloadHistoryTabPage.Controls.Add(this.DHBindingNavigator);
            this.FileDownloadHistoryTabPage.Location = new System.Drawing.Point(4, 22);
            this.FileDownloadHistoryTabPage.Name = "FileDownloadHistoryTabPage";
            this.FileDownloadHistoryTabPage.Size = new System.Drawing.Size(992, 603);
            this.FileDownloadHistoryTabPage.TabIndex = 2;
            this.FileDownloadHistoryTabPage.Text = "File Download History";
            this.FileDownloadHistoryTabPage.UseVisualStyleBackColor = true;
            // 
            // FileDownloadHistoryDataGridView
            // 
            this.FileDownloadHistoryDataGridView.AllowUserToAddRows = false;
            this.FileDownloadHistoryDataGridView.AllowUserToDeleteRows = false;
            this.FileDownloadHistoryDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.FileDownloadHistoryDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FileDownloadHistoryDataGridView.Location = new System.Drawing.Point(0, 46);
            this.FileDownloadHistoryDataGridView.MultiSelect = false;
            this.FileDownloadHistoryDataGridView.Name = "FileDownloadHistoryDataGridView";
            this.FileDownloadHistoryDataGridView.ReadOnly = true;
            this.FileDownloadHistoryDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.FileDownloadHistoryDataGridView.Size = new System.Drawing.Size(992, 557);
            this.FileDownloadHistoryDataGridView.TabIndex = 0;
            this.FileDownloadHistoryDataGridView.SelectionChanged += new System.EventHandler(this.FileDownloadHistoryDataGridView_SelectionChanged);
            // 
            // DHQuickFilterDropDown
            // 
            this.DHQuickFilterDropDown.Dock = System.Windows.Forms.DockStyle.Top;
            this.DHQuickFilterDropDown.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.DHQuickFilterDropDown.Enabled = false;
            this.DHQuickFilterDropDown.Items.AddRange(new object[] {
            "(My Filters)"});
            this.DHQuickFilterDropDown.Location = new System.Drawing.Point(0, 25);
            this.DHQuickFilterDropDown.Name = "DHQuickFilterDropDown";
            this.DHQuickFilterDropDown.Size = new System.Drawing.Size(992, 21);
            this.DHQuickFilterDropDown.TabIndex = 1;
            this.DHQuickFilterDropDown.Visible = false;
            this.DHQuickFilterDropDown.SelectedIndexChanged += new System.EventHandler(this.DHQuickFilterDropDown_SelectedIndexChanged);
            // 
            // DHBindingNavigator
            // 
            this.DHBindingNavigator.AddNewItem = null;
            this.DHBindingNavigator.CountItem = null;
            this.DHBindingNavigator.DeleteItem = null;
            this.DHBindingNavigator.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DhNavFirst,
            this.DhNavPrev,
            this.DhNavPos,
            this.DhNavCount,
            this.DhNavNext,
            this.DhNavLast,
            this.toolStripSeparator6,
            this.DhNavClearFilters});
            this.DHBindingNavigator.Location = new System.Drawing.Point(0, 0);
            this.DHBindingNavigator.MoveFirstItem = null;
            this.DHBindingNavigator.MoveLastItem = null;
            this.DHBindingNavigator.MoveNextItem = null;
            this.DHBindingNavigator.MovePreviousItem = null;
            this.DHBindingNavigator.Name = "DHBindingNavigator";
            this.DHBindingNavigator.PositionItem = null;
            this.DHBindingNavigator.Size = new System.Drawing.Size(992, 25);
            this.DHBindingNavigator.TabIndex = 2;
            this.DHBindingNavigator.Visible = false;
            // 
            // DhNavFirst
            // 
            this.DhNavFirst.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.DhNavFirst.Name = "DhNavFirst";
            this.DhNavFirst.Text = "First";
            this.DhNavFirst.Click += new System.EventHandler(this.DhNavFirst_Click);
            // 
            // DhNavPrev
            // 
            this.DhNavPrev.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.DhNavPrev.Name = "DhNavPrev";
            this.DhNavPrev.Text = "Previous";
            this.DhNavPrev.Click += new System.EventHandler(this.DhNavPrev_Click);
            // 
            // DhNavPos
            // 
            this.DhNavPos.Name = "DhNavPos";
            this.DhNavPos.Size = new System.Drawing.Size(50, 25);
            this.DhNavPos.TextBox.MinimumSize = new System.Drawing.Size(50, 0);
            this.DhNavPos.Leave += new System.EventHandler(this.DhNavPos_Leave);
            this.DhNavPos.KeyUp += new System.Windows.Forms.KeyEventHandler(this.DhNavPos_KeyUp);
            // 
            // DhNavCount
            // 
            this.DhNavCount.Name = "DhNavCount";
            this.DhNavCount.Text = "of 0";
            // 
            // DhNavNext
            // 
            this.DhNavNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.DhNavNext.Name = "DhNavNext";
            this.DhNavNext.Text = "Next";
            this.DhNavNext.Click += new System.EventHandler(this.DhNavNext_Click);
            // 
            // DhNavLast
            // 
            this.DhNavLast.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.DhNavLast.Name = "DhNavLast";
            this.DhNavLast.Text = "Last";
            this.DhNavLast.Click += new System.EventHandler(this.DhNavLast_Click);
            // 
            // DhNavClearFilters
            // 
            this.DhNavClearFilters.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.DhNavClearFilters.Name = "DhNavClearFilters";
            this.DhNavClearFilters.Text = "Clear filter";
            this.DhNavClearFilters.Click += new System.EventHandler(this.DhNavClearFilters_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            // 
            // FormHistoryTabPage
            // 
            this.FormHistoryTabPage.Controls.Add(this.FormHistoryDataGridView);
            this.FormHistoryTabPage.Controls.Add(this.FHQuickFilterDropDown);
            this.FormHistoryTabPage.Controls.Add(this.FHBindingNavigator);
            this.FormHistoryTabPage.Location = new System.Drawing.Point(4, 22);
            this.FormHistoryTabPage.Name = "FormHistoryTabPage";
            this.FormHistoryTabPage.Size = new System.Drawing.Size(992, 603);
            this.FormHistoryTabPage.TabIndex = 3;
            this.FormHistoryTabPage.Text = "Form History";
            this.FormHistoryTabPage.UseVisualStyleBackColor = true;
            // 
            // FormHistoryDataGridView
            // 
            this.FormHistoryDataGridView.AllowUserToAddRows = false;
            this.FormHistoryDataGridView.AllowUserToDeleteRows = false;
            this.FormHistoryDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.FormHistoryDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FormHistoryDataGridView.Location = new System.Drawing.Point(0, 46);
            this.FormHistoryDataGridView.MultiSelect = false;
            this.FormHistoryDataGridView.Name = "FormHistoryDataGridView";
            this.FormHistoryDataGridView.ReadOnly = true;
            this.FormHistoryDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.FormHistoryDataGridView.Size = new System.Drawing.Size(992, 557);
            this.FormHistoryDataGridView.TabIndex = 0;
            this.FormHistoryDataGridView.SelectionChanged += new System.EventHandler(this.FormHistoryDataGridView_SelectionChanged);
            // 
            // FHQuickFilterDropDown
            // 
            this.FHQuickFilterDropDown.Dock = System.Windows.Forms.DockStyle.Top;
            this.FHQuickFilterDropDown.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FHQuickFilterDropDown.Enabled = false;
            this.FHQuickFilterDropDown.Items.AddRange(new object[] {
            "(My Filters)"});
            this.FHQuickFilterDropDown.Location = new System.Drawing.Point(0, 25);
            this.FHQuickFilterDropDown.Name = "FHQuickFilterDropDown";
            this.FHQuickFilterDropDown.Size = new System.Drawing.Size(992, 21);
            this.FHQuickFilterDropDown.TabIndex = 1;
            this.FHQuickFilterDropDown.Visible = false;
            this.FHQuickFilterDropDown.SelectedIndexChanged += new System.EventHandler(this.FHQuickFilterDropDown_SelectedIndexChanged);
            // 
            // FHBindingNavigator
            // 
            this.FHBindingNavigator.AddNewItem = null;
            this.FHBindingNavigator.CountItem = null;
            this.FHBindingNavigator.DeleteItem = null;
            this.FHBindingNavigator.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FhNavFirst,
            this.FhNavPrev,
            this.FhNavPos,
            this.FhNavCount,
            this.FhNavNext,
            this.FhNavLast,
            this.toolStripSeparator7,
            this.FhNavClearFilters});
            this.FHBindingNavigator.Location = new System.Drawing.Point(0, 0);
            this.FHBindingNavigator.MoveFirstItem = null;
            this.FHBindingNavigator.MoveLastItem = null;
            this.FHBindingNavigator.MoveNextItem = null;
            this.FHBindingNavigator.MovePreviousItem = null;
            this.FHBindingNavigator.Name = "FHBindingNavigator";
            this.FHBindingNavigator.PositionItem = null;
            this.FHBindingNavigator.Size = new System.Drawing.Size(992, 25);
            this.FHBindingNavigator.TabIndex = 2;
            this.FHBindingNavigator.Visible = false;
            // 
            // FhNavFirst
            // 
            this.FhNavFirst.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.FhNavFirst.Name = "FhNavFirst";
            this.FhNavFirst.Text = "First";
            this.FhNavFirst.Click += new System.EventHandler(this.FhNavFirst_Click);
            // 
            // FhNavPrev
            // 
            this.FhNavPrev.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.FhNavPrev.Name = "FhNavPrev";
            this.FhNavPrev.Text = "Previous";
            this.FhNavPrev.Click += new System.EventHandler(this.FhNavPrev_Click);
            // 
            // FhNavPos
            // 
            this.FhNavPos.Name = "FhNavPos";
            this.FhNavPos.Size = new System.Drawing.Size(50, 25);
            this.FhNavPos.TextBox.MinimumSize = new System.Drawing.Size(50, 0);
            this.FhNavPos.Leave += new System.EventHandler(this.FhNavPos_Leave);
            this.FhNavPos.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FhNavPos_KeyUp);
            // 
            // FhNavCount
            // 
            this.FhNavCount.Name = "FhNavCount";
            this.FhNavCount.Text = "of 0";
            // 
            // FhNavNext
            // 
            this.FhNavNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.FhNavNext.Name = "FhNavNext";
            this.FhNavNext.Text = "Next";
            this.FhNavNext.Click += new System.EventHandler(this.FhNavNext_Click);
            // 
            // FhNavLast
            // 
            this.FhNavLast.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.FhNavLast.Name = "FhNavLast";
            this.FhNavLast.Text = "Last";
            this.FhNavLast.Click += new System.EventHandler(this.FhNavLast_Click);
            // 
            // FhNavClearFilters
            // 
            this.FhNavClearFilters.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.FhNavClearFilters.Name = "FhNavClearFilters";
            this.FhNavClearFilters.Text = "Clear filter";
            this.FhNavClearFilters.Click += new System.EventHandler(this.FhNavClearFilters_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            // 
            // WebHistoryContextMenu
            // 
            this.WebHistoryContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.followURLToolStripMenuItem,
            this.filterOnThisVisitDateToolStripMenuItem,
            this.filterOnExactURLToolStripMenuItem,
            this.filterOnHostToolStripMenuItem});
            this.WebHistoryContextMenu.Name = "WebHistoryContextMenu";
            this.WebHistoryContextMenu.Size = new System.Drawing.Size(200, 92);
            // 
            // followURLToolStripMenuItem
            // 
            this.followURLToolStripMenuItem.Name = "followURLToolStripMenuItem";
            this.followURLToolStripMenuItem.Text = "Follow URL";
            this.followURLToolStripMenuItem.Click += new System.EventHandler(this.followURLToolStripMenuItem_Click);
            // 
            // filterOnThisVisitDateToolStripMenuItem
            // 
            this.filterOnThisVisitDateToolStripMenuItem.Name = "filterOnThisVisitDateToolStripMenuItem";
            this.filterOnThisVisitDateToolStripMenuItem.Text = "Filter on this visit date";
            this.filterOnThisVisitDateToolStripMenuItem.Click += new System.EventHandler(this.filterOnThisVisitDateToolStripMenuItem_Click);
            // 
            // filterOnExactURLToolStripMenuItem
            // 
            this.filterOnExactURLToolStripMenuItem.Name = "filterOnExactURLToolStripMenuItem";
            this.filterOnExactURLToolStripMenuItem.Text = "Filter on exact URL";
            this.filterOnExactURLToolStripMenuItem.Click += new System.EventHandler(this.filterOnExactURLToolStripMenuItem_Click);
            // 
            // filterOnHostToolStripMenuItem
            // 
            this.filterOnHostToolStripMenuItem.Name = "filterOnHostToolStripMenuItem";
            this.filterOnHostToolStripMenuItem.Text = "Filter on host";
            this.filterOnHostToolStripMenuItem.Click += new System.EventHandler(this.filterOnHostToolStripMenuItem_Click);
            // 
            // SystemTabPage
            // 
            this.SystemTabPage.Controls.Add(this.SystemInfoListview);
            this.SystemTabPage.Location = new System.Drawing.Point(4, 22);
            this.SystemTabPage.Name = "SystemTabPage";
            this.SystemTabPage.Size = new System.Drawing.Size(992, 603);
            this.SystemTabPage.TabIndex = 4;
            this.SystemTabPage.Text = "System";
            this.SystemTabPage.UseVisualStyleBackColor = true;
            // 
            // SystemInfoListview
            // 
            this.SystemInfoListview.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.SystemNameColumnHeader,
            this.SystemValueColumnHeader});
            this.SystemInfoListview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SystemInfoListview.FullRowSelect = true;
            this.SystemInfoListview.Location = new System.Drawing.Point(0, 0);
            this.SystemInfoListview.Name = "SystemInfoListview";
            this.SystemInfoListview.Size = new System.Drawing.Size(992, 603);
            this.SystemInfoListview.TabIndex = 0;
            this.SystemInfoListview.UseCompatibleStateImageBehavior = false;
            this.SystemInfoListview.View = System.Windows.Forms.View.Details;
            // 
            // SystemNameColumnHeader
            // 
            this.SystemNameColumnHeader.Text = "Name";
            this.SystemNameColumnHeader.Width = 250;
            // 
            // SystemValueColumnHeader
            // 
            this.SystemValueColumnHeader.Text = "Value";
            this.SystemValueColumnHeader.Width = 700;
            // 
            // ThumbnailTabPage
            // 
            this.ThumbnailTabPage.Controls.Add(this.ThumbnailsListview);
            this.ThumbnailTabPage.Controls.Add(this.ThumbnailNavigator);
            this.ThumbnailTabPage.Location = new System.Drawing.Point(4, 22);
            this.ThumbnailTabPage.Name = "ThumbnailTabPage";
            this.ThumbnailTabPage.Size = new System.Drawing.Size(992, 603);
            this.ThumbnailTabPage.TabIndex = 5;
            this.ThumbnailTabPage.Text = "Thumbnails";
            this.ThumbnailTabPage.UseVisualStyleBackColor = true;
            // 
            // ThumbnailsListview
            // 
            this.ThumbnailsListview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ThumbnailsListview.LargeImageList = this.thumbnailsImageList;
            this.ThumbnailsListview.Location = new System.Drawing.Point(0, 25);
            this.ThumbnailsListview.Name = "ThumbnailsListview";
            this.ThumbnailsListview.ShowItemToolTips = true;
            this.ThumbnailsListview.Size = new System.Drawing.Size(992, 578);
            this.ThumbnailsListview.TabIndex = 0;
            this.ThumbnailsListview.UseCompatibleStateImageBehavior = false;
            // 
            // thumbnailsImageList
            // 
            this.thumbnailsImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.thumbnailsImageList.ImageSize = new System.Drawing.Size(160, 120);
            this.thumbnailsImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // ThumbnailNavigator
            // 
            this.ThumbnailNavigator.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.thumbFirst,
            this.thumbPrev,
            this.thumbPos,
            this.thumbCountLabel,
            this.thumbNext,
            this.thumbLast});
            this.ThumbnailNavigator.Location = new System.Drawing.Point(0, 0);
            this.ThumbnailNavigator.Name = "ThumbnailNavigator";
            this.ThumbnailNavigator.Size = new System.Drawing.Size(992, 25);
            this.ThumbnailNavigator.TabIndex = 1;
            // 
            // thumbFirst
            // 
            this.thumbFirst.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.thumbFirst.Name = "thumbFirst";
            this.thumbFirst.Text = "First";
            this.thumbFirst.Click += new System.EventHandler(this.thumbFirst_Click);
            // 
            // thumbPrev
            // 
            this.thumbPrev.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.thumbPrev.Name = "thumbPrev";
            this.thumbPrev.Text = "Previous";
            this.thumbPrev.Click += new System.EventHandler(this.thumbPrev_Click);
            // 
            // thumbPos
            // 
            this.thumbPos.Name = "thumbPos";
            this.thumbPos.Size = new System.Drawing.Size(50, 25);
            this.thumbPos.TextBox.MinimumSize = new System.Drawing.Size(50, 0);
            this.thumbPos.Leave += new System.EventHandler(this.thumbPos_Leave);
            this.thumbPos.KeyUp += new System.Windows.Forms.KeyEventHandler(this.thumbPos_KeyUp);
            // 
            // thumbCountLabel
            // 
            this.thumbCountLabel.Name = "thumbCountLabel";
            this.thumbCountLabel.Text = "of 0";
            // 
            // thumbNext
            // 
            this.thumbNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.thumbNext.Name = "thumbNext";
            this.thumbNext.Text = "Next";
            this.thumbNext.Click += new System.EventHandler(this.thumbNext_Click);
            // 
            // thumbLast
            // 
            this.thumbLast.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.thumbLast.Name = "thumbLast";
            this.thumbLast.Text = "Last";
            this.thumbLast.Click += new System.EventHandler(this.thumbLast_Click);
            // 
            // MainWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 700);
            this.Controls.Add(this.HistoryTabControl);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MainWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Security";
            ((System.ComponentModel.ISupportInitialize)(this.WebHistoryDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CookieHistoryDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FileDownloadHistoryDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FormHistoryDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.WHBindingNavigator)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CHBindingNavigator)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DHBindingNavigator)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FHBindingNavigator)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.HistoryTabControl.ResumeLayout(false);
            this.HistoryTabControl.PerformLayout();
            this.WebHistoryTabPage.ResumeLayout(false);
            this.WebHistoryTabPage.PerformLayout();
            this.CookieHistoryTabPage.ResumeLayout(false);
            this.CookieHistoryTabPage.PerformLayout();
            this.FileDownloadHistoryTabPage.ResumeLayout(false);
            this.FileDownloadHistoryTabPage.PerformLayout();
            this.FormHistoryTabPage.ResumeLayout(false);
            this.FormHistoryTabPage.PerformLayout();
            this.SystemTabPage.ResumeLayout(false);
            this.SystemTabPage.PerformLayout();
            this.ThumbnailTabPage.ResumeLayout(false);
            this.ThumbnailTabPage.PerformLayout();
            this.ThumbnailNavigator.ResumeLayout(false);
            this.ThumbnailNavigator.PerformLayout();
            this.WebHistoryContextMenu.ResumeLayout(false);
            this.WebHistoryContextMenu.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openDatabasesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem loadXmlResultsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem scanToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem exportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem scrubXmlToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem extractHistoryDataToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem columnsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem filtersToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearAllFiltersToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem utcOffsetToolStripMenuItem;
        private System.Windows.Forms.ToolStripComboBox UtcComboBox_;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem analyzeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem websiteProfilerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem settingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem applySearchAsFilterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem applySearchesToAllDataSetsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem autosaveSearchesToFiltersToolStripMenuItem;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripLabel searchLabel;
        private System.Windows.Forms.ToolStripTextBox searchBox;
        private System.Windows.Forms.ToolStripButton toolstripClearSortButton;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripStatusLabel SortStatusLabel;
        private System.Windows.Forms.TabControl HistoryTabControl;
        private System.Windows.Forms.TabPage WebHistoryTabPage;
        private PagingDataGridView WebHistoryDataGridView;
        private System.Windows.Forms.BindingNavigator WHBindingNavigator;
        private System.Windows.Forms.ToolStripButton WhNavFirst;
        private System.Windows.Forms.ToolStripButton WhNavPrev;
        private System.Windows.Forms.ToolStripTextBox WhNavPos;
        private System.Windows.Forms.ToolStripLabel WhNavCount;
        private System.Windows.Forms.ToolStripButton WhNavNext;
        private System.Windows.Forms.ToolStripButton WhNavLast;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton WhNavClearFilters;
        private System.Windows.Forms.ComboBox WHQuickFilterDropDown;
        private System.Windows.Forms.TabPage CookieHistoryTabPage;
        private PagingDataGridView CookieHistoryDataGridView;
        private System.Windows.Forms.BindingNavigator CHBindingNavigator;
        private System.Windows.Forms.ToolStripButton ChNavFirst;
        private System.Windows.Forms.ToolStripButton ChNavPrev;
        private System.Windows.Forms.ToolStripTextBox ChNavPos;
        private System.Windows.Forms.ToolStripLabel ChNavCount;
        private System.Windows.Forms.ToolStripButton ChNavNext;
        private System.Windows.Forms.ToolStripButton ChNavLast;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton ChNavClearFilters;
        private System.Windows.Forms.ComboBox CHQuickFilterDropDown;
        private System.Windows.Forms.TabPage FileDownloadHistoryTabPage;
        private PagingDataGridView FileDownloadHistoryDataGridView;
        private System.Windows.Forms.BindingNavigator DHBindingNavigator;
        private System.Windows.Forms.ToolStripButton DhNavFirst;
        private System.Windows.Forms.ToolStripButton DhNavPrev;
        private System.Windows.Forms.ToolStripTextBox DhNavPos;
        private System.Windows.Forms.ToolStripLabel DhNavCount;
        private System.Windows.Forms.ToolStripButton DhNavNext;
        private System.Windows.Forms.ToolStripButton DhNavLast;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripButton DhNavClearFilters;
        private System.Windows.Forms.ComboBox DHQuickFilterDropDown;
        private System.Windows.Forms.TabPage FormHistoryTabPage;
        private PagingDataGridView FormHistoryDataGridView;
        private System.Windows.Forms.BindingNavigator FHBindingNavigator;
        private System.Windows.Forms.ToolStripButton FhNavFirst;
        private System.Windows.Forms.ToolStripButton FhNavPrev;
        private System.Windows.Forms.ToolStripTextBox FhNavPos;
        private System.Windows.Forms.ToolStripLabel FhNavCount;
        private System.Windows.Forms.ToolStripButton FhNavNext;
        private System.Windows.Forms.ToolStripButton FhNavLast;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripButton FhNavClearFilters;
        private System.Windows.Forms.ComboBox FHQuickFilterDropDown;
        private System.Windows.Forms.ContextMenuStrip WebHistoryContextMenu;
        private System.Windows.Forms.ToolStripMenuItem followURLToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem filterOnThisVisitDateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem filterOnExactURLToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem filterOnHostToolStripMenuItem;
        private System.Windows.Forms.TabPage SystemTabPage;
        private System.Windows.Forms.ListView SystemInfoListview;
        private System.Windows.Forms.ColumnHeader SystemNameColumnHeader;
        private System.Windows.Forms.ColumnHeader SystemValueColumnHeader;
        private System.Windows.Forms.TabPage ThumbnailTabPage;
        private System.Windows.Forms.ListView ThumbnailsListview;
        private System.Windows.Forms.ImageList thumbnailsImageList;
        private System.Windows.Forms.ToolStrip ThumbnailNavigator;
        private System.Windows.Forms.ToolStripButton thumbFirst;
        private System.Windows.Forms.ToolStripButton thumbPrev;
        private System.Windows.Forms.ToolStripTextBox thumbPos;
        private System.Windows.Forms.ToolStripLabel thumbCountLabel;
        private System.Windows.Forms.ToolStripButton thumbNext;
        private System.Windows.Forms.ToolStripButton thumbLast;
    }
}
