/*
 * Builds domain names by appending each checked zone suffix to a typed keyword. Setting
 * ZonesListView fills the zone list, so it must be set before the dialog is used. Generate writes
 * the names into the public read-only text box, which the caller can read after Import closes the
 * dialog with OK. Leaving the keyword box checks it against invalidKeywordReg.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace BulkDomainWhois
{
	public class CheckAllZones : Form
	{
		public CheckAllZones()
		{
			this.InitializeComponent();
		}

		public ListView ZonesListView
		{
			get
			{
				return this.zonesListView;
			}
			set
			{
				// Assigning null throws here when Groups is read.
				this.zonesListView = value;
				this.checkedListBoxZones.Items.Clear();
				for (int i = 0; i < this.zonesListView.Groups.Count; i++)
				{
					// A group named "com" becomes the item ".com", checked by default.
					this.checkedListBoxZones.Items.Add("." + this.zonesListView.Groups[i].Name, true);
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(CheckAllZones));
			this.label1 = new System.Windows.Forms.Label();
			this.textBoxKeyword = new System.Windows.Forms.TextBox();
			this.checkedListBoxZones = new System.Windows.Forms.CheckedListBox();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonSelectAll = new System.Windows.Forms.Button();
			this.textBoxGenerated = new System.Windows.Forms.TextBox();
			this.buttonDeselectAll = new System.Windows.Forms.Button();
			this.buttonGenerate = new System.Windows.Forms.Button();
			this.buttonImport = new System.Windows.Forms.Button();
			this.groupBoxZones = new System.Windows.Forms.GroupBox();
			this.groupBoxDomains = new System.Windows.Forms.GroupBox();
			this.groupBoxZones.SuspendLayout();
			this.groupBoxDomains.SuspendLayout();
			this.SuspendLayout();
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(49, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Keyword";
			this.textBoxKeyword.Location = new System.Drawing.Point(67, 6);
			this.textBoxKeyword.MaxLength = 63;
			this.textBoxKeyword.Name = "textBoxKeyword";
			this.textBoxKeyword.Size = new System.Drawing.Size(524, 20);
			this.textBoxKeyword.TabIndex = 1;
			this.textBoxKeyword.Leave += new System.EventHandler(this.OnKeywordLeave);
			this.checkedListBoxZones.CheckOnClick = true;
			this.checkedListBoxZones.FormattingEnabled = true;
			this.checkedListBoxZones.Location = new System.Drawing.Point(9, 19);
			this.checkedListBoxZones.Name = "checkedListBoxZones";
			this.checkedListBoxZones.Size = new System.Drawing.Size(121, 304);
			this.checkedListBoxZones.TabIndex = 2;
			this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(508, 441);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(83, 25);
			this.buttonCancel.TabIndex = 7;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonSelectAll.Location = new System.Drawing.Point(9, 329);
			this.buttonSelectAll.Name = "buttonSelectAll";
			this.buttonSelectAll.Size = new System.Drawing.Size(121, 23);
			this.buttonSelectAll.TabIndex = 8;
			this.buttonSelectAll.Text = "Select All";
			this.buttonSelectAll.UseVisualStyleBackColor = true;
			this.buttonSelectAll.Click += new System.EventHandler(this.OnSelectAll);
			this.textBoxGenerated.Location = new System.Drawing.Point(16, 19);
			this.textBoxGenerated.MaxLength = 327670;
			this.textBoxGenerated.Multiline = true;
			this.textBoxGenerated.Name = "textBoxGenerated";
			this.textBoxGenerated.ReadOnly = true;
			this.textBoxGenerated.ScrollBars = ScrollBars.Vertical;
			this.textBoxGenerated.Size = new System.Drawing.Size(389, 298);
			this.textBoxGenerated.TabIndex = 9;
			this.buttonDeselectAll.Location = new System.Drawing.Point(9, 358);
			this.buttonDeselectAll.Name = "buttonDeselectAll";
			this.buttonDeselectAll.Size = new System.Drawing.Size(121, 23);
			this.buttonDeselectAll.TabIndex = 8;
			this.buttonDeselectAll.Text = "Deselect All";
			this.buttonDeselectAll.UseVisualStyleBackColor = true;
			this.buttonDeselectAll.Click += new System.EventHandler(this.OnDeselectAll);
			this.buttonGenerate.Location = new System.Drawing.Point(16, 329);
			this.buttonGenerate.Name = "buttonGenerate";
			this.buttonGenerate.Size = new System.Drawing.Size(186, 52);
			this.buttonGenerate.TabIndex = 10;
			this.buttonGenerate.Text = "Generate domain names";
			this.buttonGenerate.UseVisualStyleBackColor = true;
			this.buttonGenerate.Click += new System.EventHandler(this.OnGenerate);
			this.buttonImport.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonImport.Location = new System.Drawing.Point(219, 329);
			this.buttonImport.Name = "buttonImport";
			this.buttonImport.Size = new System.Drawing.Size(186, 52);
			this.buttonImport.TabIndex = 10;
			this.buttonImport.Text = "Import domain names";
			this.buttonImport.UseVisualStyleBackColor = true;
			this.groupBoxZones.Controls.Add(this.checkedListBoxZones);
			this.groupBoxZones.Controls.Add(this.buttonSelectAll);
			this.groupBoxZones.Controls.Add(this.buttonDeselectAll);
			this.groupBoxZones.Location = new System.Drawing.Point(12, 32);
			this.groupBoxZones.Name = "groupBoxZones";
			this.groupBoxZones.Size = new System.Drawing.Size(141, 393);
			this.groupBoxZones.TabIndex = 11;
			this.groupBoxZones.TabStop = false;
			this.groupBoxZones.Text = "Zones";
			this.groupBoxDomains.Controls.Add(this.textBoxGenerated);
			this.groupBoxDomains.Controls.Add(this.buttonGenerate);
			this.groupBoxDomains.Controls.Add(this.buttonImport);
			this.groupBoxDomains.Location = new System.Drawing.Point(174, 32);
			this.groupBoxDomains.Name = "groupBoxDomains";
			this.groupBoxDomains.Size = new System.Drawing.Size(417, 393);
			this.groupBoxDomains.TabIndex = 12;
			this.groupBoxDomains.TabStop = false;
			this.groupBoxDomains.Text = "Domain names";
			base.AcceptButton = this.buttonImport;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			this.AutoScaleMode = AutoScaleMode.Font;
			base.CancelButton = this.buttonCancel;
			base.ClientSize = new System.Drawing.Size(605, 478);
			base.Controls.Add(this.groupBoxDomains);
			base.Controls.Add(this.groupBoxZones);
			base.Controls.Add(this.buttonCancel);
			base.Controls.Add(this.textBoxKeyword);
			base.Controls.Add(this.label1);
			base.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "CheckAllZones";
			this.Text = "Check All Zones";
			this.groupBoxZones.ResumeLayout(false);
			this.groupBoxDomains.ResumeLayout(false);
			this.groupBoxDomains.PerformLayout();
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		private void OnSelectAll(object sender, EventArgs e)
		{
			for (int i = 0; i < this.checkedListBoxZones.Items.Count; i++)
			{
				this.checkedListBoxZones.SetItemChecked(i, true);
			}
		}

		private void OnDeselectAll(object sender, EventArgs e)
		{
			for (int i = 0; i < this.checkedListBoxZones.Items.Count; i++)
			{
				this.checkedListBoxZones.SetItemChecked(i, false);
			}
		}

		private void OnGenerate(object sender, EventArgs e)
		{
			// With no zone checked, the earlier output is left as it was.
			if (this.checkedListBoxZones.CheckedItems.Count == 0)
			{
				MessageBox.Show("There is no checked zone");
				return;
			}
			this.textBoxGenerated.Text = "";
			for (int i = 0; i < this.checkedListBoxZones.CheckedItems.Count; i++)
			{
				// Keyword "shop" with ".com" and ".net" checked gives "shop.com\r\nshop.net\r\n".
				// An empty keyword gives the bare suffixes.
				this.textBoxGenerated.Text = this.textBoxGenerated.Text + (this.textBoxKeyword.Text + this.checkedListBoxZones.CheckedItems[i].ToString()) + "\r\n";
			}
		}

		private void OnKeywordLeave(object sender, EventArgs e)
		{
			if (CheckAllZones.invalidKeywordReg.IsMatch(this.textBoxKeyword.Text))
			{
				MessageBox.Show("Invalid character(s) in keyword. \r\n The domain name can contain any letter, numbers between 0 and 9, and the symbol \"-\"");
				this.textBoxKeyword.ForeColor = Color.Red;
				this.textBoxKeyword.Focus();
				return;
			}
			this.textBoxKeyword.ForeColor = Color.Green;
		}

		/// <summary>
		/// Matches any character other than a letter, digit or hyphen, or a leading or trailing
		/// hyphen. IgnoreCase lets uppercase letters through, and an empty keyword does not match.
		/// </summary>
		public static Regex invalidKeywordReg = new Regex("[^a-z0-9\\-]|^\\-|\\-$", RegexOptions.IgnoreCase);

		private Label label1;

		private TextBox textBoxKeyword;

		private CheckedListBox checkedListBoxZones;

		private Button buttonCancel;

		private Button buttonSelectAll;

		public TextBox textBoxGenerated;

		private Button buttonDeselectAll;

		private Button buttonGenerate;

		private Button buttonImport;

		private GroupBox groupBoxZones;

		private GroupBox groupBoxDomains;

		private Container components;

		private ListView zonesListView;
	}
}
