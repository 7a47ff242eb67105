/*
 * Edits whois servers grouped by zone: each list view group is a zone, and each item is a server
 * whose second column names a parser. The constructor fills the list view from servers.bdws in the
 * application folder and loads the parser dictionary, whose names go into a single server editor
 * dialog that the add and edit handlers reuse. All edits live only in the list view until the form
 * closes, when SaveServers writes them back in the layout LoadServers reads. Menu items copy the
 * servers or parsers file to a timestamped backup, or replace it with a chosen file and reload it.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

namespace BulkDomainWhois
{
	public class DlgServers: Form
	{
		private TextBox textBoxSearchZone;
		private Label label1;
		private MenuStrip menuStrip;
		private ToolStripMenuItem serversToolStripMenuItem;
		private ToolStripMenuItem addZonToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripMenuItem backupServersDBToolStripMenuItem;
		private ToolStripMenuItem restoreServersDBToolStripMenuItem;
		OpenFileDialog openFileDialog;
		private HelpProvider helpProvider1;
		private ToolStripMenuItem parsersToolStripMenuItem;
		private ToolStripMenuItem backupParsersFileToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripMenuItem importParsersFileToolStripMenuItem;
		private OpenFileDialog openFileDialogParsers;
		/// <summary>
		/// Parser names mapped to parsers from Parser.LoadParsers; OnImportParsers replaces the
		/// whole dictionary.
		/// </summary>
		public Dictionary<string, Parser> parserDic;
		private Button buttonCancel;
		private Button buttonOk;
		private GroupBox groupBox;
		private Button buttonAddServer;
		private Button buttonAddZone;
		/// <summary>
		/// Groups are zones looked up by Name; each item's SubItems[1] holds its parser name, which
		/// SaveServers and OnEditServerClick index directly.
		/// </summary>
		public ListView listViewServers;
		private System.ComponentModel.Container components;
		private ColumnHeader columnHeaderServers;
		private Label labelSelectedZone;
		private Label labelStaticSelZone;
		private Button buttonRemoveServer;
		private Button buttonEditServer;
		private ColumnHeader columnHeader1;
		/// <summary>
		/// Each dialog is created once in the constructor and reused for every prompt, so the
		/// handlers reset its text boxes before showing it.
		/// </summary>
		private DlgGetString dlgGetString;
		private DlgServerEditor dlgServerEditor;
		/// <summary>Set while servers.bdws holds data that LoadServers could not read.</summary>
		private bool bServersFileUnread;

		public DlgServers()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			dlgGetString = new DlgGetString();
			LoadServers();
			parserDic = Parser.LoadParsers();
			dlgServerEditor = new DlgServerEditor();
			// Must follow the two lines above, since it reads parserDic and writes into
			// dlgServerEditor.
			ShowParsers();
		}

		/// <summary>
		/// Lists the names of the loaded parsers in the server editor's empty combo box, and hands
		/// the parsers to its test dialog.
		/// </summary>
		private void ShowParsers()
		{
			foreach (string s in parserDic.Keys)
				dlgServerEditor.comboBoxParsers.Items.Add(s);
			// Preselects the first name so the add handlers can read SelectedItem; index 0 needs
			// at least one loaded parser.
			dlgServerEditor.comboBoxParsers.SelectedIndex = 0;
			dlgServerEditor.dlgTestParser.parserDic = parserDic;
		}

        #region Dispose method
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				try {
					if( components != null )
					components.Dispose();

				}
				finally {
					base.Dispose( disposing );
				}
			}
			else
				base.Dispose( disposing );
		}
        #endregion
		
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgServers));
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.groupBox = new System.Windows.Forms.GroupBox();
            this.textBoxSearchZone = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.labelSelectedZone = new System.Windows.Forms.Label();
            this.labelStaticSelZone = new System.Windows.Forms.Label();
            this.buttonEditServer = new System.Windows.Forms.Button();
            this.buttonRemoveServer = new System.Windows.Forms.Button();
            this.buttonAddServer = new System.Windows.Forms.Button();
            this.buttonAddZone = new System.Windows.Forms.Button();
            this.listViewServers = new System.Windows.Forms.ListView();
            this.columnHeaderServers = new System.Windows.Forms.ColumnHeader();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.serversToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addZonToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.backupServersDBToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.restoreServersDBToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.parsersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.backupParsersFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.importParsersFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.openFileDialogParsers = new System.Windows.Forms.OpenFileDialog();
            this.groupBox.SuspendLayout();
            this.menuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(607, 534);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(83, 25);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Location = new System.Drawing.Point(509, 534);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(83, 25);
            this.buttonOk.TabIndex = 2;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = true;
            // 
            // groupBox
            // 
            this.groupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox.Controls.Add(this.textBoxSearchZone);
            this.groupBox.Controls.Add(this.label1);
            this.groupBox.Controls.Add(this.labelSelectedZone);
            this.groupBox.Controls.Add(this.labelStaticSelZone);
            this.groupBox.Controls.Add(this.buttonEditServer);
            this.groupBox.Controls.Add(this.buttonRemoveServer);
            this.groupBox.Controls.Add(this.buttonAddServer);
            this.groupBox.Controls.Add(this.buttonAddZone);
            this.groupBox.Controls.Add(this.listViewServers);
            this.groupBox.Location = new System.Drawing.Point(12, 36);
            this.groupBox.Name = "groupBox";
            this.groupBox.Size = new System.Drawing.Size(678, 492);
            this.groupBox.TabIndex = 4;
            this.groupBox.TabStop = false;
            this.groupBox.Text = "Servers";
            // 
            // textBoxSearchZone
            // 
            this.textBoxSearchZone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxSearchZone.Location = new System.Drawing.Point(538, 12);
            this.textBoxSearchZone.Name = "textBoxSearchZone";
            this.textBoxSearchZone.Size = new System.Drawing.Size(134, 20);
            this.textBoxSearchZone.TabIndex = 4;
            this.textBoxSearchZone.TextChanged += new System.EventHandler(this.OnSearchZoneTextChanged);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(479, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Find zone";
            // 
            // labelSelectedZone
            // 
            this.labelSelectedZone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelSelectedZone.AutoSize = true;
            this.labelSelectedZone.Location = new System.Drawing.Point(92, 457);
            this.labelSelectedZone.Name = "labelSelectedZone";
            this.labelSelectedZone.Size = new System.Drawing.Size(31, 13);
            this.labelSelectedZone.TabIndex = 2;
            this.labelSelectedZone.Text = "none";
            // 
            // labelStaticSelZone
            // 
            this.labelStaticSelZone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelStaticSelZone.AutoSize = true;
            this.labelStaticSelZone.Location = new System.Drawing.Point(7, 457);
            this.labelStaticSelZone.Name = "labelStaticSelZone";
            this.labelStaticSelZone.Size = new System.Drawing.Size(79, 13);
            this.labelStaticSelZone.TabIndex = 2;
            this.labelStaticSelZone.Text = "Selected Zone:";
            // 
            // buttonEditServer
            // 
            this.buttonEditServer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonEditServer.Enabled = false;
            this.buttonEditServer.Location = new System.Drawing.Point(234, 451);
            this.buttonEditServer.Name = "buttonEditServer";
            this.buttonEditServer.Size = new System.Drawing.Size(87, 25);
            this.buttonEditServer.TabIndex = 1;
            this.buttonEditServer.Text = "Edit Server";
            this.buttonEditServer.UseVisualStyleBackColor = true;
            this.buttonEditServer.Click += new System.EventHandler(this.OnEditServerClick);
            // 
            // buttonRemoveServer
            // 
            this.buttonRemoveServer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonRemoveServer.Enabled = false;
            this.buttonRemoveServer.Location = new System.Drawing.Point(327, 451);
            this.buttonRemoveServer.Name = "buttonRemoveServer";
            this.buttonRemoveServer.Size = new System.Drawing.Size(87, 25);
            this.buttonRemoveServer.TabIndex = 1;
            this.buttonRemoveServer.Text = "Remove Server";
            this.buttonRemoveServer.UseVisualStyleBackColor = true;
            this.buttonRemoveServer.Click += new System.EventHandler(this.OnRemoveServerClick);
            // 
            // buttonAddServer
            // 
            this.buttonAddServer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonAddServer.Enabled = false;
            this.helpProvider1.SetHelpString(this.buttonAddServer, "Test");
            this.buttonAddServer.Location = new System.Drawing.Point(141, 451);
            this.buttonAddServer.Name = "buttonAddServer";
            this.helpProvider1.SetShowHelp(this.buttonAddServer, true);
            this.buttonAddServer.Size = new System.Drawing.Size(87, 25);
            this.buttonAddServer.TabIndex = 1;
            this.buttonAddServer.Text = "Add Server";
            this.buttonAddServer.UseVisualStyleBackColor = true;
            this.buttonAddServer.Click += new System.EventHandler(this.OnAddServerClick);
            // 
            // buttonAddZone
            // 
            this.buttonAddZone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAddZone.Location = new System.Drawing.Point(579, 451);
            this.buttonAddZone.Name = "buttonAddZone";
            this.buttonAddZone.Size = new System.Drawing.Size(89, 25);
            this.buttonAddZone.TabIndex = 1;
            this.buttonAddZone.Text = "Add Zone";
            this.buttonAddZone.UseVisualStyleBackColor = true;
            this.buttonAddZone.Click += new System.EventHandler(this.OnAddZoneClick);
            // 
            // listViewServers
            // 
            this.listViewServers.AllowDrop = true;
            this.listViewServers.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewServers.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderServers,
            this.columnHeader1});
            this.listViewServers.FullRowSelect = true;
            this.listViewServers.GridLines = true;
            this.listViewServers.Location = new System.Drawing.Point(6, 41);
            this.listViewServers.MultiSelect = false;
            this.listViewServers.Name = "listViewServers";
            this.listViewServers.Size = new System.Drawing.Size(666, 404);
            this.listViewServers.TabIndex = 0;
            this.listViewServers.UseCompatibleStateImageBehavior = false;
            this.listViewServers.View = System.Windows.Forms.View.SmallIcon;
            this.listViewServers.SelectedIndexChanged += new System.EventHandler(this.OnSelectedIndexChanged);
            this.listViewServers.DoubleClick += new System.EventHandler(this.OnDoubleClick);
            // 
            // columnHeaderServers
            // 
            this.columnHeaderServers.Text = "Servers";
            // 
            // menuStrip
            // 
            this.menuStrip.BackColor = System.Drawing.Color.LightCyan;
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.serversToolStripMenuItem,
            this.parsersToolStripMenuItem});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(702, 24);
            this.menuStrip.TabIndex = 5;
            this.menuStrip.Text = "menuStrip1";
            // 
            // serversToolStripMenuItem
            // 
            this.serversToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addZonToolStripMenuItem,
            this.toolStripSeparator1,
            this.backupServersDBToolStripMenuItem,
            this.restoreServersDBToolStripMenuItem});
            this.serversToolStripMenuItem.Name = "serversToolStripMenuItem";
            this.serversToolStripMenuItem.Size = new System.Drawing.Size(56, 20);
            this.serversToolStripMenuItem.Text = "Servers";
            // 
            // addZonToolStripMenuItem
            // 
            this.addZonToolStripMenuItem.Name = "addZonToolStripMenuItem";
            this.addZonToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.addZonToolStripMenuItem.Text = "Add Zone";
            this.addZonToolStripMenuItem.Click += new System.EventHandler(this.OnAddZoneClick);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(164, 6);
            // 
            // backupServersDBToolStripMenuItem
            // 
            this.backupServersDBToolStripMenuItem.Name = "backupServersDBToolStripMenuItem";
            this.backupServersDBToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.backupServersDBToolStripMenuItem.Text = "Backup servers DB";
            this.backupServersDBToolStripMenuItem.Click += new System.EventHandler(this.OnBackupServers);
            // 
            // restoreServersDBToolStripMenuItem
            // 
            this.restoreServersDBToolStripMenuItem.Name = "restoreServersDBToolStripMenuItem";
            this.restoreServersDBToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.restoreServersDBToolStripMenuItem.Text = "Restore servers DB";
            this.restoreServersDBToolStripMenuItem.Click += new System.EventHandler(this.OnRestoreServers);
            // 
            // parsersToolStripMenuItem
            // 
            this.parsersToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.backupParsersFileToolStripMenuItem,
            this.toolStripSeparator2,
            this.importParsersFileToolStripMenuItem});
            this.parsersToolStripMenuItem.Name = "parsersToolStripMenuItem";
            this.parsersToolStripMenuItem.Size = new System.Drawing.Size(55, 20);
            this.parsersToolStripMenuItem.Text = "Parsers";
            // 
            // backupParsersFileToolStripMenuItem
            // 
            this.backupParsersFileToolStripMenuItem.Name = "backupParsersFileToolStripMenuItem";
            this.backupParsersFileToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.backupParsersFileToolStripMenuItem.Text = "Backup parsers file";
            this.backupParsersFileToolStripMenuItem.Click += new System.EventHandler(this.OnBakcupParsers);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(161, 6);
            // 
            // importParsersFileToolStripMenuItem
            // 
            this.importParsersFileToolStripMenuItem.Name = "importParsersFileToolStripMenuItem";
            this.importParsersFileToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.importParsersFileToolStripMenuItem.Text = "Import parsers file";
            this.importParsersFileToolStripMenuItem.Click += new System.EventHandler(this.OnImportParsers);
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = "Servers DB file|*.bdws";
            this.openFileDialog.Title = "Open servers DB file";
            // 
            // openFileDialogParsers
            // 
            this.openFileDialogParsers.Filter = "Parsers file|*.bdwp";
            this.openFileDialogParsers.Title = "Open parsers file";
            // 
            // DlgServers
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Azure;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(702, 571);
            this.Controls.Add(this.groupBox);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.menuStrip);
            this.HelpButton = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip;
            this.MinimizeBox = false;
            this.Name = "DlgServers";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Servers";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
            this.groupBox.ResumeLayout(false);
            this.groupBox.PerformLayout();
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		private void OnAddZoneClick(object sender, EventArgs e)
		{
			dlgGetString.name = "Add Zone";
			dlgGetString.textBox.Text = "";
			if(dlgGetString.ShowDialog() == DialogResult.Cancel)
				return;
			if(string.IsNullOrEmpty(dlgGetString.textBox.Text))
				return;
			string zone = dlgGetString.textBox.Text;
			zone = zone.ToLower();
			dlgGetString.textBox.Text = "";
			// An exact match against the lowercased input, so "COM" typed by the user finds a
			// group named "com".
			for(int i = 0; i < listViewServers.Groups.Count; ++i)
			{
				if(listViewServers.Groups[i].Name == zone)
				{
					MessageBox.Show("The zone " + zone + " already exist");
					// Items[0] exists because a group is only ever created together with its first
					// server.
					listViewServers.Groups[i].Items[0].Selected = true;
					listViewServers.Groups[i].Items[0].EnsureVisible();					
					return;
				}
			}
			
			dlgServerEditor.Text = "Add default server";
			dlgServerEditor.textBoxZone.Text = zone;
			dlgServerEditor.textBoxServer.Text = "";
			if(dlgServerEditor.ShowDialog() == DialogResult.Cancel)
				return;
			if(string.IsNullOrEmpty(dlgServerEditor.textBoxServer.Text))
				return;
			ListViewItem server = listViewServers.Items.Add(dlgServerEditor.textBoxServer.Text);
			// The group is made only after a server is confirmed, so cancelling either prompt
			// leaves no empty zone behind.
			server.Group = listViewServers.Groups.Add(zone, zone);
			server.SubItems.Add(dlgServerEditor.comboBoxParsers.SelectedItem.ToString());
			listViewServers.Update();
		}


		/// <summary>
		/// Runs on every close, whatever the dialog result, so Cancel also keeps the edits. A
		/// servers file that held data LoadServers could not read is left as it is.
		/// </summary>
		private void OnFormClosing(object sender, FormClosingEventArgs e)
		{
			if(!bServersFileUnread)
				SaveServers();
		}


		/// <summary>
		/// Writes the marker string, the group count, then each group's name and item count
		/// followed by each item's server text and parser name. BinaryWriter length-prefixes
		/// strings and writes counts as 4-byte ints. For example, one zone with two servers gives
		/// marker, 1, zone, 2, then four strings. FileMode.Create truncates the old file first.
		/// </summary>
		private void SaveServers()
		{
			BinaryWriter binWriter = null;
			System.IO.FileStream fileStream = null;
			fileStream = new FileStream(Globals.GetAppPath() + "\\servers.bdws", FileMode.Create);
			binWriter = new BinaryWriter(fileStream);
			binWriter.Write("BDWS");
			binWriter.Write(listViewServers.Groups.Count);
			for(int i = 0; i < listViewServers.Groups.Count; ++i)
			{
				binWriter.Write(listViewServers.Groups[i].Name);
				binWriter.Write(listViewServers.Groups[i].Items.Count);
				for(int j = 0; j < listViewServers.Groups[i].Items.Count; ++j)
				{
					binWriter.Write(listViewServers.Groups[i].Items[j].Text);					
					// Every item has this subitem, because each add path and LoadServers adds one.
					binWriter.Write(listViewServers.Groups[i].Items[j].SubItems[1].Text);
				}
			}
			fileStream.Close();
		}
		
		/// <summary>
		/// Rebuilds the list view from servers.bdws. It runs in the constructor and again after a
		/// restore.
		/// </summary>
		private void LoadServers()
		{
			BinaryReader binReader = null;
			System.IO.FileStream fileStream = null;
			int groupCount, serverCount;
			try
			{
				bServersFileUnread = false;
				// Both clears are needed, as Clear leaves the groups in place.
				listViewServers.Clear();
				listViewServers.Groups.Clear();
				// A missing file is created empty; reading the marker from it then throws, and the
				// catch leaves the flag false, so closing writes a new file.
				fileStream = new FileStream(Globals.GetAppPath() + "\\servers.bdws", FileMode.OpenOrCreate);
				binReader = new BinaryReader(fileStream);
				// A wrong marker sets the flag, so closing will not overwrite a file this code
				// cannot read.
				if(binReader.ReadString() != "BDWS")
				{
					bServersFileUnread = true;
					MessageBox.Show("Wrong server file!");
					return;
				}
				int count = binReader.ReadInt32();
				ListViewItem lvi;
				string zone;
				ListViewGroup lvg;
				// If the data ends partway through, the zones read so far stay in the list, and
				// the flag set in the catch stops the save.
				for(groupCount = 0; groupCount < count; ++groupCount)
				{
					zone = binReader.ReadString();
					lvg = listViewServers.Groups.Add(zone, zone);
					serverCount = binReader.ReadInt32();
					for(int j = 0; j < serverCount; ++j)
					{
						lvi = listViewServers.Items.Add(binReader.ReadString());
						lvi.Group = lvg;
						lvi.SubItems.Add(binReader.ReadString());
					}
				}
			}catch(Exception x)
			{
				// An empty file, as OpenOrCreate makes, holds nothing to lose.
				bServersFileUnread = fileStream != null && fileStream.Length > 0;
				MessageBox.Show(x.Message);
			}
			finally
			{
				if(fileStream != null)
					fileStream.Close();
			}
		}
		
		/// <summary>
		/// Edit, remove and add-server buttons are enabled only while an item is selected, so their
		/// handlers can use SelectedItems[0]. The label keeps the selected zone's name for
		/// OnAddServerClick.
		/// </summary>
		private void OnSelectedIndexChanged(object sender, EventArgs e)
		{
			if(listViewServers.SelectedIndices.Count == 0)
			{
				buttonAddServer.Enabled = false;
				buttonRemoveServer.Enabled = false;
				buttonEditServer.Enabled = false;
				labelSelectedZone.Text = "none";
				return;
			}
			buttonAddServer.Enabled = true;
			buttonRemoveServer.Enabled = true;
			buttonEditServer.Enabled = true;
			labelSelectedZone.Text = listViewServers.SelectedItems[0].Group.Name;
		}

		private void OnAddServerClick(object sender, System.EventArgs e)
		{
			ListViewItem server = null;
			dlgServerEditor.Text = "Add new server in " + labelSelectedZone.Text + " zone";
			dlgServerEditor.textBoxServer.Text = "";
			dlgServerEditor.textBoxZone.Text = labelSelectedZone.Text;
			if(dlgServerEditor.ShowDialog() == DialogResult.Cancel)
				return;
			if(string.IsNullOrEmpty(dlgServerEditor.textBoxServer.Text))
				return;
			server = listViewServers.Items.Add(dlgServerEditor.textBoxServer.Text);
			// Looks up the group by the name that OnSelectedIndexChanged put into the label.
			server.Group = listViewServers.Groups[labelSelectedZone.Text];
			server.SubItems.Add(dlgServerEditor.comboBoxParsers.SelectedItem.ToString());
		}

		private void OnRemoveServerClick(object sender, EventArgs e)
		{
			if(MessageBox.Show("Do you want to remove server " + listViewServers.SelectedItems[0].Text + "?", "Warning",
				MessageBoxButtons.YesNo, MessageBoxIcon.Question)==DialogResult.No)
				return;
			// Removing the last server also removes its zone, keeping the rule that every group
			// holds at least one item. The item goes first, then its group: Mono's list view fails
			// to lay out an item whose group is gone.
			ListViewGroup emptied = null;
			// A count of one means this server is its zone's only item.
			if(listViewServers.SelectedItems[0].Group.Items.Count == 1)
			{
				if(MessageBox.Show("This is last server in " + listViewServers.SelectedItems[0].Group.Name + " zone. Removing last server will remove this zone.", "Warning",
						MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
							return;
				emptied = listViewServers.SelectedItems[0].Group;
			}
			listViewServers.Items.Remove(listViewServers.SelectedItems[0]);
			if(emptied != null)
				listViewServers.Groups.Remove(emptied);
		}

		private void OnEditServerClick(object sender, EventArgs e)
		{
			dlgServerEditor.Text = "Edit server in " + labelSelectedZone.Text + " zone";
			dlgServerEditor.textBoxZone.Text = listViewServers.SelectedItems[0].Group.Name;
			dlgServerEditor.textBoxServer.Text = listViewServers.SelectedItems[0].Text;
			// Selects the combo box entry equal to the stored parser name.
			dlgServerEditor.comboBoxParsers.SelectedItem = listViewServers.SelectedItems[0].SubItems[1].Text;
			if(dlgServerEditor.ShowDialog() == DialogResult.Cancel)
				return;
			if(string.IsNullOrEmpty(dlgServerEditor.textBoxServer.Text))
				return;
			// Only the server text and parser are written back; the zone box is not read, so the
			// item stays in its group.
			listViewServers.SelectedItems[0].Text = dlgServerEditor.textBoxServer.Text;
			listViewServers.SelectedItems[0].SubItems[1].Text = dlgServerEditor.comboBoxParsers.SelectedItem.ToString();
			listViewServers.Update();
		}
		
		private void OnDoubleClick(object sender, EventArgs e)
		{
			// OnEditServerClick reads SelectedItems[0] and ignores its arguments, so a selection
			// must exist and null arguments are fine.
			if(listViewServers.SelectedIndices.Count == 0)
				return;
			OnEditServerClick(null, null);
		}
		
		private void OnParser(object sender, EventArgs e)
		{
			dlgServerEditor.ShowDialog();
		}
		
		/// <summary>
		/// Runs on every keystroke and looks up a group whose Name equals the whole text. Typing
		/// "com" tries "c", "co", then "com", jumping to the first one that names a zone and
		/// selecting that zone's first server.
		/// </summary>
		private void OnSearchZoneTextChanged(object sender, System.EventArgs e)
		{
			if(string.IsNullOrEmpty(textBoxSearchZone.Text))
				return;
			if(listViewServers.Groups[textBoxSearchZone.Text] == null)
				return;
			listViewServers.Groups[textBoxSearchZone.Text].Items[0].EnsureVisible();
			listViewServers.Groups[textBoxSearchZone.Text].Items[0].Focused = true;
			listViewServers.Groups[textBoxSearchZone.Text].Items[0].Selected = true;
		}
		
		private void OnBackupServers(object sender, System.EventArgs e)
		{
			string backupFile = null;
			DateTime datetime;
			datetime = DateTime.Now;
			// The timestamp goes down to the second, so each backup gets its own name unless two
			// are made within one second.
			backupFile = "servers_" + datetime.ToString("dd_MM_yyyy_HH_mm_ss") + ".bdws";
			// Copies the file on disk, not the list view, so edits made since the dialog opened
			// are missing until the form closes.
			System.IO.File.Copy(Globals.GetAppPath() + "\\servers.bdws", Globals.GetAppPath() + "\\" + backupFile);
			MessageBox.Show("Servers DB backup file: " + backupFile + "\r\n It's located in the applications folder.");
		}
		
		private void OnRestoreServers(object sender, System.EventArgs e)
		{
			openFileDialog.InitialDirectory = Globals.GetAppPath();
			if(openFileDialog.ShowDialog() == DialogResult.Cancel)
				return;
			if(System.IO.Path.GetExtension(openFileDialog.FileName) != ".bdws")
			{
				MessageBox.Show("Wrong file");
				return;
			}
			// A case-insensitive comparison against the live file, so the file is never deleted
			// and then copied from itself.
			if(openFileDialog.FileName.ToLower() == System.IO.Path.Combine(Globals.GetAppPath(), "servers.bdws").ToLower())
			{
				MessageBox.Show("It's the same file");
				return;
			}
			System.IO.File.Delete(Globals.GetAppPath() + "\\servers.bdws");
			System.IO.File.Copy(openFileDialog.FileName, Globals.GetAppPath() + "\\servers.bdws");
			// Reloads the list view and resets bServersFileUnread for the new file.
			LoadServers();
			MessageBox.Show("Servers DB has been restored.");
		}

		private void OnBakcupParsers(object sender, System.EventArgs e)
		{
			string backupFile = null;
			DateTime datetime;
			datetime = DateTime.Now;
			backupFile = "parsers_" + datetime.ToString("dd_MM_yyyy_HH_mm_ss") + ".bdwp";
			System.IO.File.Copy(Globals.GetAppPath() + "\\parsers.bdwp", Globals.GetAppPath() + "\\" + backupFile);
			MessageBox.Show("Parsers backup file: " + backupFile + "\r\n It's located in the applications folder.");
		}
		
		private void OnImportParsers(object sender, System.EventArgs e)
		{
			openFileDialogParsers.InitialDirectory = Globals.GetAppPath();
			if(openFileDialogParsers.ShowDialog() == DialogResult.Cancel)
				return;
			if(System.IO.Path.GetExtension(openFileDialogParsers.FileName) != ".bdwp")
			{
				MessageBox.Show("Wrong file");
				return;
			}
			if(openFileDialogParsers.FileName.ToLower() == System.IO.Path.Combine(Globals.GetAppPath(), "parsers.bdwp").ToLower())
			{
				MessageBox.Show("It's the same file");
				return;
			}
			// Overwrites the live parsers file with the chosen one.
			System.IO.File.Copy(openFileDialogParsers.FileName, Globals.GetAppPath() + "\\parsers.bdwp", true);
			// ShowParsers below also hands this new dictionary to the test dialog.
			parserDic =  Parser.LoadParsers();
			// The editor lists the imported names, as the constructor lists the loaded ones.
			dlgServerEditor.comboBoxParsers.Items.Clear();
			ShowParsers();
			MessageBox.Show("Parsers file has been imported.");
		}
	}
}
