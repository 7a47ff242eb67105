/*
 * Builds a fixed-size editor with a read-only zone box, an editable server box and a drop-down
 * list of parser names, all public for the caller to fill and read.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BulkDomainWhois
{
	/// <summary>Edits one whois server of a zone and the parser that reads its replies.</summary>
	public class DlgServerEditor : Form
	{
		private Label labelZone;
		public TextBox textBoxZone;
		private Label labelServer;
		public TextBox textBoxServer;
		private Label labelParser;
		public ComboBox comboBoxParsers;
		private Button buttonTestParser;
		private Button buttonOk;
		private Button buttonCancel;
		public DlgTestParser dlgTestParser;

		public DlgServerEditor()
		{
			InitializeComponent();
			// Created once and shown again on each Test parser click, so its own state carries
			// over between tests.
			dlgTestParser = new DlgTestParser();
		}

		private void InitializeComponent()
		{
			this.labelZone = new Label();
			this.textBoxZone = new TextBox();
			this.labelServer = new Label();
			this.textBoxServer = new TextBox();
			this.labelParser = new Label();
			this.comboBoxParsers = new ComboBox();
			this.buttonTestParser = new Button();
			this.buttonOk = DialogStyle.Button("OK", DialogResult.OK, 156, 106);
			this.buttonCancel = DialogStyle.Button("Cancel", DialogResult.Cancel, 245, 106);
			this.SuspendLayout();
			this.labelZone.AutoSize = true;
			this.labelZone.Location = new Point(12, 15);
			this.labelZone.Text = "Zone";
			this.textBoxZone.Location = new Point(80, 12);
			this.textBoxZone.ReadOnly = true;
			this.textBoxZone.Size = new Size(248, 20);
			this.labelServer.AutoSize = true;
			this.labelServer.Location = new Point(12, 41);
			this.labelServer.Text = "Server";
			this.textBoxServer.Location = new Point(80, 38);
			this.textBoxServer.Size = new Size(248, 20);
			this.labelParser.AutoSize = true;
			this.labelParser.Location = new Point(12, 67);
			this.labelParser.Text = "Parser";
			this.comboBoxParsers.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxParsers.Location = new Point(80, 64);
			this.comboBoxParsers.Size = new Size(150, 21);
			this.buttonTestParser.Location = new Point(236, 63);
			this.buttonTestParser.Size = new Size(92, 23);
			this.buttonTestParser.Text = "Test parser";
			this.buttonTestParser.UseVisualStyleBackColor = true;
			this.buttonTestParser.Click += new EventHandler(this.OnTestParserClick);
			DialogStyle.Apply(this, this.buttonOk, this.buttonCancel);
			this.ClientSize = new Size(340, 143);
			this.Controls.Add(this.labelZone);
			this.Controls.Add(this.textBoxZone);
			this.Controls.Add(this.labelServer);
			this.Controls.Add(this.textBoxServer);
			this.Controls.Add(this.labelParser);
			this.Controls.Add(this.comboBoxParsers);
			this.Controls.Add(this.buttonTestParser);
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void OnTestParserClick(object sender, EventArgs e)
		{
			dlgTestParser.ShowDialog();
		}
	}
}
