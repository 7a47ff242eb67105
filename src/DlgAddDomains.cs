/*
 * Builds a resizable dialog that collects domain names in an unlimited multiline box; Escape
 * cancels, and OK must be clicked.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BulkDomainWhois
{
	/// <summary>Takes the domain names to add, one a line.</summary>
	public class DlgAddDomains : Form
	{
		private Label label;
		public TextBox textBoxAddDomains;
		private Button buttonOk;
		private Button buttonCancel;

		public DlgAddDomains()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.label = new Label();
			this.textBoxAddDomains = new TextBox();
			this.buttonOk = DialogStyle.Button("OK", DialogResult.OK, 200, 332);
			this.buttonCancel = DialogStyle.Button("Cancel", DialogResult.Cancel, 289, 332);
			this.SuspendLayout();
			this.label.AutoSize = true;
			this.label.Location = new Point(12, 9);
			this.label.Text = "Domain names, one a line:";
			this.textBoxAddDomains.AcceptsReturn = true;
			this.textBoxAddDomains.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.textBoxAddDomains.Location = new Point(12, 28);
			this.textBoxAddDomains.MaxLength = 0;
			this.textBoxAddDomains.Multiline = true;
			this.textBoxAddDomains.ScrollBars = ScrollBars.Both;
			this.textBoxAddDomains.Size = new Size(360, 292);
			this.textBoxAddDomains.WordWrap = false;
			DialogStyle.Apply(this, null, this.buttonCancel);
			this.ClientSize = new Size(384, 369);
			this.Controls.Add(this.label);
			this.Controls.Add(this.textBoxAddDomains);
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.buttonCancel);
			this.Text = "Add domain names";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
