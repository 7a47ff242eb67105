/*
 * Checks each way of bringing names into a new main window: a text file, a chosen column of a CSV
 * file, the domain names found in a web page, and a keyword combined with the checked zones. Names
 * reads the names back across all zones of mainDic. The web test serves its page from an
 * HttpListener on a free loopback port. It first points the dialog at a second, unused port to
 * produce exactly one error message.
 */
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace BulkDomainWhois.Tests
{
	[Collection("Program")]
	public class ImportTests
	{
		private static string[] Names(Form1 form)
		{
			return form.mainDic.Values.SelectMany(zone => zone.Keys).ToArray();
		}

		[Fact]
		public void ATextFileAddsItsNames()
		{
			string path = Ui.TempFile(".txt");
			// Lines are trimmed, so " two.org " is added as two.org.
			File.WriteAllText(path, "one.com\r\n two.org \r\nthree.net\r\n");
			Form1 form = new Form1();

			Ui.Run(() => Ui.Call(form, "OnOpenTextFile"), Ui.PickFile(Ui.Get<FileDialog>(form, "openFileDialogDomainsText"), path));

			Assert.Equal(new[] { "one.com", "two.org", "three.net" }, Names(form));
		}

		[Fact]
		public void ACsvFileAddsTheNamesOfThePickedColumn()
		{
			string path = Ui.TempFile(".csv");
			// The data rows have three, two, zero and four fields, and the first line is the
			// header.
			File.WriteAllText(path, "id;domain;note\r\n1;one.com;a\r\n2;two.org\r\n\r\n3;three.net;c;d\r\n");
			Form1 form = new Form1();

			Ui.Run(() => Ui.Call(form, "OnImportCSV"), dialog =>
			{
				Ui.Get<TextBox>(dialog, "textBoxFile").Text = path;
				Ui.Get<TextBox>(dialog, "textBoxSeparator").Text = ";";
				Ui.Get<CheckBox>(dialog, "checkBoxHeader").Checked = true;
				Ui.Click(dialog, "buttonLoad");
				DataGridView grid = ((ImportCSV)dialog).dataGridView;
				// The widest row sets the number of columns, and the fourth column, which has no
				// header, is named "Column 4".
				Assert.Equal(new[] { "id", "domain", "note", "Column 4" }, grid.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText));
				// Three rows: neither the header nor the blank line becomes a row.
				Assert.Equal(3, grid.RowCount);
				// The short two.org row gets empty strings in its missing cells, not null.
				Assert.Equal("", grid.Rows[1].Cells[3].Value);
				// Index 1 is the column headed "domain".
				Ui.Get<ComboBox>(dialog, "comboBoxColumn").SelectedIndex = 1;
				dialog.DialogResult = DialogResult.OK;
			});

			Assert.Equal(new[] { "one.com", "two.org", "three.net" }, Names(form));
		}

		[Fact]
		public void AWebPageAddsTheNamesOfSupportedZonesItHolds()
		{
			int port = FreePort();
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			new Thread(() =>
			{
				HttpListenerContext context = listener.GetContext();
				byte[] page = Encoding.UTF8.GetBytes("<p>Sites: one.com, Two.ORG and three.zz; again one.com</p>");
				context.Response.OutputStream.Write(page, 0, page.Length);
				context.Response.Close();
			}).Start();
			Form1 form = new Form1();

			Ui.Run(() => Ui.Call(form, "OnImportFromInternet"),
				dialog =>
				{
					ImportfromInternet import = (ImportfromInternet)dialog;
					import.textBoxURL.Text = "http://127.0.0.1:" + FreePort() + "/";
					// With nothing listening on that port the download fails, one message is
					// shown, and the grid stays empty.
					Ui.Click(dialog, "buttonDownload");
					Assert.Equal(0, import.dataGridView.RowCount);
					import.textBoxURL.Text = "http://127.0.0.1:" + port + "/";
					Ui.Click(dialog, "buttonDownload");
					dialog.DialogResult = DialogResult.OK;
				},
				Ui.Answer(DialogResult.OK));
			// Closing the listener frees its port after its thread has served its single request.
			listener.Close();

			Assert.Single(Ui.Messages);
			// Names are lowercased and the repeated one.com is dropped. three.zz is left out
			// because zz is not a supported zone.
			Assert.Equal(new[] { "one.com", "two.org" }, Names(form));
		}

		private static int FreePort()
		{
			// Port 0 makes the system pick a free port. The probe is stopped at once so the caller
			// can bind that port.
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			return port;
		}

		[Fact]
		public void CheckAllZonesAddsTheKeywordInEachCheckedZone()
		{
			Form1 form = new Form1();

			Ui.Run(() => Ui.Call(form, "OnCheckAllZones"),
				dialog =>
				{
					TextBox keyword = Ui.Get<TextBox>(dialog, "textBoxKeyword");
					keyword.Text = "bad_name";
					// bad_name is reported as invalid when the box is left, and the text turns
					// red.
					Ui.Call(dialog, "OnKeywordLeave");
					Assert.Equal(System.Drawing.Color.Red, keyword.ForeColor);
					keyword.Text = "shop";
					// Everything is deselected first, so only .com and .org are checked.
					Ui.Click(dialog, "buttonDeselectAll");
					CheckedListBox zones = Ui.Get<CheckedListBox>(dialog, "checkedListBoxZones");
					zones.SetItemChecked(zones.Items.IndexOf(".com"), true);
					zones.SetItemChecked(zones.Items.IndexOf(".org"), true);
					Ui.Click(dialog, "buttonGenerate");
					// The keyword is joined to each checked zone, one name per line.
					Assert.Equal("shop.com\r\nshop.org\r\n", ((CheckAllZones)dialog).textBoxGenerated.Text);
					Ui.Click(dialog, "buttonImport");
				},
				Ui.Answer(DialogResult.OK));

			Assert.StartsWith("Invalid character(s) in keyword.", Ui.Messages[0]);
			Assert.Equal(new[] { "shop.com", "shop.org" }, Names(form));
		}
	}
}
