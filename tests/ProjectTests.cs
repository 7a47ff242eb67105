/*
 * Checks how a main window's project is built and kept. It covers adding names from the dialog,
 * saving a project file and opening it in another window, starting a new project, and refusing a
 * file that lacks the project tag. Opening is expected to replace the window's names, not merge
 * with them.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace BulkDomainWhois.Tests
{
	[Collection("Program")]
	public class ProjectTests
	{
		[Fact]
		public void AddingNamesAddsRowsAndReportsTheZonesLeftOut()
		{
			Form1 form = new Form1();
			Ui.Run(() => Ui.Call(form, "OnClickAdd"),
				dialog =>
				{
					((DlgAddDomains)dialog).textBoxAddDomains.Text = "alpha.com\r\nbeta.org\r\ngamma.zz\r\n\r\n";
					dialog.DialogResult = DialogResult.OK;
				},
				report =>
				{
					DlgUnsupportedZones unsupported = (DlgUnsupportedZones)report;
					// Of the four lines, the blank one is skipped and gamma.zz is left out. That
					// leaves one unsupported name in one zone to report.
					Assert.Equal("1", unsupported.labelDomainCount.Text);
					Assert.Equal("zz\r\n", unsupported.textBoxZoneList.Text);
					report.DialogResult = DialogResult.OK;
				});

			Assert.Equal(new[] { "alpha.com" }, form.mainDic["com"].Keys);
			Assert.Equal(new[] { "beta.org" }, form.mainDic["org"].Keys);
			Assert.Equal(2, Ui.Get<DataGridView>(form, "dataGridView").RowCount);
			Assert.True(Ui.Get<ToolStripButton>(form, "toolStripButtonStart").Enabled);
		}

		[Fact]
		public void SaveAsThenOpenBringsBackTheRowsAndNewEmptiesTheTable()
		{
			string path = Ui.TempFile(".bwp");
			Form1 saved = Replies.CheckedTable();
			Ui.Run(() => Ui.Call(saved, "OnSaveAs"), Ui.PickFile(Ui.Get<FileDialog>(saved, "saveFileDialog"), path));
			Assert.Equal(path, saved.fileName);

			Form1 form = new Form1();
			form.AddDomain("other.net");
			// The window already holds other.net, so a question is answered No before the file is
			// picked.
			Ui.Run(() => Ui.Call(form, "OnOpenClick"), Ui.Answer(DialogResult.No), Ui.PickFile(Ui.Get<FileDialog>(form, "openFileDialog"), path));

			DataGridView grid = Ui.Get<DataGridView>(form, "dataGridView");
			DataGridView original = Ui.Get<DataGridView>(saved, "dataGridView");
			Assert.Equal(2, grid.RowCount);
			// other.net is gone after opening, so opening replaced the table.
			Assert.False(form.mainDic.ContainsKey("net"));
			for (int row = 0; row < 2; row++)
				for (int cell = 0; cell < 8; cell++)
					Assert.Equal(original.Rows[row].Cells[cell].Value, grid.Rows[row].Cells[cell].Value);
			// The expiry date comes back as a DateTime, not as text.
			Assert.Equal(new DateTime(2030, 5, 20), grid.Rows[1].Cells[4].Value);
			Assert.False(form.bChanged);
			Assert.Equal(Globals.AppName + " - " + path, form.Text);
			Assert.True(Ui.Get<CheckBox>(form, "checkBoxPotentialExpired").Enabled);

			Ui.Run(() => Ui.Call(form, "OnNewClick"));
			Assert.Equal(0, grid.RowCount);
			Assert.Empty(form.mainDic);
			Assert.Null(form.fileName);
		}

		[Fact]
		public void OpenRefusesAFileWithoutTheProjectTag()
		{
			string path = Ui.TempFile(".bwp");
			using (BinaryWriter writer = new BinaryWriter(File.Create(path)))
			{
				// BinaryWriter writes a length-prefixed "txt" where the project tag is expected,
				// followed by a long and an int.
				writer.Write("txt");
				writer.Write(0L);
				writer.Write(1);
			}
			Form1 form = new Form1();

			Ui.Run(() => form.OpenFile(path), Ui.Answer(DialogResult.OK));

			Assert.Equal("Wrong project file!", Ui.Messages[0]);
			Assert.Empty(form.mainDic);
			Assert.Null(form.fileName);
		}
	}
}
