namespace WebHistorian {
    partial class ExportDialog {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.ExportWebHistory = new System.Windows.Forms.CheckBox();
            this.ExportCookieHistory = new System.Windows.Forms.CheckBox();
            this.ExportFileDownloadHistory = new System.Windows.Forms.CheckBox();
            this.ExportFormHistory = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.ExportButton = new System.Windows.Forms.Button();
            this.CancelExportButton = new System.Windows.Forms.Button();
            this.ExportLocation = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.ExportBrowseButton = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.ExportFormatDropDown = new System.Windows.Forms.ComboBox();
            this.ExportAllData = new System.Windows.Forms.RadioButton();
            this.ExportFilteredData = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // ExportWebHistory
            // 
            this.ExportWebHistory.AutoSize = true;
            this.ExportWebHistory.Checked = true;
            this.ExportWebHistory.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ExportWebHistory.Location = new System.Drawing.Point(43, 34);
            this.ExportWebHistory.Name = "ExportWebHistory";
            this.ExportWebHistory.Size = new System.Drawing.Size(82, 17);
            this.ExportWebHistory.TabIndex = 0;
            this.ExportWebHistory.Text = "Web history";
            this.ExportWebHistory.UseVisualStyleBackColor = true;
            // 
            // ExportCookieHistory
            // 
            this.ExportCookieHistory.AutoSize = true;
            this.ExportCookieHistory.Checked = true;
            this.ExportCookieHistory.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ExportCookieHistory.Location = new System.Drawing.Point(43, 57);
            this.ExportCookieHistory.Name = "ExportCookieHistory";
            this.ExportCookieHistory.Size = new System.Drawing.Size(92, 17);
            this.ExportCookieHistory.TabIndex = 1;
            this.ExportCookieHistory.Text = "Cookie history";
            this.ExportCookieHistory.UseVisualStyleBackColor = true;
            // 
            // ExportFileDownloadHistory
            // 
            this.ExportFileDownloadHistory.AutoSize = true;
            this.ExportFileDownloadHistory.Checked = true;
            this.ExportFileDownloadHistory.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ExportFileDownloadHistory.Location = new System.Drawing.Point(43, 80);
            this.ExportFileDownloadHistory.Name = "ExportFileDownloadHistory";
            this.ExportFileDownloadHistory.Size = new System.Drawing.Size(124, 17);
            this.ExportFileDownloadHistory.TabIndex = 2;
            this.ExportFileDownloadHistory.Text = "File download history";
            this.ExportFileDownloadHistory.UseVisualStyleBackColor = true;
            // 
            // ExportFormHistory
            // 
            this.ExportFormHistory.AutoSize = true;
            this.ExportFormHistory.Checked = true;
            this.ExportFormHistory.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ExportFormHistory.Location = new System.Drawing.Point(43, 103);
            this.ExportFormHistory.Name = "ExportFormHistory";
            this.ExportFormHistory.Size = new System.Drawing.Size(82, 17);
            this.ExportFormHistory.TabIndex = 3;
            this.ExportFormHistory.Text = "Form history";
            this.ExportFormHistory.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(141, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Select history data to export:";
            // 
            // ExportButton
            // 
            this.ExportButton.Location = new System.Drawing.Point(191, 272);
            this.ExportButton.Name = "ExportButton";
            this.ExportButton.Size = new System.Drawing.Size(75, 23);
            this.ExportButton.TabIndex = 5;
            this.ExportButton.Text = "Export";
            this.ExportButton.UseVisualStyleBackColor = true;
            this.ExportButton.Click += new System.EventHandler(this.ExportButton_Click);
            // 
            // CancelExportButton
            // 
            this.CancelExportButton.Location = new System.Drawing.Point(272, 272);
            this.CancelExportButton.Name = "CancelExportButton";
            this.CancelExportButton.Size = new System.Drawing.Size(75, 23);
            this.CancelExportButton.TabIndex = 6;
            this.CancelExportButton.Text = "Cancel";
            this.CancelExportButton.UseVisualStyleBackColor = true;
            this.CancelExportButton.Click += new System.EventHandler(this.CancelExportButton_Click);
            // 
            // ExportLocation
            // 
            this.ExportLocation.Location = new System.Drawing.Point(43, 232);
            this.ExportLocation.Name = "ExportLocation";
            this.ExportLocation.Size = new System.Drawing.Size(363, 20);
            this.ExportLocation.TabIndex = 7;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 216);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 13);
            this.label2.TabIndex = 8;
            this.label2.Text = "Export location:";
            // 
            // ExportBrowseButton
            // 
            this.ExportBrowseButton.Location = new System.Drawing.Point(412, 229);
            this.ExportBrowseButton.Name = "ExportBrowseButton";
            this.ExportBrowseButton.Size = new System.Drawing.Size(75, 23);
            this.ExportBrowseButton.TabIndex = 9;
            this.ExportBrowseButton.Text = "Browse...";
            this.ExportBrowseButton.UseVisualStyleBackColor = true;
            this.ExportBrowseButton.Click += new System.EventHandler(this.ExportBrowseButton_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(15, 142);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(74, 13);
            this.label3.TabIndex = 13;
            this.label3.Text = "Output format:";
            // 
            // ExportFormatDropDown
            // 
            this.ExportFormatDropDown.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ExportFormatDropDown.FormattingEnabled = true;
            this.ExportFormatDropDown.Items.AddRange(new object[] {
            "HTML",
            "XML",
            "CSV"});
            this.ExportFormatDropDown.Location = new System.Drawing.Point(110, 139);
            this.ExportFormatDropDown.Name = "ExportFormatDropDown";
            this.ExportFormatDropDown.Size = new System.Drawing.Size(121, 21);
            this.ExportFormatDropDown.TabIndex = 14;
            // 
            // ExportAllData
            // 
            this.ExportAllData.AutoSize = true;
            this.ExportAllData.Checked = true;
            this.ExportAllData.Location = new System.Drawing.Point(18, 181);
            this.ExportAllData.Name = "ExportAllData";
            this.ExportAllData.Size = new System.Drawing.Size(92, 17);
            this.ExportAllData.TabIndex = 15;
            this.ExportAllData.TabStop = true;
            this.ExportAllData.Text = "Export all data";
            this.ExportAllData.UseVisualStyleBackColor = true;
            // 
            // ExportFilteredData
            // 
            this.ExportFilteredData.AutoSize = true;
            this.ExportFilteredData.Location = new System.Drawing.Point(129, 181);
            this.ExportFilteredData.Name = "ExportFilteredData";
            this.ExportFilteredData.Size = new System.Drawing.Size(269, 17);
            this.ExportFilteredData.TabIndex = 16;
            this.ExportFilteredData.TabStop = true;
            this.ExportFilteredData.Text = "Export only data shown in current gridviews (filtered)";
            this.ExportFilteredData.UseVisualStyleBackColor = true;
            // 
            // ExportDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(520, 305);
            this.Controls.Add(this.ExportFilteredData);
            this.Controls.Add(this.ExportAllData);
            this.Controls.Add(this.ExportFormatDropDown);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.ExportBrowseButton);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.ExportLocation);
            this.Controls.Add(this.CancelExportButton);
            this.Controls.Add(this.ExportButton);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ExportFormHistory);
            this.Controls.Add(this.ExportFileDownloadHistory);
            this.Controls.Add(this.ExportCookieHistory);
            this.Controls.Add(this.ExportWebHistory);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExportDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Export Results";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox ExportWebHistory;
        private System.Windows.Forms.CheckBox ExportCookieHistory;
        private System.Windows.Forms.CheckBox ExportFileDownloadHistory;
        private System.Windows.Forms.CheckBox ExportFormHistory;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button ExportButton;
        private System.Windows.Forms.Button CancelExportButton;
        private System.Windows.Forms.TextBox ExportLocation;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button ExportBrowseButton;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox ExportFormatDropDown;
        private System.Windows.Forms.RadioButton ExportAllData;
        private System.Windows.Forms.RadioButton ExportFilteredData;
    }
}
