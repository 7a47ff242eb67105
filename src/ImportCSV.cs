/*
 * Loads a typed or browsed file into a read-only grid by splitting non-blank lines on the
 * separator text. Columns are named from a header line or numbered, and the same names fill the
 * combo box. Its choice goes to selectedColumnIndex, which the caller reads along with the public
 * grid.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace BulkDomainWhois
{
	/// <summary>
	/// Reads a CSV file into a table, one column a field, and lets the user pick the column that
	/// holds the domain names.
	/// </summary>
	public class ImportCSV : Form
	{
		private Label labelFile;
		private TextBox textBoxFile;
		private Button buttonBrowse;
		private Label labelSeparator;
		private TextBox textBoxSeparator;
		private CheckBox checkBoxHeader;
		private Button buttonLoad;
		public DataGridView dataGridView;
		private Label labelColumn;
		private ComboBox comboBoxColumn;
		private Button buttonOk;
		private Button buttonCancel;
		private OpenFileDialog openFileDialog;
		public int selectedColumnIndex;

		public ImportCSV()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.labelFile = new Label();
			this.textBoxFile = new TextBox();
			this.buttonBrowse = new Button();
			this.labelSeparator = new Label();
			this.textBoxSeparator = new TextBox();
			this.checkBoxHeader = new CheckBox();
			this.buttonLoad = new Button();
			this.dataGridView = new DataGridView();
			this.labelColumn = new Label();
			this.comboBoxColumn = new ComboBox();
			this.buttonOk = DialogStyle.Button("OK", DialogResult.OK, 400, 412);
			this.buttonCancel = DialogStyle.Button("Cancel", DialogResult.Cancel, 489, 412);
			this.openFileDialog = new OpenFileDialog();
			((System.ComponentModel.ISupportInitialize)this.dataGridView).BeginInit();
			this.SuspendLayout();
			this.labelFile.AutoSize = true;
			this.labelFile.Location = new Point(12, 15);
			this.labelFile.Text = "File";
			this.textBoxFile.Location = new Point(80, 12);
			this.textBoxFile.Size = new Size(440, 20);
			this.buttonBrowse.Location = new Point(526, 10);
			this.buttonBrowse.Size = new Size(46, 23);
			this.buttonBrowse.Text = "...";
			this.buttonBrowse.UseVisualStyleBackColor = true;
			this.buttonBrowse.Click += new EventHandler(this.OnBrowseClick);
			this.labelSeparator.AutoSize = true;
			this.labelSeparator.Location = new Point(12, 43);
			this.labelSeparator.Text = "Separator";
			this.textBoxSeparator.Location = new Point(80, 40);
			this.textBoxSeparator.Size = new Size(40, 20);
			this.textBoxSeparator.Text = ",";
			this.checkBoxHeader.AutoSize = true;
			this.checkBoxHeader.Location = new Point(140, 42);
			this.checkBoxHeader.Text = "First line is a header";
			this.buttonLoad.Location = new Point(489, 38);
			this.buttonLoad.Size = new Size(83, 23);
			this.buttonLoad.Text = "Load";
			this.buttonLoad.UseVisualStyleBackColor = true;
			this.buttonLoad.Click += new EventHandler(this.OnLoadClick);
			this.dataGridView.AllowUserToAddRows = false;
			this.dataGridView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.dataGridView.BackgroundColor = SystemColors.ControlLightLight;
			this.dataGridView.GridColor = Color.LightCyan;
			this.dataGridView.Location = new Point(12, 70);
			this.dataGridView.ReadOnly = true;
			this.dataGridView.Size = new Size(560, 300);
			this.labelColumn.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.labelColumn.AutoSize = true;
			this.labelColumn.Location = new Point(12, 383);
			this.labelColumn.Text = "Column of domain names";
			this.comboBoxColumn.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.comboBoxColumn.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxColumn.Location = new Point(150, 380);
			this.comboBoxColumn.Size = new Size(180, 21);
			this.comboBoxColumn.SelectedIndexChanged += new EventHandler(this.OnColumnSelected);
			this.openFileDialog.Filter = "CSV files|*.csv|All files|*.*";
			DialogStyle.Apply(this, null, this.buttonCancel);
			this.ClientSize = new Size(584, 449);
			this.Controls.Add(this.labelFile);
			this.Controls.Add(this.textBoxFile);
			this.Controls.Add(this.buttonBrowse);
			this.Controls.Add(this.labelSeparator);
			this.Controls.Add(this.textBoxSeparator);
			this.Controls.Add(this.checkBoxHeader);
			this.Controls.Add(this.buttonLoad);
			this.Controls.Add(this.dataGridView);
			this.Controls.Add(this.labelColumn);
			this.Controls.Add(this.comboBoxColumn);
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.buttonCancel);
			this.Text = "Import CSV";
			((System.ComponentModel.ISupportInitialize)this.dataGridView).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void OnBrowseClick(object sender, EventArgs e)
		{
			if (openFileDialog.ShowDialog() == DialogResult.Cancel)
				return;
			textBoxFile.Text = openFileDialog.FileName;
			// Loads at once, so the grid matches the file just chosen.
			OnLoadClick(null, null);
		}

		/// <summary>
		/// Fills the table from the file, one column a field. A missing field is "", and blank
		/// lines are skipped. A header line names the columns instead of making a row.
		/// </summary>
		private void OnLoadClick(object sender, EventArgs e)
		{
			string[] lines;
			dataGridView.Rows.Clear();
			dataGridView.Columns.Clear();
			comboBoxColumn.Items.Clear();
			// The grid and column list are emptied first, so a load that stops at either check
			// leaves them empty.
			if (string.IsNullOrEmpty(textBoxSeparator.Text))
			{
				MessageBox.Show("Enter a separator");
				return;
			}
			try
			{
				lines = File.ReadAllLines(textBoxFile.Text);
			}
			catch (Exception x)
			{
				MessageBox.Show(x.Message);
				return;
			}
			List<string[]> rows = new List<string[]>();
			int columnCount = 0;
			foreach (string line in lines)
			{
				if (line.Trim() == "")
					continue;
				// The separator is matched as one whole string, with no quote handling; e.g. with
				// "; " the line "a; b;c" gives "a" and "b;c".
				rows.Add(line.Split(new string[] { textBoxSeparator.Text }, StringSplitOptions.None));
				columnCount = Math.Max(columnCount, rows[rows.Count - 1].Length);
			}
			int first = checkBoxHeader.Checked ? 1 : 0;
			for (int i = 0; i < columnCount; i++)
			{
				// A header shorter than the widest row leaves the extra columns numbered, e.g.
				// header "name" with a three-field row gives "name", "Column 2", "Column 3".
				string header = first == 1 && i < rows[0].Length ? rows[0][i].Trim() : "Column " + (i + 1);
				dataGridView.Columns.Add("Column" + i, header);
				comboBoxColumn.Items.Add(header);
			}
			for (int r = first; r < rows.Count; r++)
			{
				object[] cells = new object[columnCount];
				for (int i = 0; i < columnCount; i++)
					cells[i] = i < rows[r].Length ? rows[r][i].Trim() : "";
				dataGridView.Rows.Add(cells);
			}
			// Selecting the first column fires OnColumnSelected, so selectedColumnIndex is 0 after
			// a load.
			if (columnCount > 0)
				comboBoxColumn.SelectedIndex = 0;
		}

		private void OnColumnSelected(object sender, EventArgs e)
		{
			selectedColumnIndex = comboBoxColumn.SelectedIndex;
		}
	}
}
