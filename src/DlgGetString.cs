/*
 * Builds a fixed-size single-line prompt whose caption is copied from the public name field when
 * it is shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BulkDomainWhois
{
	/// <summary>Asks for one line of text; name is the caption the user sees.</summary>
	public class DlgGetString : Form
	{
		public string name;
		public TextBox textBox;
		private Button buttonOk;
		private Button buttonCancel;

		public DlgGetString()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.textBox = new TextBox();
			this.buttonOk = DialogStyle.Button("OK", DialogResult.OK, 116, 44);
			this.buttonCancel = DialogStyle.Button("Cancel", DialogResult.Cancel, 205, 44);
			this.SuspendLayout();
			this.textBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.textBox.Location = new Point(12, 12);
			this.textBox.Size = new Size(276, 20);
			DialogStyle.Apply(this, this.buttonOk, this.buttonCancel);
			this.ClientSize = new Size(300, 81);
			this.Controls.Add(this.textBox);
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.VisibleChanged += new EventHandler(this.OnShowing);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void OnShowing(object sender, EventArgs e)
		{
			// VisibleChanged also fires on hiding, so the caption is set only when showing.
			if (this.Visible)
				this.Text = this.name;
		}
	}
}
