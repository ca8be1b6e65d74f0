namespace WebHistorian
{
    partial class ScanWindow
    {
        /// <summary>
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">True si les ressources managées doivent être supprimées ; sinon, False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur Windows Form

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScanWindow));
            this.pbar = new System.Windows.Forms.ProgressBar();
            this.ProgressBarLabel = new System.Windows.Forms.Label();
            this.ProgressWindowLog = new System.Windows.Forms.TextBox();
            this.ProgressWindowCloseButton = new System.Windows.Forms.Button();
            this.StopStartScanButton = new System.Windows.Forms.Button();
            this.ViewAgentLogButton = new System.Windows.Forms.Button();
            this.ViewScriptButton = new System.Windows.Forms.Button();
            this.statusImage = new System.Windows.Forms.PictureBox();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.ScanWindowTabControl = new System.Windows.Forms.TabControl();
            this.AgentOutputTabPage = new System.Windows.Forms.TabPage();
            this.ScanSettingsTabPage = new System.Windows.Forms.TabPage();
            this.SettingsGetSystemInformation = new System.Windows.Forms.CheckBox();
            this.SettingsAuditSafari = new System.Windows.Forms.CheckBox();
            this.ScanMyLocalSystem = new System.Windows.Forms.RadioButton();
            this.DefaultSettingsLinkLabel = new System.Windows.Forms.LinkLabel();
            this.label6 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.HistoryFileRadio = new System.Windows.Forms.RadioButton();
            this.ProfilesFolderRadio = new System.Windows.Forms.RadioButton();
            this.HistoryFile = new System.Windows.Forms.TextBox();
            this.SettingsBrowseButton6 = new System.Windows.Forms.Button();
            this.ProfilesFolder = new System.Windows.Forms.TextBox();
            this.SettingsBrowseButton5 = new System.Windows.Forms.Button();
            this.SettingsAuditChrome = new System.Windows.Forms.CheckBox();
            this.SettingsGetFormHistory = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.SettingsGetFileDownloadHistory = new System.Windows.Forms.CheckBox();
            this.SettingsAuditFirefox = new System.Windows.Forms.CheckBox();
            this.SettingsGetCookieHistory = new System.Windows.Forms.CheckBox();
            this.SettingsAuditIE = new System.Windows.Forms.CheckBox();
            this.SettingsGetUrlHistory = new System.Windows.Forms.CheckBox();
            this.SettingsAuditChromeFrame = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.SettingsChromeIndexedContent = new System.Windows.Forms.CheckBox();
            this.SettingsChromeThumbs = new System.Windows.Forms.CheckBox();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.label8 = new System.Windows.Forms.Label();
            this.SettingsAgentConfigLocation = new System.Windows.Forms.TextBox();
            this.SettingsBrowseButton3 = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.SettingsAgentLogLocation = new System.Windows.Forms.TextBox();
            this.SettingsBrowseButton2 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.SettingsBrowseButton4 = new System.Windows.Forms.Button();
            this.SettingsAgentPath = new System.Windows.Forms.TextBox();
            this.SettingsWorkingFolder = new System.Windows.Forms.TextBox();
            this.SettingsBrowseButton1 = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.statusImage)).BeginInit();
            this.ScanWindowTabControl.SuspendLayout();
            this.AgentOutputTabPage.SuspendLayout();
            this.ScanSettingsTabPage.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pbar
            // 
            this.pbar.Location = new System.Drawing.Point(157, 12);
            this.pbar.Name = "pbar";
            this.pbar.Size = new System.Drawing.Size(308, 28);
            this.pbar.TabIndex = 0;
            // 
            // ProgressBarLabel
            // 
            this.ProgressBarLabel.AutoSize = true;
            this.ProgressBarLabel.Location = new System.Drawing.Point(221, 43);
            this.ProgressBarLabel.Name = "ProgressBarLabel";
            this.ProgressBarLabel.Size = new System.Drawing.Size(163, 13);
            this.ProgressBarLabel.TabIndex = 1;
            this.ProgressBarLabel.Text = "Scan ready.  Click \'Start\' to begin";
            // 
            // ProgressWindowLog
            // 
            this.ProgressWindowLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ProgressWindowLog.Location = new System.Drawing.Point(3, 3);
            this.ProgressWindowLog.Multiline = true;
            this.ProgressWindowLog.Name = "ProgressWindowLog";
            this.ProgressWindowLog.ReadOnly = true;
            this.ProgressWindowLog.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.ProgressWindowLog.Size = new System.Drawing.Size(582, 353);
            this.ProgressWindowLog.TabIndex = 2;
            this.ProgressWindowLog.TabStop = false;
            // 
            // ProgressWindowCloseButton
            // 
            this.ProgressWindowCloseButton.Location = new System.Drawing.Point(188, 459);
            this.ProgressWindowCloseButton.Name = "ProgressWindowCloseButton";
            this.ProgressWindowCloseButton.Size = new System.Drawing.Size(75, 23);
            this.ProgressWindowCloseButton.TabIndex = 4;
            this.ProgressWindowCloseButton.Text = "Close";
            this.ProgressWindowCloseButton.UseVisualStyleBackColor = true;
            this.ProgressWindowCloseButton.Click += new System.EventHandler(this.ProgressWindowCloseButton_Click);
            // 
            // StopStartScanButton
            // 
            this.StopStartScanButton.Location = new System.Drawing.Point(533, 17);
            this.StopStartScanButton.Name = "StopStartScanButton";
            this.StopStartScanButton.Size = new System.Drawing.Size(75, 23);
            this.StopStartScanButton.TabIndex = 6;
            this.StopStartScanButton.Text = "Start";
            this.StopStartScanButton.UseVisualStyleBackColor = true;
            this.StopStartScanButton.Click += new System.EventHandler(this.StopStartScanButton_Click);
            // 
            // ViewAgentLogButton
            // 
            this.ViewAgentLogButton.Location = new System.Drawing.Point(269, 459);
            this.ViewAgentLogButton.Name = "ViewAgentLogButton";
            this.ViewAgentLogButton.Size = new System.Drawing.Size(94, 23);
            this.ViewAgentLogButton.TabIndex = 7;
            this.ViewAgentLogButton.Text = "View agent log";
            this.ViewAgentLogButton.UseVisualStyleBackColor = true;
            this.ViewAgentLogButton.Click += new System.EventHandler(this.ViewAgentLogButton_Click);
            // 
            // ViewScriptButton
            // 
            this.ViewScriptButton.Enabled = false;
            this.ViewScriptButton.Location = new System.Drawing.Point(369, 459);
            this.ViewScriptButton.Name = "ViewScriptButton";
            this.ViewScriptButton.Size = new System.Drawing.Size(94, 23);
            this.ViewScriptButton.TabIndex = 8;
            this.ViewScriptButton.Text = "View script";
            this.ViewScriptButton.UseVisualStyleBackColor = true;
            this.ViewScriptButton.Click += new System.EventHandler(this.ViewScriptButton_Click);
            // 
            // statusImage
            // 
            this.statusImage.Location = new System.Drawing.Point(65, 12);
            this.statusImage.Name = "statusImage";
            this.statusImage.Size = new System.Drawing.Size(74, 50);
            this.statusImage.TabIndex = 9;
            this.statusImage.TabStop = false;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "accepted_48.png");
            this.imageList1.Images.SetKeyName(1, "cancel_48.png");
            // 
            // ScanWindowTabControl
            // 
            this.ScanWindowTabControl.Controls.Add(this.AgentOutputTabPage);
            this.ScanWindowTabControl.Controls.Add(this.ScanSettingsTabPage);
            this.ScanWindowTabControl.Controls.Add(this.tabPage1);
            this.ScanWindowTabControl.Location = new System.Drawing.Point(12, 68);
            this.ScanWindowTabControl.Name = "ScanWindowTabControl";
            this.ScanWindowTabControl.SelectedIndex = 0;
            this.ScanWindowTabControl.Size = new System.Drawing.Size(596, 385);
            this.ScanWindowTabControl.TabIndex = 10;
            this.ScanWindowTabControl.SelectedIndexChanged += new System.EventHandler(this.ScanWindowTabControl_SelectedIndexChanged);
            // 
            // AgentOutputTabPage
            // 
            this.AgentOutputTabPage.Controls.Add(this.ProgressWindowLog);
            this.AgentOutputTabPage.Location = new System.Drawing.Point(4, 22);
            this.AgentOutputTabPage.Name = "AgentOutputTabPage";
            this.AgentOutputTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.AgentOutputTabPage.Size = new System.Drawing.Size(588, 359);
            this.AgentOutputTabPage.TabIndex = 0;
            this.AgentOutputTabPage.Text = "Agent Output";
            this.AgentOutputTabPage.UseVisualStyleBackColor = true;
            // 
            // ScanSettingsTabPage
            // 
            this.ScanSettingsTabPage.Controls.Add(this.SettingsGetSystemInformation);
            this.ScanSettingsTabPage.Controls.Add(this.SettingsAuditSafari);
            this.ScanSettingsTabPage.Controls.Add(this.ScanMyLocalSystem);
            this.ScanSettingsTabPage.Controls.Add(this.DefaultSettingsLinkLabel);
            this.ScanSettingsTabPage.Controls.Add(this.label6);
            this.ScanSettingsTabPage.Controls.Add(this.label3);
            this.ScanSettingsTabPage.Controls.Add(this.HistoryFileRadio);
            this.ScanSettingsTabPage.Controls.Add(this.ProfilesFolderRadio);
            this.ScanSettingsTabPage.Controls.Add(this.HistoryFile);
            this.ScanSettingsTabPage.Controls.Add(this.SettingsBrowseButton6);
            this.ScanSettingsTabPage.Controls.Add(this.ProfilesFolder);
            this.ScanSettingsTabPage.Controls.Add(this.SettingsBrowseButton5);
            this.ScanSettingsTabPage.Controls.Add(this.SettingsAuditChrome);
            this.ScanSettingsTabPage.Controls.Add(this.SettingsGetFormHistory);
            this.ScanSettingsTabPage.Controls.Add(this.label2);
            this.ScanSettingsTabPage.Controls.Add(this.SettingsGetFileDownloadHistory);
            this.ScanSettingsTabPage.Controls.Add(this.SettingsAuditFirefox);
            this.ScanSettingsTabPage.Controls.Add(this.SettingsGetCookieHistory);
            this.ScanSettingsTabPage.Controls.Add(this.SettingsAuditIE);
            this.ScanSettingsTabPage.Controls.Add(this.SettingsGetUrlHistory);
            this.ScanSettingsTabPage.Controls.Add(this.SettingsAuditChromeFrame);
            this.ScanSettingsTabPage.Controls.Add(this.label4);
            this.ScanSettingsTabPage.Controls.Add(this.SettingsChromeIndexedContent);
            this.ScanSettingsTabPage.Controls.Add(this.SettingsChromeThumbs);
            this.ScanSettingsTabPage.Location = new System.Drawing.Point(4, 22);
            this.ScanSettingsTabPage.Name = "ScanSettingsTabPage";
            this.ScanSettingsTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.ScanSettingsTabPage.Size = new System.Drawing.Size(588, 359);
            this.ScanSettingsTabPage.TabIndex = 1;
            this.ScanSettingsTabPage.Text = "Settings";
            this.ScanSettingsTabPage.UseVisualStyleBackColor = true;
            // 
            // SettingsGetSystemInformation
            // 
            this.SettingsGetSystemInformation.AutoSize = true;
            this.SettingsGetSystemInformation.Location = new System.Drawing.Point(429, 241);
            this.SettingsGetSystemInformation.Name = "SettingsGetSystemInformation";
            this.SettingsGetSystemInformation.Size = new System.Drawing.Size(115, 17);
            this.SettingsGetSystemInformation.TabIndex = 69;
            this.SettingsGetSystemInformation.Text = "System Information";
            this.SettingsGetSystemInformation.UseVisualStyleBackColor = true;
            // 
            // SettingsAuditSafari
            // 
            this.SettingsAuditSafari.AutoSize = true;
            this.SettingsAuditSafari.Checked = true;
            this.SettingsAuditSafari.CheckState = System.Windows.Forms.CheckState.Checked;
            this.SettingsAuditSafari.Location = new System.Drawing.Point(293, 186);
            this.SettingsAuditSafari.Name = "SettingsAuditSafari";
            this.SettingsAuditSafari.Size = new System.Drawing.Size(53, 17);
            this.SettingsAuditSafari.TabIndex = 68;
            this.SettingsAuditSafari.Text = "Safari";
            this.SettingsAuditSafari.UseVisualStyleBackColor = true;
            // 
            // ScanMyLocalSystem
            // 
            this.ScanMyLocalSystem.AutoSize = true;
            this.ScanMyLocalSystem.Checked = true;
            this.ScanMyLocalSystem.Location = new System.Drawing.Point(49, 40);
            this.ScanMyLocalSystem.Name = "ScanMyLocalSystem";
            this.ScanMyLocalSystem.Size = new System.Drawing.Size(126, 17);
            this.ScanMyLocalSystem.TabIndex = 67;
            this.ScanMyLocalSystem.TabStop = true;
            this.ScanMyLocalSystem.Text = "Scan my local system";
            this.ScanMyLocalSystem.UseVisualStyleBackColor = true;
            this.ScanMyLocalSystem.CheckedChanged += new System.EventHandler(this.ScanMyLocalSystem_CheckedChanged);
            // 
            // DefaultSettingsLinkLabel
            // 
            this.DefaultSettingsLinkLabel.AutoSize = true;
            this.DefaultSettingsLinkLabel.Location = new System.Drawing.Point(275, 15);
            this.DefaultSettingsLinkLabel.Name = "DefaultSettingsLinkLabel";
            this.DefaultSettingsLinkLabel.Size = new System.Drawing.Size(160, 13);
            this.DefaultSettingsLinkLabel.TabIndex = 66;
            this.DefaultSettingsLinkLabel.TabStop = true;
            this.DefaultSettingsLinkLabel.Text = "Click here to use default settings";
            this.DefaultSettingsLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.DefaultSettingsLinkLabel_LinkClicked);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(15, 137);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(215, 13);
            this.label6.TabIndex = 65;
            this.label6.Text = "What data would you like to collect?";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(15, 15);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(254, 13);
            this.label3.TabIndex = 64;
            this.label3.Text = "Where do you want to look for web history?";
            // 
            // HistoryFileRadio
            // 
            this.HistoryFileRadio.AutoSize = true;
            this.HistoryFileRadio.Location = new System.Drawing.Point(49, 106);
            this.HistoryFileRadio.Name = "HistoryFileRadio";
            this.HistoryFileRadio.Size = new System.Drawing.Size(76, 17);
            this.HistoryFileRadio.TabIndex = 63;
            this.HistoryFileRadio.Text = "History file:";
            this.HistoryFileRadio.UseVisualStyleBackColor = true;
            this.HistoryFileRadio.CheckedChanged += new System.EventHandler(this.HistoryFileRadio_CheckedChanged);
            // 
            // ProfilesFolderRadio
            // 
            this.ProfilesFolderRadio.AutoSize = true;
            this.ProfilesFolderRadio.Location = new System.Drawing.Point(49, 72);
            this.ProfilesFolderRadio.Name = "ProfilesFolderRadio";
            this.ProfilesFolderRadio.Size = new System.Drawing.Size(86, 17);
            this.ProfilesFolderRadio.TabIndex = 62;
            this.ProfilesFolderRadio.Text = "Profile folder:";
            this.ProfilesFolderRadio.UseVisualStyleBackColor = true;
            this.ProfilesFolderRadio.CheckedChanged += new System.EventHandler(this.ProfilesFolderRadio_CheckedChanged);
            // 
            // HistoryFile
            // 
            this.HistoryFile.Enabled = false;
            this.HistoryFile.Location = new System.Drawing.Point(146, 102);
            this.HistoryFile.Name = "HistoryFile";
            this.HistoryFile.Size = new System.Drawing.Size(320, 20);
            this.HistoryFile.TabIndex = 60;
            // 
            // SettingsBrowseButton6
            // 
            this.SettingsBrowseButton6.Enabled = false;
            this.SettingsBrowseButton6.Location = new System.Drawing.Point(472, 100);
            this.SettingsBrowseButton6.Name = "SettingsBrowseButton6";
            this.SettingsBrowseButton6.Size = new System.Drawing.Size(75, 23);
            this.SettingsBrowseButton6.TabIndex = 61;
            this.SettingsBrowseButton6.Text = "Browse...";
            this.SettingsBrowseButton6.UseVisualStyleBackColor = true;
            this.SettingsBrowseButton6.Click += new System.EventHandler(this.SettingsBrowseButton6_Click);
            // 
            // ProfilesFolder
            // 
            this.ProfilesFolder.Location = new System.Drawing.Point(146, 72);
            this.ProfilesFolder.Name = "ProfilesFolder";
            this.ProfilesFolder.Size = new System.Drawing.Size(320, 20);
            this.ProfilesFolder.TabIndex = 57;
            // 
            // SettingsBrowseButton5
            // 
            this.SettingsBrowseButton5.Location = new System.Drawing.Point(472, 70);
            this.SettingsBrowseButton5.Name = "SettingsBrowseButton5";
            this.SettingsBrowseButton5.Size = new System.Drawing.Size(75, 23);
            this.SettingsBrowseButton5.TabIndex = 58;
            this.SettingsBrowseButton5.Text = "Browse...";
            this.SettingsBrowseButton5.UseVisualStyleBackColor = true;
            this.SettingsBrowseButton5.Click += new System.EventHandler(this.SettingsBrowseButton5_Click);
            // 
            // SettingsAuditChrome
            // 
            this.SettingsAuditChrome.AutoSize = true;
            this.SettingsAuditChrome.Checked = true;
            this.SettingsAuditChrome.CheckState = System.Windows.Forms.CheckState.Checked;
            this.SettingsAuditChrome.Location = new System.Drawing.Point(185, 186);
            this.SettingsAuditChrome.Name = "SettingsAuditChrome";
            this.SettingsAuditChrome.Size = new System.Drawing.Size(62, 17);
            this.SettingsAuditChrome.TabIndex = 47;
            this.SettingsAuditChrome.Text = "Chrome";
            this.SettingsAuditChrome.UseVisualStyleBackColor = true;
            // 
            // SettingsGetFormHistory
            // 
            this.SettingsGetFormHistory.AutoSize = true;
            this.SettingsGetFormHistory.Checked = true;
            this.SettingsGetFormHistory.CheckState = System.Windows.Forms.CheckState.Checked;
            this.SettingsGetFormHistory.Location = new System.Drawing.Point(293, 265);
            this.SettingsGetFormHistory.Name = "SettingsGetFormHistory";
            this.SettingsGetFormHistory.Size = new System.Drawing.Size(84, 17);
            this.SettingsGetFormHistory.TabIndex = 55;
            this.SettingsGetFormHistory.Text = "Form History";
            this.SettingsGetFormHistory.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(46, 163);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 13);
            this.label2.TabIndex = 44;
            this.label2.Text = "Browsers:";
            // 
            // SettingsGetFileDownloadHistory
            // 
            this.SettingsGetFileDownloadHistory.AutoSize = true;
            this.SettingsGetFileDownloadHistory.Checked = true;
            this.SettingsGetFileDownloadHistory.CheckState = System.Windows.Forms.CheckState.Checked;
            this.SettingsGetFileDownloadHistory.Location = new System.Drawing.Point(293, 241);
            this.SettingsGetFileDownloadHistory.Name = "SettingsGetFileDownloadHistory";
            this.SettingsGetFileDownloadHistory.Size = new System.Drawing.Size(128, 17);
            this.SettingsGetFileDownloadHistory.TabIndex = 54;
            this.SettingsGetFileDownloadHistory.Text = "File Download History";
            this.SettingsGetFileDownloadHistory.UseVisualStyleBackColor = true;
            // 
            // SettingsAuditFirefox
            // 
            this.SettingsAuditFirefox.AutoSize = true;
            this.SettingsAuditFirefox.Checked = true;
            this.SettingsAuditFirefox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.SettingsAuditFirefox.Location = new System.Drawing.Point(185, 163);
            this.SettingsAuditFirefox.Name = "SettingsAuditFirefox";
            this.SettingsAuditFirefox.Size = new System.Drawing.Size(57, 17);
            this.SettingsAuditFirefox.TabIndex = 45;
            this.SettingsAuditFirefox.Text = "Firefox";
            this.SettingsAuditFirefox.UseVisualStyleBackColor = true;
            // 
            // SettingsGetCookieHistory
            // 
            this.SettingsGetCookieHistory.AutoSize = true;
            this.SettingsGetCookieHistory.Checked = true;
            this.SettingsGetCookieHistory.CheckState = System.Windows.Forms.CheckState.Checked;
            this.SettingsGetCookieHistory.Location = new System.Drawing.Point(185, 265);
            this.SettingsGetCookieHistory.Name = "SettingsGetCookieHistory";
            this.SettingsGetCookieHistory.Size = new System.Drawing.Size(94, 17);
            this.SettingsGetCookieHistory.TabIndex = 53;
            this.SettingsGetCookieHistory.Text = "Cookie History";
            this.SettingsGetCookieHistory.UseVisualStyleBackColor = true;
            // 
            // SettingsAuditIE
            // 
            this.SettingsAuditIE.AutoSize = true;
            this.SettingsAuditIE.Checked = true;
            this.SettingsAuditIE.CheckState = System.Windows.Forms.CheckState.Checked;
            this.SettingsAuditIE.Location = new System.Drawing.Point(293, 163);
            this.SettingsAuditIE.Name = "SettingsAuditIE";
            this.SettingsAuditIE.Size = new System.Drawing.Size(103, 17);
            this.SettingsAuditIE.TabIndex = 46;
            this.SettingsAuditIE.Text = "Internet Explorer";
            this.SettingsAuditIE.UseVisualStyleBackColor = true;
            // 
            // SettingsGetUrlHistory
            // 
            this.SettingsGetUrlHistory.AutoSize = true;
            this.SettingsGetUrlHistory.Checked = true;
            this.SettingsGetUrlHistory.CheckState = System.Windows.Forms.CheckState.Checked;
            this.SettingsGetUrlHistory.Location = new System.Drawing.Point(185, 242);
            this.SettingsGetUrlHistory.Name = "SettingsGetUrlHistory";
            this.SettingsGetUrlHistory.Size = new System.Drawing.Size(98, 17);
            this.SettingsGetUrlHistory.TabIndex = 52;
            this.SettingsGetUrlHistory.Text = "Website history";
            this.SettingsGetUrlHistory.UseVisualStyleBackColor = true;
            // 
            // SettingsAuditChromeFrame
            // 
            this.SettingsAuditChromeFrame.AutoSize = true;
            this.SettingsAuditChromeFrame.Checked = true;
            this.SettingsAuditChromeFrame.CheckState = System.Windows.Forms.CheckState.Checked;
            this.SettingsAuditChromeFrame.Location = new System.Drawing.Point(185, 209);
            this.SettingsAuditChromeFrame.Name = "SettingsAuditChromeFrame";
            this.SettingsAuditChromeFrame.Size = new System.Drawing.Size(94, 17);
            this.SettingsAuditChromeFrame.TabIndex = 48;
            this.SettingsAuditChromeFrame.Text = "Chrome Frame";
            this.SettingsAuditChromeFrame.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(46, 242);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(75, 13);
            this.label4.TabIndex = 51;
            this.label4.Text = "Collect history:";
            // 
            // SettingsChromeIndexedContent
            // 
            this.SettingsChromeIndexedContent.AutoSize = true;
            this.SettingsChromeIndexedContent.Checked = true;
            this.SettingsChromeIndexedContent.CheckState = System.Windows.Forms.CheckState.Checked;
            this.SettingsChromeIndexedContent.Location = new System.Drawing.Point(185, 322);
            this.SettingsChromeIndexedContent.Name = "SettingsChromeIndexedContent";
            this.SettingsChromeIndexedContent.Size = new System.Drawing.Size(211, 17);
            this.SettingsChromeIndexedContent.TabIndex = 50;
            this.SettingsChromeIndexedContent.Text = "Retrieve Chrome indexed page content";
            this.SettingsChromeIndexedContent.UseVisualStyleBackColor = true;
            // 
            // SettingsChromeThumbs
            // 
            this.SettingsChromeThumbs.AutoSize = true;
            this.SettingsChromeThumbs.Checked = true;
            this.SettingsChromeThumbs.CheckState = System.Windows.Forms.CheckState.Checked;
            this.SettingsChromeThumbs.Location = new System.Drawing.Point(185, 299);
            this.SettingsChromeThumbs.Name = "SettingsChromeThumbs";
            this.SettingsChromeThumbs.Size = new System.Drawing.Size(197, 17);
            this.SettingsChromeThumbs.TabIndex = 49;
            this.SettingsChromeThumbs.Text = "Retrieve Chrome website thumbnails";
            this.SettingsChromeThumbs.UseVisualStyleBackColor = true;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.label8);
            this.tabPage1.Controls.Add(this.SettingsAgentConfigLocation);
            this.tabPage1.Controls.Add(this.SettingsBrowseButton3);
            this.tabPage1.Controls.Add(this.label7);
            this.tabPage1.Controls.Add(this.SettingsAgentLogLocation);
            this.tabPage1.Controls.Add(this.SettingsBrowseButton2);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.SettingsBrowseButton4);
            this.tabPage1.Controls.Add(this.SettingsAgentPath);
            this.tabPage1.Controls.Add(this.SettingsWorkingFolder);
            this.tabPage1.Controls.Add(this.SettingsBrowseButton1);
            this.tabPage1.Controls.Add(this.label5);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(588, 359);
            this.tabPage1.TabIndex = 2;
            this.tabPage1.Text = "Advanced";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(24, 87);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(110, 13);
            this.label8.TabIndex = 53;
            this.label8.Text = "Agent config location:";
            // 
            // SettingsAgentConfigLocation
            // 
            this.SettingsAgentConfigLocation.Location = new System.Drawing.Point(163, 84);
            this.SettingsAgentConfigLocation.Name = "SettingsAgentConfigLocation";
            this.SettingsAgentConfigLocation.Size = new System.Drawing.Size(320, 20);
            this.SettingsAgentConfigLocation.TabIndex = 54;
            // 
            // SettingsBrowseButton3
            // 
            this.SettingsBrowseButton3.Location = new System.Drawing.Point(489, 82);
            this.SettingsBrowseButton3.Name = "SettingsBrowseButton3";
            this.SettingsBrowseButton3.Size = new System.Drawing.Size(75, 23);
            this.SettingsBrowseButton3.TabIndex = 55;
            this.SettingsBrowseButton3.Text = "Browse...";
            this.SettingsBrowseButton3.UseVisualStyleBackColor = true;
            this.SettingsBrowseButton3.Click += new System.EventHandler(this.SettingsBrowseButton3_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(24, 55);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(95, 13);
            this.label7.TabIndex = 50;
            this.label7.Text = "Agent log location:";
            // 
            // SettingsAgentLogLocation
            // 
            this.SettingsAgentLogLocation.Location = new System.Drawing.Point(163, 52);
            this.SettingsAgentLogLocation.Name = "SettingsAgentLogLocation";
            this.SettingsAgentLogLocation.Size = new System.Drawing.Size(320, 20);
            this.SettingsAgentLogLocation.TabIndex = 51;
            // 
            // SettingsBrowseButton2
            // 
            this.SettingsBrowseButton2.Location = new System.Drawing.Point(489, 50);
            this.SettingsBrowseButton2.Name = "SettingsBrowseButton2";
            this.SettingsBrowseButton2.Size = new System.Drawing.Size(75, 23);
            this.SettingsBrowseButton2.TabIndex = 52;
            this.SettingsBrowseButton2.Text = "Browse...";
            this.SettingsBrowseButton2.UseVisualStyleBackColor = true;
            this.SettingsBrowseButton2.Click += new System.EventHandler(this.SettingsBrowseButton2_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(24, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(133, 13);
            this.label1.TabIndex = 44;
            this.label1.Text = "Agent executable location:";
            // 
            // SettingsBrowseButton4
            // 
            this.SettingsBrowseButton4.Location = new System.Drawing.Point(489, 116);
            this.SettingsBrowseButton4.Name = "SettingsBrowseButton4";
            this.SettingsBrowseButton4.Size = new System.Drawing.Size(75, 23);
            this.SettingsBrowseButton4.TabIndex = 49;
            this.SettingsBrowseButton4.Text = "Browse...";
            this.SettingsBrowseButton4.UseVisualStyleBackColor = true;
            this.SettingsBrowseButton4.Click += new System.EventHandler(this.SettingsBrowseButton4_Click);
            // 
            // SettingsAgentPath
            // 
            this.SettingsAgentPath.Location = new System.Drawing.Point(163, 17);
            this.SettingsAgentPath.Name = "SettingsAgentPath";
            this.SettingsAgentPath.Size = new System.Drawing.Size(320, 20);
            this.SettingsAgentPath.TabIndex = 45;
            // 
            // SettingsWorkingFolder
            // 
            this.SettingsWorkingFolder.Location = new System.Drawing.Point(163, 118);
            this.SettingsWorkingFolder.Name = "SettingsWorkingFolder";
            this.SettingsWorkingFolder.Size = new System.Drawing.Size(320, 20);
            this.SettingsWorkingFolder.TabIndex = 48;
            // 
            // SettingsBrowseButton1
            // 
            this.SettingsBrowseButton1.Location = new System.Drawing.Point(489, 15);
            this.SettingsBrowseButton1.Name = "SettingsBrowseButton1";
            this.SettingsBrowseButton1.Size = new System.Drawing.Size(75, 23);
            this.SettingsBrowseButton1.TabIndex = 46;
            this.SettingsBrowseButton1.Text = "Browse...";
            this.SettingsBrowseButton1.UseVisualStyleBackColor = true;
            this.SettingsBrowseButton1.Click += new System.EventHandler(this.SettingsBrowseButton1_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(24, 121);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(79, 13);
            this.label5.TabIndex = 47;
            this.label5.Text = "Working folder:";
            // 
            // ScanWindow
            // 
            this.ClientSize = new System.Drawing.Size(620, 494);
            this.Controls.Add(this.ScanWindowTabControl);
            this.Controls.Add(this.statusImage);
            this.Controls.Add(this.ViewScriptButton);
            this.Controls.Add(this.ViewAgentLogButton);
            this.Controls.Add(this.StopStartScanButton);
            this.Controls.Add(this.ProgressWindowCloseButton);
            this.Controls.Add(this.ProgressBarLabel);
            this.Controls.Add(this.pbar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "ScanWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Web History Scan";
            this.Shown += new System.EventHandler(this.ScanWindow_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.statusImage)).EndInit();
            this.ScanWindowTabControl.ResumeLayout(false);
            this.AgentOutputTabPage.ResumeLayout(false);
            this.AgentOutputTabPage.PerformLayout();
            this.ScanSettingsTabPage.ResumeLayout(false);
            this.ScanSettingsTabPage.PerformLayout();
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        public System.Windows.Forms.TextBox ProgressWindowLog;
        private System.Windows.Forms.Button ProgressWindowCloseButton;
        private System.Windows.Forms.ProgressBar pbar;
        private System.Windows.Forms.Label ProgressBarLabel;
        private System.Windows.Forms.Button StopStartScanButton;
        private System.Windows.Forms.Button ViewAgentLogButton;
        private System.Windows.Forms.Button ViewScriptButton;
        private System.Windows.Forms.PictureBox statusImage;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.TabControl ScanWindowTabControl;
        private System.Windows.Forms.TabPage AgentOutputTabPage;
        private System.Windows.Forms.TabPage ScanSettingsTabPage;
        private System.Windows.Forms.CheckBox SettingsAuditChrome;
        private System.Windows.Forms.CheckBox SettingsGetFormHistory;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox SettingsGetFileDownloadHistory;
        private System.Windows.Forms.CheckBox SettingsAuditFirefox;
        private System.Windows.Forms.CheckBox SettingsGetCookieHistory;
        private System.Windows.Forms.CheckBox SettingsAuditIE;
        private System.Windows.Forms.CheckBox SettingsGetUrlHistory;
        private System.Windows.Forms.CheckBox SettingsAuditChromeFrame;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox SettingsChromeIndexedContent;
        private System.Windows.Forms.CheckBox SettingsChromeThumbs;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox SettingsAgentConfigLocation;
        private System.Windows.Forms.Button SettingsBrowseButton3;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox SettingsAgentLogLocation;
        private System.Windows.Forms.Button SettingsBrowseButton2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button SettingsBrowseButton4;
        private System.Windows.Forms.TextBox SettingsAgentPath;
        private System.Windows.Forms.TextBox SettingsWorkingFolder;
        private System.Windows.Forms.Button SettingsBrowseButton1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.RadioButton HistoryFileRadio;
        private System.Windows.Forms.RadioButton ProfilesFolderRadio;
        private System.Windows.Forms.TextBox HistoryFile;
        private System.Windows.Forms.Button SettingsBrowseButton6;
        private System.Windows.Forms.TextBox ProfilesFolder;
        private System.Windows.Forms.Button SettingsBrowseButton5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.LinkLabel DefaultSettingsLinkLabel;
        private System.Windows.Forms.RadioButton ScanMyLocalSystem;
        private System.Windows.Forms.CheckBox SettingsAuditSafari;
        private System.Windows.Forms.CheckBox SettingsGetSystemInformation;
    }
}
