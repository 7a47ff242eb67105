/*
 * Checks the main window's outputs on a table filled from fixed replies: CSV export with its
 * header and separator, the list and text file of available names, each row filter and its
 * removal, and deleting a row with the grid's Delete key. Reply builds a .COM reply whose dates
 * sit a given number of days from now, so the age and days-left filters have rows on both sides of
 * their limits.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace BulkDomainWhois.Tests
{
	[Collection("Program")]
	public class ExportTests
	{
		[Fact]
		public void CsvExportWritesTheHeaderAndARowALine()
		{
			string path = Ui.TempFile(".csv");
			Form1 form = Replies.CheckedTable();

			Ui.Run(() => Ui.Call(form, "OnExportCSV"),
				dialog =>
				{
					Assert.True(((DlgExportCSV)dialog).checkBoxIncludeHeader.Checked);
					((DlgExportCSV)dialog).textBoxSeparator.Text = ";";
					dialog.DialogResult = DialogResult.OK;
				},
				Ui.PickFile(Ui.Get<FileDialog>(form, "exportFileDialog"), path));

			string[] lines = File.ReadAllLines(path);
			Assert.Equal(3, lines.Length);
			Assert.Equal("Domain;Status;Whois Server;Creation Date;Expiration Date;Last Updated;Deys Left;Age", lines[0]);
			// The Available row has empty cells after its status, and each of the six still gets a
			// separator.
			Assert.Equal("free.com;Available;;;;;;", lines[1]);
			// Only the first four fields are compared, because days left and age change from day
			// to day. The creation date is written with the machine's culture through ToString.
			Assert.Equal(new object[] { "taken.com", "Registered", "whois.registrar.example", new DateTime(2001, 5, 20).ToString() },
				lines[2].Split(';').Take(4));
		}

		[Fact]
		public void OnlyAvailableNamesAreListedAndSaved()
		{
			string path = Ui.TempFile(".txt");
			Form1 form = Replies.CheckedTable();

			Ui.Run(() => Ui.Call(form, "OnExportAvaliableShow"), dialog =>
			{
				// The list holds only free.com, one name per line, each line ended by CRLF.
				Assert.Equal("free.com\r\n", ((DlgShowList)dialog).textBoxList.Text);
				dialog.DialogResult = DialogResult.OK;
			});
			Ui.Run(() => Ui.Call(form, "OnExportAvailableSaveText"), Ui.PickFile(Ui.Get<FileDialog>(form, "saveFileDialogText"), path));

			Assert.Equal(new[] { "free.com" }, File.ReadAllLines(path));
		}

		private static string Reply(int createdDaysAgo, int expiresInDays)
		{
			// The same layout as the dates in Replies.Registered, which the .COM parser reads.
			const string format = "yyyy-MM-dd'T'HH:mm:ss'Z'";
			return "Domain Name: X.COM\r\nCreation Date: " + DateTime.Now.AddDays(-createdDaysAgo).ToString(format)
				+ "\r\nRegistry Expiry Date: " + DateTime.Now.AddDays(expiresInDays).ToString(format) + "\r\n";
		}

		[Fact]
		public void FiltersHideTheRowsThatFailThemAndRemoveFilterShowsAll()
		{
			Form1 form = Replies.CheckedTable();
			form.AddDomain("old.com");
			form.AddDomain("new.com");
			// old.com was created 9000 days ago and expired 30 days ago.
			form.ProcessResults(form.mainDic["com"]["old.com"], Reply(9000, -30), Replies.Com);
			// new.com was created 100 days ago and has 30 days left.
			form.ProcessResults(form.mainDic["com"]["new.com"], Reply(100, 30), Replies.Com);
			TextBox name = Ui.Get<TextBox>(form, "textBoxDomainFilter");
			CheckBox expired = Ui.Get<CheckBox>(form, "checkBoxPotentialExpired");
			CheckBox daysLeft = Ui.Get<CheckBox>(form, "checkBoxDeysLeft");
			CheckBox age = Ui.Get<CheckBox>(form, "checkBoxAge");
			Ui.Get<NumericUpDown>(form, "numericUpDownDaysLeft").Value = 60;
			Ui.Get<NumericUpDown>(form, "numericUpDownAge").Value = 10;
			Func<string[]> visible = () => Ui.Get<DataGridView>(form, "dataGridView").Rows.Cast<DataGridViewRow>()
				.Where(row => row.Visible).Select(row => (string)row.Cells[0].Value).ToArray();

			name.Text = "ken";
			Ui.Call(form, "OnFilterTable");
			Assert.Equal(new[] { "taken.com" }, visible());
			name.Text = "";
			expired.Checked = true;
			Ui.Call(form, "OnFilterTable");
			// The potentially-expired filter keeps the Available row and old.com, whose expiry
			// date has passed.
			Assert.Equal(new[] { "free.com", "old.com" }, visible());
			expired.Checked = false;
			daysLeft.Checked = true;
			Ui.Call(form, "OnFilterTable");
			// A days-left limit of 60 keeps old.com (-30) and new.com (30). taken.com has years
			// left, and free.com has no dates.
			Assert.Equal(new[] { "old.com", "new.com" }, visible());
			daysLeft.Checked = false;
			age.Checked = true;
			Ui.Call(form, "OnFilterTable");
			// An age limit of 10 keeps taken.com (created in 2001) and old.com (9000 days).
			// new.com, at 100 days old, is left out.
			Assert.Equal(new[] { "taken.com", "old.com" }, visible());
			Ui.Call(form, "OnRemoveFilter");
			Assert.Equal(4, visible().Length);
		}

		[Fact]
		public void ADeletedRowLeavesTheZoneSoTheNameCanBeAddedAgain()
		{
			Form1 form = Replies.CheckedTable();
			DataGridView grid = Ui.Get<DataGridView>(form, "dataGridView");
			grid.Rows[1].Selected = true;

			// ProcessDeleteKey is non-public, so reflection calls the grid's Delete-key handling
			// directly.
			typeof(DataGridView).GetMethod("ProcessDeleteKey", BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(grid, new object[] { Keys.Delete });

			Assert.Equal(new[] { "free.com" }, form.mainDic["com"].Keys);
			Assert.True(form.bChanged);
			// AddDomain returns 1 for the re-added name, so the deletion must have removed it from
			// mainDic too.
			Assert.Equal(1, form.AddDomain("taken.com"));
		}
	}
}
