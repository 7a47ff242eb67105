/*
 * Builds a progress window without a control box, whose public label and bar are left for the
 * caller to update.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BulkDomainWhois
{
	/// <summary>Shown modeless while a long task runs.</summary>
	public class DlgProgress : Form
	{
		public Label label;
		public ProgressBar progressBar;

		public DlgProgress()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.label = new Label();
			this.progressBar = new ProgressBar();
			this.SuspendLayout();
			this.label.AutoSize = true;
			this.label.Location = new Point(12, 12);
			this.progressBar.Location = new Point(12, 36);
			this.progressBar.Size = new Size(360, 20);
			DialogStyle.Apply(this, null, null);
			this.ClientSize = new Size(384, 70);
			this.ControlBox = false;
			this.Controls.Add(this.label);
			this.Controls.Add(this.progressBar);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Text = Globals.AppName;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
