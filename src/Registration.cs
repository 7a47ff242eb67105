/*
 * Shows this machine's system ID and the stored key, and saves a typed key. The dialog closes with
 * OK only if Protection then reports the program registered; Close or Escape cancels.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BulkDomainWhois
{
	/// <summary>Shows the system ID and takes a registration key.</summary>
	public class Registration : Form
	{
		private Label labelSystemIdStatic;
		private TextBox textBoxSystemId;
		private Label labelKey;
		private TextBox textBoxKey;
		private Button buttonRegister;
		private Button buttonClose;

		public Registration()
		{
			InitializeComponent();
			this.textBoxSystemId.Text = Protection.SystemID;
			this.textBoxKey.Text = Protection.RegKey;
		}

		private void InitializeComponent()
		{
			this.labelSystemIdStatic = new Label();
			this.textBoxSystemId = new TextBox();
			this.labelKey = new Label();
			this.textBoxKey = new TextBox();
			this.buttonRegister = new Button();
			this.buttonClose = DialogStyle.Button("Close", DialogResult.Cancel, 245, 80);
			this.SuspendLayout();
			this.labelSystemIdStatic.AutoSize = true;
			this.labelSystemIdStatic.Location = new Point(12, 15);
			this.labelSystemIdStatic.Text = "System ID:";
			this.textBoxSystemId.Location = new Point(110, 12);
			this.textBoxSystemId.ReadOnly = true;
			this.textBoxSystemId.Size = new Size(218, 20);
			this.labelKey.AutoSize = true;
			this.labelKey.Location = new Point(12, 44);
			this.labelKey.Text = "Registration key:";
			this.textBoxKey.Location = new Point(110, 41);
			this.textBoxKey.Size = new Size(218, 20);
			this.buttonRegister.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.buttonRegister.Location = new Point(156, 80);
			this.buttonRegister.Size = new Size(83, 25);
			this.buttonRegister.Text = "Register";
			this.buttonRegister.UseVisualStyleBackColor = true;
			this.buttonRegister.Click += new EventHandler(this.OnRegisterClick);
			DialogStyle.Apply(this, this.buttonRegister, this.buttonClose);
			this.BackColor = Color.LightCyan;
			this.ClientSize = new Size(340, 117);
			this.Controls.Add(this.labelSystemIdStatic);
			this.Controls.Add(this.textBoxSystemId);
			this.Controls.Add(this.labelKey);
			this.Controls.Add(this.textBoxKey);
			this.Controls.Add(this.buttonRegister);
			this.Controls.Add(this.buttonClose);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Text = "Registration";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>Keeps the key, and closes only when the licence then reports registered.</summary>
		private void OnRegisterClick(object sender, EventArgs e)
		{
			// The key is saved before the check and stays saved even when the check fails.
			Protection.RegKey = textBoxKey.Text.Trim();
			if (!Protection.Registered)
			{
				MessageBox.Show("The registration key is not valid.", Globals.AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			MessageBox.Show("Thank you for registering " + Globals.AppName + ".", Globals.AppName);
			// Setting DialogResult closes the modal dialog with OK.
			this.DialogResult = DialogResult.OK;
		}
	}
}
