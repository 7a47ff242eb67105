/*
 * Builds a dialog where a whois reply is pasted and a parser is picked by name from parserDic.
 * Test, or Enter outside the reply box, writes the status, whois server and three dates that
 * parser reads. The name list is rebuilt from parserDic each time the form is shown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace BulkDomainWhois
{
	/// <summary>Tries a parser on a pasted whois reply and shows what it reads from it.</summary>
	public class DlgTestParser : Form
	{
		public Dictionary<string, Parser> parserDic;
		private Label labelParser;
		private ComboBox comboBoxParsers;
		private Label labelReply;
		private TextBox textBoxReply;
		private Button buttonTest;
		private TextBox textBoxResult;
		private Button buttonClose;

		public DlgTestParser()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.labelParser = new Label();
			this.comboBoxParsers = new ComboBox();
			this.labelReply = new Label();
			this.textBoxReply = new TextBox();
			this.buttonTest = new Button();
			this.textBoxResult = new TextBox();
			this.buttonClose = DialogStyle.Button("Close", DialogResult.Cancel, 389, 444);
			this.SuspendLayout();
			this.labelParser.AutoSize = true;
			this.labelParser.Location = new Point(12, 15);
			this.labelParser.Text = "Parser";
			this.comboBoxParsers.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxParsers.Location = new Point(60, 12);
			this.comboBoxParsers.Size = new Size(150, 21);
			this.labelReply.AutoSize = true;
			this.labelReply.Location = new Point(12, 42);
			this.labelReply.Text = "Whois reply";
			this.textBoxReply.AcceptsReturn = true;
			this.textBoxReply.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.textBoxReply.Location = new Point(12, 60);
			this.textBoxReply.MaxLength = 0;
			this.textBoxReply.Multiline = true;
			this.textBoxReply.ScrollBars = ScrollBars.Both;
			this.textBoxReply.Size = new Size(460, 250);
			this.textBoxReply.WordWrap = false;
			this.buttonTest.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.buttonTest.Location = new Point(12, 318);
			this.buttonTest.Size = new Size(83, 25);
			this.buttonTest.Text = "Test";
			this.buttonTest.UseVisualStyleBackColor = true;
			this.buttonTest.Click += new EventHandler(this.OnTestClick);
			this.textBoxResult.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.textBoxResult.Location = new Point(12, 350);
			this.textBoxResult.Multiline = true;
			this.textBoxResult.ReadOnly = true;
			this.textBoxResult.Size = new Size(460, 84);
			DialogStyle.Apply(this, this.buttonTest, this.buttonClose);
			this.ClientSize = new Size(484, 481);
			this.Controls.Add(this.labelParser);
			this.Controls.Add(this.comboBoxParsers);
			this.Controls.Add(this.labelReply);
			this.Controls.Add(this.textBoxReply);
			this.Controls.Add(this.buttonTest);
			this.Controls.Add(this.textBoxResult);
			this.Controls.Add(this.buttonClose);
			this.Text = "Test parser";
			this.VisibleChanged += new EventHandler(this.OnShowing);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>Lists the parsers as they are now, keeping the one picked before.</summary>
		private void OnShowing(object sender, EventArgs e)
		{
			// When hiding or with no dictionary set, the list is left as it is.
			if (!this.Visible || parserDic == null)
				return;
			object selected = comboBoxParsers.SelectedItem;
			comboBoxParsers.Items.Clear();
			foreach (string name in parserDic.Keys)
				comboBoxParsers.Items.Add(name);
			// A name no longer listed, or null, leaves no selection, which the next line turns
			// into the first entry.
			comboBoxParsers.SelectedItem = selected;
			if (comboBoxParsers.SelectedIndex < 0 && comboBoxParsers.Items.Count > 0)
				comboBoxParsers.SelectedIndex = 0;
		}

		/// <summary>Reads the reply through the same Parser members that a check uses.</summary>
		private void OnTestClick(object sender, EventArgs e)
		{
			if (comboBoxParsers.SelectedItem == null)
				return;
			// The parser is looked up by the listed key in parserDic as it stands at the click.
			Parser parser = parserDic[(string)comboBoxParsers.SelectedItem];
			string reply = textBoxReply.Text;
			textBoxResult.Text = "Status: " + parser.GetStatus(reply)
				+ "\r\nWhois server: " + parser.GetWhoisServer(reply)
				+ "\r\nCreation date: " + parser.GetCreationDate(reply)
				+ "\r\nUpdated date: " + parser.GetUpdatedDate(reply)
				+ "\r\nExpiration date: " + parser.GetExpirationDate(reply);
		}
	}
}
