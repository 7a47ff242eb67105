/*
 * Builds a resizable report: the caller puts the count of left-out names in the bold label and the
 * zones in the read-only box, and Enter closes it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BulkDomainWhois
{
	/// <summary>Reports the names that were left out because their zones have no server.</summary>
	public class DlgUnsupportedZones : Form
	{
		private Label label;
		public Label labelDomainCount;
		private Label labelZones;
		public TextBox textBoxZoneList;
		private Button buttonOk;

		public DlgUnsupportedZones()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.label = new Label();
			this.labelDomainCount = new Label();
			this.labelZones = new Label();
			this.textBoxZoneList = new TextBox();
			this.buttonOk = DialogStyle.Button("OK", DialogResult.OK, 289, 232);
			this.SuspendLayout();
			this.label.AutoSize = true;
			this.label.Location = new Point(12, 9);
			this.label.Text = "Domain names left out, as their zones have no whois server:";
			this.labelDomainCount.AutoSize = true;
			this.labelDomainCount.Font = new Font(this.Font, FontStyle.Bold);
			this.labelDomainCount.Location = new Point(330, 9);
			this.labelZones.AutoSize = true;
			this.labelZones.Location = new Point(12, 28);
			this.labelZones.Text = "Zones:";
			this.textBoxZoneList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.textBoxZoneList.Location = new Point(12, 46);
			this.textBoxZoneList.Multiline = true;
			this.textBoxZoneList.ReadOnly = true;
			this.textBoxZoneList.ScrollBars = ScrollBars.Vertical;
			this.textBoxZoneList.Size = new Size(360, 176);
			DialogStyle.Apply(this, this.buttonOk, null);
			this.ClientSize = new Size(384, 269);
			this.Controls.Add(this.label);
			this.Controls.Add(this.labelDomainCount);
			this.Controls.Add(this.labelZones);
			this.Controls.Add(this.textBoxZoneList);
			this.Controls.Add(this.buttonOk);
			this.Text = "Unsupported zones";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
