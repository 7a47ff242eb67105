/*
 * Builds a fixed-size dialog whose public separator box and header check box start as a comma and
 * checked, for the code that shows it to read.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BulkDomainWhois
{
	/// <summary>Takes the separator and header choice of a CSV export.</summary>
	public class DlgExportCSV : Form
	{
		private Label label;
		public TextBox textBoxSeparator;
		public CheckBox checkBoxIncludeHeader;
		private Button buttonOk;
		private Button buttonCancel;

		public DlgExportCSV()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.label = new Label();
			this.textBoxSeparator = new TextBox();
			this.checkBoxIncludeHeader = new CheckBox();
			this.buttonOk = DialogStyle.Button("OK", DialogResult.OK, 66, 80);
			this.buttonCancel = DialogStyle.Button("Cancel", DialogResult.Cancel, 155, 80);
			this.SuspendLayout();
			this.label.AutoSize = true;
			this.label.Location = new Point(12, 15);
			this.label.Text = "Separator";
			this.textBoxSeparator.Location = new Point(80, 12);
			this.textBoxSeparator.Size = new Size(40, 20);
			this.textBoxSeparator.Text = ",";
			this.checkBoxIncludeHeader.AutoSize = true;
			this.checkBoxIncludeHeader.Checked = true;
			this.checkBoxIncludeHeader.Location = new Point(15, 44);
			this.checkBoxIncludeHeader.Text = "Include header";
			DialogStyle.Apply(this, this.buttonOk, this.buttonCancel);
			this.ClientSize = new Size(250, 117);
			this.Controls.Add(this.label);
			this.Controls.Add(this.textBoxSeparator);
			this.Controls.Add(this.checkBoxIncludeHeader);
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Text = "Export CSV";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
