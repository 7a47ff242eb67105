/*
 * Builds a resizable read-only list window whose public text box the caller fills; Enter closes it
 * with OK.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BulkDomainWhois
{
	/// <summary>Shows a list of domain names.</summary>
	public class DlgShowList : Form
	{
		public TextBox textBoxList;
		private Button buttonClose;

		public DlgShowList()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.textBoxList = new TextBox();
			this.buttonClose = DialogStyle.Button("Close", DialogResult.OK, 289, 332);
			this.SuspendLayout();
			this.textBoxList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.textBoxList.Location = new Point(12, 12);
			this.textBoxList.MaxLength = 0;
			this.textBoxList.Multiline = true;
			this.textBoxList.ReadOnly = true;
			this.textBoxList.ScrollBars = ScrollBars.Vertical;
			this.textBoxList.Size = new Size(360, 308);
			DialogStyle.Apply(this, this.buttonClose, null);
			this.ClientSize = new Size(384, 369);
			this.Controls.Add(this.textBoxList);
			this.Controls.Add(this.buttonClose);
			this.Text = "Available domains";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
