/*
 * Collects export choices (history kinds, output format, folder, all or filtered data) and hands
 * them to the owning window. Clicking Export checks the choices, then invokes the callback the
 * owner assigned to ExportParentWindowCallback, which must be set before then, and closes the
 * dialog.
 */
using System;
using System.Windows.Forms;

namespace WebHistorian {
    public partial class ExportDialog : Form {
        public delegate void ExportDelegate(string location, string exportFormat, bool wh, bool ch, bool dh, bool fh, bool allData);
        public ExportDelegate ExportParentWindowCallback;
        /// <summary>
        /// Set only by the Browse handler, so text typed into the location box is never used.
        /// </summary>
        private string location;

        public ExportDialog() {
            InitializeComponent();
            // Preselects "HTML" so SelectedItem is never null when exporting.
            ExportFormatDropDown.SelectedIndex = 0;
        }

        private void ExportButton_Click(object sender, EventArgs e) {
            // At least one of the four history checkboxes must be ticked.
            if(!(ExportWebHistory.Checked || ExportCookieHistory.Checked || ExportFileDownloadHistory.Checked || ExportFormHistory.Checked)) {
                MessageBox.Show("Please select one or more history items to export.");
                return;
            }

            if(String.IsNullOrEmpty(location)) {
                MessageBox.Show("Please choose an export location.");
                return;
            }

            string exportFormat = (string) ExportFormatDropDown.SelectedItem;
            // The last argument is true for "Export all data" and false for filtered data.
            ExportParentWindowCallback(location, exportFormat, ExportWebHistory.Checked, ExportCookieHistory.Checked,
                                       ExportFileDownloadHistory.Checked, ExportFormHistory.Checked, ExportAllData.Checked);
            Close();
        }

        private void CancelExportButton_Click(object sender, EventArgs e) {
            Close();
        }

        private void ExportBrowseButton_Click(object sender, EventArgs e) {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            if(dialog.ShowDialog() != DialogResult.OK) {
                return;
            }

            // The location box only echoes this path.
            location = dialog.SelectedPath;
            ExportLocation.Text = location;
        }
    }
}
