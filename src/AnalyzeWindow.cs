/*
 * Counts visits per calendar day in a SQLite web history and shows them as a bar graph image in a
 * scrolling panel, or a message when no day can be read. The constructor stores the database path,
 * then CreateVisitsPerDayGraph queries it and fills a BarGraph, whose PNG becomes the picture.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace WebHistorian
{
    /// <summary>
    /// Shows a bar graph of the web history visits per day, from the first to the last day of
    /// LastVisitDate. Days without visits get a label and no bar, so BarGraph folds each run of
    /// them into one caption.
    /// </summary>
    public class AnalyzeWindow : Form
    {
        private string WebHistoryDbPath = "";

        private System.ComponentModel.IContainer components = null;
        private Panel GraphPanel;
        private PictureBox GraphPictureBox;
        private Label MessageLabel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) { components.Dispose(); }
            base.Dispose(disposing);
        }

        // -------------------------------------------------------

        public AnalyzeWindow(string w)
        {
            InitializeComponent();

            WebHistoryDbPath = w;
            this.Text = "Web history visits per day - " + Path.GetFileName(w);

            // WebHistoryDbPath must be assigned first, because the query opens that path.
            BarGraph graph = CreateVisitsPerDayGraph();
            if (graph == null)
            {
                MessageLabel.Text = "The web history holds no visit dates to graph.";
                MessageLabel.Visible = true;
                GraphPanel.Visible = false;
                return;
            }

            MemoryStream png = graph.GenerateBarGraph();
            // Rewinds so Image.FromStream reads the PNG from its start, whatever position
            // GenerateBarGraph leaves.
            png.Position = 0;
            GraphPictureBox.Image = Image.FromStream(png);
        }

        //------------------------------------------------------
        // Utility functions
        //------------------------------------------------------

        /// <summary>
        /// Returns null when no LastVisitDate value gives a day.
        /// </summary>
        private BarGraph CreateVisitsPerDayGraph()
        {
            SqliteDbExplorer dbExplorer = new SqliteDbExplorer(WebHistoryDbPath, null);
            // REPLACE drops the Z so date() can take the day. Values date() cannot parse give NULL
            // and are filtered out. ORDER BY makes the first and last rows the ends of the range.
            DataTable data = dbExplorer.GetDataTable("SELECT date(REPLACE(LastVisitDate,'Z','')) AS day, COUNT(*) AS visits FROM UrlHistoryItem WHERE day IS NOT NULL GROUP BY day ORDER BY day");
            if (data.Rows.Count == 0) { return null; }

            Dictionary<string, int> visitsPerDay = new Dictionary<string, int>();
            foreach (DataRow row in data.Rows)
            {
                // Keys are the yyyy-MM-dd strings from date(), so they match the labels built in
                // the loop below.
                visitsPerDay[row["day"].ToString()] = Convert.ToInt32(row["visits"]);
            }

            BarGraph graph = new BarGraph(500, 60, 15, 5);
            DateTime first = DateTime.Parse(data.Rows[0]["day"].ToString());
            DateTime last = DateTime.Parse(data.Rows[data.Rows.Count - 1]["day"].ToString());
            // Example: rows for the 1st and 4th give four labels, with bars only on the 1st and
            // 4th.
            for (DateTime day = first; day <= last; day = day.AddDays(1))
            {
                string label = day.ToString("yyyy-MM-dd");
                graph.AddXAxisLabel(label);
                if (!visitsPerDay.ContainsKey(label)) { continue; }

                graph.AddBar(visitsPerDay[label].ToString(), visitsPerDay[label], label);
                // The bar just added is the last one, so its index is count minus one.
                graph.SetBarColor(graph.GetBarCount() - 1, Color.SteelBlue);
            }

            return graph;
        }

        private void InitializeComponent()
        {
            this.GraphPanel = new Panel();
            this.GraphPictureBox = new PictureBox();
            this.MessageLabel = new Label();
            this.GraphPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GraphPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // GraphPanel
            // 
            this.GraphPanel.AutoScroll = true;
            this.GraphPanel.BackColor = Color.White;
            this.GraphPanel.Controls.Add(this.GraphPictureBox);
            this.GraphPanel.Dock = DockStyle.Fill;
            this.GraphPanel.Location = new Point(0, 0);
            this.GraphPanel.Name = "GraphPanel";
            this.GraphPanel.Size = new Size(834, 600);
            this.GraphPanel.TabIndex = 0;
            // 
            // GraphPictureBox
            // 
            this.GraphPictureBox.Location = new Point(0, 0);
            this.GraphPictureBox.Name = "GraphPictureBox";
            this.GraphPictureBox.Size = new Size(100, 100);
            this.GraphPictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
            this.GraphPictureBox.TabIndex = 0;
            this.GraphPictureBox.TabStop = false;
            // 
            // MessageLabel
            // 
            this.MessageLabel.Dock = DockStyle.Fill;
            this.MessageLabel.Location = new Point(0, 0);
            this.MessageLabel.Name = "MessageLabel";
            this.MessageLabel.Size = new Size(834, 600);
            this.MessageLabel.TabIndex = 1;
            this.MessageLabel.TextAlign = ContentAlignment.MiddleCenter;
            this.MessageLabel.Visible = false;
            // 
            // AnalyzeWindow
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(834, 600);
            this.Controls.Add(this.MessageLabel);
            this.Controls.Add(this.GraphPanel);
            this.MinimizeBox = false;
            this.Name = "AnalyzeWindow";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Analyze";
            this.GraphPanel.ResumeLayout(false);
            this.GraphPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GraphPictureBox)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
