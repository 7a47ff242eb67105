/*
 * Checks the servers dialog, which edits zones, their whois servers and each server's parser. It
 * saves them to servers.bdws beside the program, with the parsers in parsers.bdwp. Each test
 * copies both files in the constructor and writes them back in Dispose. Select, EditServer and
 * NameZone build the steps that pick a server row, fill the server editor, and answer the add-zone
 * prompt. A new DlgServers reads the saved file, which is how the tests check what was kept.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace BulkDomainWhois.Tests
{
	/// <summary>Each test leaves the servers DB and parsers beside the program as it found them.</summary>
	[Collection("Program")]
	public class ServersTests : IDisposable
	{
		private readonly string servers = Path.Combine(Globals.GetAppPath(), "servers.bdws");
		private readonly string parsers = Path.Combine(Globals.GetAppPath(), "parsers.bdwp");
		private readonly byte[] saved, savedParsers;

		public ServersTests()
		{
			saved = File.ReadAllBytes(servers);
			savedParsers = File.ReadAllBytes(parsers);
		}

		public void Dispose()
		{
			File.WriteAllBytes(servers, saved);
			File.WriteAllBytes(parsers, savedParsers);
			// The "?" wildcard matches both .bdws and .bdwp, so server backups, parser backups and
			// the renamed parser copy are all deleted.
			foreach (string backup in Directory.GetFiles(Globals.GetAppPath(), "*_*.bdw?"))
				File.Delete(backup);
		}

		private static ListViewItem Select(DlgServers dialog, string zone, int index)
		{
			ListViewItem item = dialog.listViewServers.Groups[zone].Items[index];
			// The button clicks that follow act on this selection.
			item.Selected = true;
			return item;
		}

		private static Action<Form> EditServer(string server)
		{
			return editor =>
			{
				((DlgServerEditor)editor).textBoxServer.Text = server;
				((DlgServerEditor)editor).comboBoxParsers.SelectedItem = ".ORG";
				editor.DialogResult = DialogResult.OK;
			};
		}

		private static Action<Form> NameZone(string zone)
		{
			return ask =>
			{
				// Fails when the prompt shown is not the add-zone one.
				Assert.Equal("Add Zone", ask.Text);
				((DlgGetString)ask).textBox.Text = zone;
				ask.DialogResult = DialogResult.OK;
			};
		}

		[Fact]
		public void ZonesAndServersAreEditedAndKeptForTheNextStart()
		{
			Form1 form = new Form1();
			Ui.Run(() => Ui.Call(form, "OnServersClick"),
				dialog =>
				{
					DlgServers servers = (DlgServers)dialog;
					// Adding a zone asks for its name and then for its first server, so "IO" and
					// whois.nic.io answer this click. The zone is stored as "io".
					Ui.Click(dialog, "buttonAddZone");
					Select(servers, "io", 0);
					Ui.Click(dialog, "buttonAddServer");
					Select(servers, "io", 1);
					// The second io server, whois2.nic.io, is edited into whois3.nic.io and then
					// removed after a Yes.
					Ui.Click(dialog, "buttonEditServer");
					Select(servers, "io", 1);
					Ui.Click(dialog, "buttonRemoveServer");
					Ui.Click(dialog, "buttonAddZone");
					Select(servers, "tv", 0);
					// Removing tv's only server takes two Yes answers, and the tv group goes with
					// it.
					Ui.Click(dialog, "buttonRemoveServer");
					Assert.Null(servers.listViewServers.Groups["tv"]);
					Select(servers, "com", 0);
					// Typing a zone in the search box moves the selection from com to that zone's
					// first server.
					Ui.Get<TextBox>(dialog, "textBoxSearchZone").Text = "io";
					Assert.Equal("whois.nic.io", servers.listViewServers.SelectedItems[0].Text);
					dialog.DialogResult = DialogResult.OK;
				},
				NameZone("IO"), EditServer("whois.nic.io"),
				EditServer("whois2.nic.io"),
				EditServer("whois3.nic.io"),
				Ui.Answer(DialogResult.Yes),
				NameZone("tv"), EditServer("whois.nic.tv"),
				Ui.Answer(DialogResult.Yes), Ui.Answer(DialogResult.Yes));

			// A new dialog reads the file saved on OK: io keeps one server, which uses the .ORG
			// parser.
			ListViewGroup io = new DlgServers().listViewServers.Groups["io"];
			Assert.Equal(new[] { "whois.nic.io" }, io.Items.Cast<ListViewItem>().Select(item => item.Text));
			Assert.Equal(".ORG", io.Items[0].SubItems[1].Text);
		}

		[Fact]
		public void RestoringABackupBringsBackTheOlderList()
		{
			Form1 form = new Form1();
			DlgServers servers = Ui.Get<DlgServers>(form, "dlgServers");
			Ui.Run(() => Ui.Call(form, "OnServersClick"),
				dialog =>
				{
					// The backup is made before io is added, and restoring that single backup
					// removes io from the open dialog and from the file.
					Ui.Get<ToolStripMenuItem>(dialog, "backupServersDBToolStripMenuItem").PerformClick();
					Ui.Click(dialog, "buttonAddZone");
					Assert.NotNull(servers.listViewServers.Groups["io"]);
					Ui.Get<ToolStripMenuItem>(dialog, "restoreServersDBToolStripMenuItem").PerformClick();
					dialog.DialogResult = DialogResult.OK;
				},
				Ui.Answer(DialogResult.OK),
				NameZone("io"), EditServer("whois.nic.io"),
				file => Ui.PickFile(Ui.Get<FileDialog>(servers, "openFileDialog"), Directory.GetFiles(Globals.GetAppPath(), "servers_*.bdws").Single())(file),
				Ui.Answer(DialogResult.OK));

			Assert.StartsWith("Servers DB backup file: servers_", Ui.Messages[0]);
			Assert.Equal("Servers DB has been restored.", Ui.Messages[1]);
			Assert.Null(servers.listViewServers.Groups["io"]);
			Assert.Equal(new[] { "com", "net", "org" }, new DlgServers().listViewServers.Groups.Cast<ListViewGroup>().Select(group => group.Name));
		}

		[Fact]
		public void AServersFileThatDoesNotReadIsNotOverwrittenWhenTheDialogCloses()
		{
			byte[] truncated = saved.Take(saved.Length - 10).ToArray();
			// Two unreadable files: one with its last ten bytes cut off, and one whose first five
			// bytes are replaced by another length-prefixed tag.
			byte[] wrongTag = Encoding.ASCII.GetBytes("\u0004BDWX").Concat(saved.Skip(5)).ToArray();
			foreach (byte[] unread in new[] { truncated, wrongTag })
			{
				File.WriteAllBytes(servers, unread);
				Form1 form = null;
				// Creating the window reports the unreadable file in a message box, which is
				// answered OK.
				Ui.Run(() => form = new Form1(), Ui.Answer(DialogResult.OK));
				Ui.Run(() => Ui.Call(form, "OnServersClick"), Ui.Ok);

				// The file must match the written bytes exactly, so closing the dialog did not
				// save over it.
				Assert.Equal(unread, File.ReadAllBytes(servers));
			}
		}

		[Fact]
		public void PickingTheLiveFileToRestoreOrImportIsRefusedAndLeavesItAsItWas()
		{
			Form1 form = new Form1();
			DlgServers dialogs = Ui.Get<DlgServers>(form, "dlgServers");
			Ui.Run(() => Ui.Call(form, "OnServersClick"),
				dialog =>
				{
					// Each menu item is given the live file itself, servers.bdws and then
					// parsers.bdwp. Each is refused with one message.
					Ui.Get<ToolStripMenuItem>(dialog, "restoreServersDBToolStripMenuItem").PerformClick();
					Ui.Get<ToolStripMenuItem>(dialog, "importParsersFileToolStripMenuItem").PerformClick();
					dialog.DialogResult = DialogResult.Cancel;
				},
				file => Ui.PickFile(Ui.Get<FileDialog>(dialogs, "openFileDialog"), servers)(file),
				Ui.Answer(DialogResult.OK),
				file => Ui.PickFile(Ui.Get<FileDialog>(dialogs, "openFileDialogParsers"), parsers)(file),
				Ui.Answer(DialogResult.OK));

			Assert.Equal(new[] { "It's the same file", "It's the same file" }, Ui.Messages);
			Assert.Equal(saved, File.ReadAllBytes(servers));
			Assert.Equal(savedParsers, File.ReadAllBytes(parsers));
		}

		[Fact]
		public void TestParserShowsWhatTheImportedParsersReadFromAReply()
		{
			Form1 form = new Form1();
			DlgServers servers = Ui.Get<DlgServers>(form, "dlgServers");
			// Kept to show that the import puts a new dictionary on the dialog.
			Dictionary<string, Parser> before = servers.parserDic;
			Ui.Run(() => Ui.Call(form, "OnServersClick"),
				dialog =>
				{
					// The backup comes first so that the import step can take it, rename its .COM
					// parser to .NET in the text, and import the result.
					Ui.Get<ToolStripMenuItem>(dialog, "backupParsersFileToolStripMenuItem").PerformClick();
					Ui.Get<ToolStripMenuItem>(dialog, "importParsersFileToolStripMenuItem").PerformClick();
					Select(servers, "com", 0);
					Ui.Click(dialog, "buttonEditServer");
					dialog.DialogResult = DialogResult.OK;
				},
				Ui.Answer(DialogResult.OK),
				file =>
				{
					// The backup with its .COM parser named .NET: the editor and the test dialog list the new name.
					string backup = Directory.GetFiles(Globals.GetAppPath(), "parsers_*.bdwp").Single();
					string renamed = Path.Combine(Globals.GetAppPath(), "parsers_renamed.bdwp");
					File.WriteAllBytes(renamed, Encoding.ASCII.GetBytes(Encoding.ASCII.GetString(File.ReadAllBytes(backup)).Replace(".COM", ".NET")));
					Ui.PickFile(Ui.Get<FileDialog>(servers, "openFileDialogParsers"), renamed)(file);
				},
				Ui.Answer(DialogResult.OK),
				editor =>
				{
					// The editor lists parser names from the imported file, so .COM is no longer
					// among them.
					Assert.Equal(new object[] { ".NET", ".ORG" }, ((DlgServerEditor)editor).comboBoxParsers.Items.Cast<object>());
					Ui.Click(editor, "buttonTestParser");
					editor.DialogResult = DialogResult.Cancel;
				},
				test =>
				{
					Ui.Get<ComboBox>(test, "comboBoxParsers").SelectedItem = ".NET";
					Ui.Get<TextBox>(test, "textBoxReply").Text = Replies.Registered;
					Ui.Click(test, "buttonTest");
					// Each field that the .NET parser reads from Replies.Registered is shown on
					// its own line, with dates in the machine's culture.
					Assert.Equal(
						"Status: Registered\r\nWhois server: whois.registrar.example\r\nCreation date: " + new DateTime(2001, 5, 20)
						+ "\r\nUpdated date: " + new DateTime(2024, 1, 10) + "\r\nExpiration date: " + new DateTime(2030, 5, 20),
						Ui.Get<TextBox>(test, "textBoxResult").Text);
					test.DialogResult = DialogResult.Cancel;
				});

			// Messages[0] is the backup message, and Messages[1] is the import message.
			Assert.Equal("Parsers file has been imported.", Ui.Messages[1]);
			Assert.NotSame(before, servers.parserDic);
			// The server editor's test dialog holds the same new dictionary, so it tests with the
			// imported parsers.
			Assert.Same(servers.parserDic, Ui.Get<DlgServerEditor>(servers, "dlgServerEditor").dlgTestParser.parserDic);
		}
	}
}
