/*
 * Shows a fixed-size dialog with four tab pages of checkboxes, one per key of the dictionary given
 * for that page, each checked as its value says. Apply passes the names of the checked boxes on
 * each page, plus the Remember box, to DoneCallback and closes the form, but only when at least
 * one box on some page is checked. One Select all caption serves every page and holds the state
 * used by the next press.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

namespace WebHistorian
{
	public class ColumnsWindow : Form
	{
		/// <summary>
		/// The four arrays follow the tab order (web, cookie, download, form) and hold the
		/// dictionary keys whose boxes are checked.
		/// </summary>
		public delegate void ParentCallback(string[] whColumns, string[] chColumns, string[] dhColumns, string[] fhColumns, bool remember);

		/// <summary>
		/// When left null, Apply still validates and closes the form but reports nothing.
		/// </summary>
		public ParentCallback DoneCallback = null;

		#region Additional vars
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TabControl ColumnsTabControl;
		private System.Windows.Forms.TabPage WhColumnsTabPage;
		private System.Windows.Forms.TabPage ChColumnsTabPage;
		private System.Windows.Forms.TabPage DhColumnsTabPage;
		private System.Windows.Forms.TabPage FhColumnsTabPage;
		private System.Windows.Forms.Button ColumnsApplyButton;
		private System.Windows.Forms.CheckBox ColumnsRemember;
		private System.Windows.Forms.Button SelectAllButton;
		
		#endregion

		public ColumnsWindow(
			Dictionary<string, bool> whColumns,
			Dictionary<string, bool> chColumns,
			Dictionary<string, bool> dhColumns,
			Dictionary<string, bool> fhColumns)
		{
			// The tab pages must exist before checkboxes can be added to them.
			InitializeComponent();
			GenerateColumnCheckboxes(whColumns, this.WhColumnsTabPage);
			GenerateColumnCheckboxes(chColumns, this.ChColumnsTabPage);
			GenerateColumnCheckboxes(dhColumns, this.DhColumnsTabPage);
			GenerateColumnCheckboxes(fhColumns, this.FhColumnsTabPage);
		}

		private void ColumnsApplyButton_Click(object sender, EventArgs e)
		{
			// With no box checked on any page, the form stays open and no message is shown.
			if (ValidateColumns() == false)
				return;

			if (DoneCallback != null)
			{
				DoneCallback(  
					GetCheckboxValues(this.WhColumnsTabPage), 
					GetCheckboxValues(this.ChColumnsTabPage), 
					GetCheckboxValues(this.DhColumnsTabPage), 
					GetCheckboxValues(this.FhColumnsTabPage), 
					ColumnsRemember.Checked);
			}

			this.Close();
		}

		private bool ValidateColumns()
		{
			if (this.GetCheckboxValues(this.WhColumnsTabPage).Length == 0
				&& this.GetCheckboxValues(this.ChColumnsTabPage).Length == 0
				&& this.GetCheckboxValues(this.DhColumnsTabPage).Length == 0
				&& this.GetCheckboxValues(this.FhColumnsTabPage).Length == 0)
			{
				return false;
			}
			return true;
		}

		private void GenerateColumnCheckboxes(Dictionary<string, bool> cols, TabPage tab)
		{
			int x = 5;
			int y = 5;
			int width = 275;
			int height = 25;
			int nextcol = 125;
			// Gives 11 rows per column (275 / 25). With 25 keys, boxes 1-11 sit at x = 5, boxes
			// 12-22 at x = 125 and boxes 23-25 at x = 250.
			decimal maxRows = Math.Floor(Convert.ToDecimal(width) / Convert.ToDecimal(height));
			int col = 0;
			int row = 0;

			foreach (KeyValuePair<string, bool> col_pair in cols)
			{
				CheckBox c = new CheckBox();
				c.Checked = col_pair.Value;
				// The key is both Name and caption, and GetCheckboxValues reads Name back, so the
				// callback receives the original keys.
				c.Name = col_pair.Key;
				c.Location = new System.Drawing.Point(x, y);
				c.Text = col_pair.Key;
				tab.Controls.Add(c);
				y += height;
				row++;
				if (row == maxRows)
				{
					row = 0;
					col++;
					y = 5;
					x = col * nextcol;
				}
			}
		}

		#region Form Drvers
		private string[] GetCheckboxValues(TabPage tab)
		{
			ArrayList a = new ArrayList();

			foreach (Control c in tab.Controls)
			{
				// This is an exact type test, so controls derived from CheckBox are skipped.
				if (c.GetType() == typeof(CheckBox))
				{
					if (((CheckBox)c).Checked == true)
					{
						a.Add(c.Name);
					}
				}
			}
			return (string[])a.ToArray(typeof(string));
		}

		private void SelectAllButton_Click(object sender, EventArgs e)
		{
			// The caption flips first because ToggleCheckboxStates reads the new caption to choose
			// between checking and unchecking.
			if (SelectAllButton.Text == "Select all")
			{
				SelectAllButton.Text = "Deselect all";
			}
			else
			{
				SelectAllButton.Text = "Select all";
			}
			// Indexes 0 to 3 match the order in which InitializeComponent adds the pages.
			if (this.ColumnsTabControl.SelectedIndex == 0)
			{
				ToggleCheckboxStates(this.WhColumnsTabPage);
			}
			else if (this.ColumnsTabControl.SelectedIndex == 1)
			{
				ToggleCheckboxStates(this.ChColumnsTabPage);
			}
			else if (this.ColumnsTabControl.SelectedIndex == 2)
			{
				ToggleCheckboxStates(this.DhColumnsTabPage);
			}
			else if (this.ColumnsTabControl.SelectedIndex == 3)
			{
				ToggleCheckboxStates(this.FhColumnsTabPage);
			}
		}

		/// <summary>
		/// Each box is checked when the caption has just turned to "Deselect all", else unchecked.
		/// </summary>
		private void ToggleCheckboxStates(TabPage tab)
		{
			foreach (Control c in tab.Controls)
			{
				if (c.GetType() == typeof(CheckBox))
				{
					((CheckBox)c).Checked = SelectAllButton.Text == "Deselect all";
				}
			}
		}
		#endregion

		#region Boring additional stuff
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.ColumnsTabControl = new System.Windows.Forms.TabControl();
			this.WhColumnsTabPage = new System.Windows.Forms.TabPage();
			this.ChColumnsTabPage = new System.Windows.Forms.TabPage();
			this.DhColumnsTabPage = new System.Windows.Forms.TabPage();
			this.FhColumnsTabPage = new System.Windows.Forms.TabPage();
			this.ColumnsApplyButton = new System.Windows.Forms.Button();
			this.ColumnsRemember = new System.Windows.Forms.CheckBox();
			this.SelectAllButton = new System.Windows.Forms.Button();
			this.ColumnsTabControl.SuspendLayout();
			this.SuspendLayout();
			// 
			// ColumnsTabControl
			// 
			this.ColumnsTabControl.Controls.Add(this.WhColumnsTabPage);
			this.ColumnsTabControl.Controls.Add(this.ChColumnsTabPage);
			this.ColumnsTabControl.Controls.Add(this.DhColumnsTabPage);
			this.ColumnsTabControl.Controls.Add(this.FhColumnsTabPage);
			this.ColumnsTabControl.Location = new System.Drawing.Point(13, 12);
			this.ColumnsTabControl.Name = "ColumnsTabControl";
			this.ColumnsTabControl.SelectedIndex = 0;
			this.ColumnsTabControl.Size = new System.Drawing.Size(403, 303);
			this.ColumnsTabControl.TabIndex = 0;
			// 
			// WhColumnsTabPage
			// 
			this.WhColumnsTabPage.Location = new System.Drawing.Point(4, 22);
			this.WhColumnsTabPage.Name = "WhColumnsTabPage";
			this.WhColumnsTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.WhColumnsTabPage.Size = new System.Drawing.Size(395, 277);
			this.WhColumnsTabPage.TabIndex = 0;
			this.WhColumnsTabPage.Text = "Web History";
			this.WhColumnsTabPage.UseVisualStyleBackColor = true;
			// 
			// ChColumnsTabPage
			// 
			this.ChColumnsTabPage.Location = new System.Drawing.Point(4, 22);
			this.ChColumnsTabPage.Name = "ChColumnsTabPage";
			this.ChColumnsTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.ChColumnsTabPage.Size = new System.Drawing.Size(395, 277);
			this.ChColumnsTabPage.TabIndex = 1;
			this.ChColumnsTabPage.Text = "Cookie History";
			this.ChColumnsTabPage.UseVisualStyleBackColor = true;
			// 
			// DhColumnsTabPage
			// 
			this.DhColumnsTabPage.Location = new System.Drawing.Point(4, 22);
			this.DhColumnsTabPage.Name = "DhColumnsTabPage";
			this.DhColumnsTabPage.Size = new System.Drawing.Size(395, 277);
			this.DhColumnsTabPage.TabIndex = 2;
			this.DhColumnsTabPage.Text = "File Download History";
			this.DhColumnsTabPage.UseVisualStyleBackColor = true;
			// 
			// FhColumnsTabPage
			// 
			this.FhColumnsTabPage.Location = new System.Drawing.Point(4, 22);
			this.FhColumnsTabPage.Name = "FhColumnsTabPage";
			this.FhColumnsTabPage.Size = new System.Drawing.Size(395, 277);
			this.FhColumnsTabPage.TabIndex = 3;
			this.FhColumnsTabPage.Text = "Form History";
			this.FhColumnsTabPage.UseVisualStyleBackColor = true;
			// 
			// ColumnsApplyButton
			// 
			this.ColumnsApplyButton.Location = new System.Drawing.Point(181, 335);
			this.ColumnsApplyButton.Name = "ColumnsApplyButton";
			this.ColumnsApplyButton.Size = new System.Drawing.Size(75, 23);
			this.ColumnsApplyButton.TabIndex = 1;
			this.ColumnsApplyButton.Text = "Apply";
			this.ColumnsApplyButton.UseVisualStyleBackColor = true;
			this.ColumnsApplyButton.Click += new System.EventHandler(this.ColumnsApplyButton_Click);
			// 
			// ColumnsRemember
			// 
			this.ColumnsRemember.AutoSize = true;
			this.ColumnsRemember.Checked = true;
			this.ColumnsRemember.CheckState = System.Windows.Forms.CheckState.Checked;
			this.ColumnsRemember.Location = new System.Drawing.Point(13, 321);
			this.ColumnsRemember.Name = "ColumnsRemember";
			this.ColumnsRemember.Size = new System.Drawing.Size(122, 17);
			this.ColumnsRemember.TabIndex = 2;
			this.ColumnsRemember.Text = "Remember next time";
			this.ColumnsRemember.UseVisualStyleBackColor = true;
			// 
			// SelectAllButton
			// 
			this.SelectAllButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.SelectAllButton.Location = new System.Drawing.Point(357, 317);
			this.SelectAllButton.Name = "SelectAllButton";
			this.SelectAllButton.Size = new System.Drawing.Size(59, 23);
			this.SelectAllButton.TabIndex = 3;
			this.SelectAllButton.Text = "Select all";
			this.SelectAllButton.UseVisualStyleBackColor = true;
			this.SelectAllButton.Click += new System.EventHandler(this.SelectAllButton_Click);
			// 
			// ColumnsWindow
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(428, 373);
			this.Controls.Add(this.SelectAllButton);
			this.Controls.Add(this.ColumnsRemember);
			this.Controls.Add(this.ColumnsApplyButton);
			this.Controls.Add(this.ColumnsTabControl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ColumnsWindow";
			this.Text = "Columns";
			this.ColumnsTabControl.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
