/*
 * Downloads the page at the typed URL as one string and scans it with domainReg. Each lower-cased
 * name is listed once, and only when its zone from Domain.GetZoneFromDomainName keys a group in
 * Groups, which must be set before Download is clicked.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace BulkDomainWhois
{
	/// <summary>
	/// Downloads a web page and lists the distinct domain names in it whose zone has a server
	/// group.
	/// </summary>
	public class ImportfromInternet : Form
	{
		private Label labelURL;
		public TextBox textBoxURL;
		private Button buttonDownload;
		public DataGridView dataGridView;
		private DataGridViewTextBoxColumn ColumnDomain;
		private Button buttonOk;
		private Button buttonCancel;
		/// <summary>The zone groups of the Servers dialog.</summary>
		public ListViewGroupCollection Groups;

		/// <summary>A name of dot-separated labels that ends in a two to four letter label.</summary>
		private static Regex domainReg = new Regex("\\b[a-z0-9][a-z0-9\\-]*(\\.[a-z0-9][a-z0-9\\-]*)*\\.[a-z]{2,4}\\b", RegexOptions.IgnoreCase);

		public ImportfromInternet()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.labelURL = new Label();
			this.textBoxURL = new TextBox();
			this.buttonDownload = new Button();
			this.dataGridView = new DataGridView();
			this.ColumnDomain = new DataGridViewTextBoxColumn();
			this.buttonOk = DialogStyle.Button("OK", DialogResult.OK, 200, 402);
			this.buttonCancel = DialogStyle.Button("Cancel", DialogResult.Cancel, 289, 402);
			((System.ComponentModel.ISupportInitialize)this.dataGridView).BeginInit();
			this.SuspendLayout();
			this.labelURL.AutoSize = true;
			this.labelURL.Location = new Point(12, 15);
			this.labelURL.Text = "URL";
			this.textBoxURL.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.textBoxURL.Location = new Point(50, 12);
			this.textBoxURL.Size = new Size(233, 20);
			this.buttonDownload.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.buttonDownload.Location = new Point(289, 10);
			this.buttonDownload.Size = new Size(83, 23);
			this.buttonDownload.Text = "Download";
			this.buttonDownload.UseVisualStyleBackColor = true;
			this.buttonDownload.Click += new EventHandler(this.OnDownloadClick);
			this.dataGridView.AllowUserToAddRows = false;
			this.dataGridView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.dataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			this.dataGridView.BackgroundColor = SystemColors.ControlLightLight;
			this.dataGridView.Columns.Add(this.ColumnDomain);
			this.dataGridView.GridColor = Color.LightCyan;
			this.dataGridView.Location = new Point(12, 42);
			this.dataGridView.Size = new Size(360, 348);
			this.ColumnDomain.HeaderText = "Domain";
			this.ColumnDomain.Name = "ColumnDomain";
			DialogStyle.Apply(this, this.buttonOk, this.buttonCancel);
			this.ClientSize = new Size(384, 439);
			this.Controls.Add(this.labelURL);
			this.Controls.Add(this.textBoxURL);
			this.Controls.Add(this.buttonDownload);
			this.Controls.Add(this.dataGridView);
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.buttonCancel);
			this.Text = "Import from Internet";
			((System.ComponentModel.ISupportInitialize)this.dataGridView).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void OnDownloadClick(object sender, EventArgs e)
		{
			string page;
			dataGridView.Rows.Clear();
			try
			{
				using (WebClient webClient = new WebClient())
					page = webClient.DownloadString(textBoxURL.Text);
			}
			catch (Exception x)
			{
				// A failed download leaves the grid empty, as it was cleared first.
				MessageBox.Show(x.Message, Globals.AppName);
				return;
			}
			List<string> found = new List<string>();
			foreach (Match match in domainReg.Matches(page))
			{
				// Matching ignores case but names are lower-cased before the duplicate check, so
				// "Example.com" and "example.com" give one row.
				string name = match.Value.ToLower();
				if (!found.Contains(name) && Groups[Domain.GetZoneFromDomainName(name)] != null)
				{
					found.Add(name);
					dataGridView.Rows.Add(name);
				}
			}
		}
	}
}
