/*
 * Runs whole checks in the main window against a local whois server on port 43, which is started
 * once per test class from a Python script and a data file. The helper PointedAtStandIn points the
 * com zone at localhost and hooks grid and status writes so that any write made off the test
 * thread is counted. WaitForRun pumps messages until the run has fully ended and then asserts that
 * the count is zero. The tests cover filled rows, a pause per zone, many zones at once, a failing
 * short-domain query, the unregistered limit and closing the window mid-run.
 */
using System;
using System.Diagnostics;
using System.Drawing;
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
	/// <summary>The stand-in whois server of stubs/, on port 43 of this machine.</summary>
	public sealed class WhoisStandIn : IDisposable
	{
		private readonly Process process;

		public WhoisStandIn()
		{
			// Starts the server and then polls up to 100 times, 100 ms apart, until a TCP connect
			// to port 43 succeeds. If it never does, the constructor returns anyway and the tests
			// go on without a server.
			process = Process.Start(new ProcessStartInfo("python3", "whois_server.py whois_data.txt") { UseShellExecute = false });
			for (int i = 0; i < 100; i++)
			{
				try
				{
					new TcpClient("127.0.0.1", 43).Close();
					return;
				}
				catch (SocketException)
				{
					Thread.Sleep(100);
				}
			}
		}

		public void Dispose()
		{
			if (!process.HasExited)
				process.Kill();
		}
	}

	/// <summary>
	/// Tests in one xUnit collection never run in parallel, which matters because they share static
	/// state such as Form1.workinThreadCount and the write counter below. IClassFixture starts one
	/// server for the whole class and disposes of it after the last test.
	/// </summary>
	[Collection("Program")]
	public class CheckTests : IClassFixture<WhoisStandIn>
	{
		/// <summary>A main window, its handle made as showing it does, whose zone com is served
		/// by the stand-in: the check writes to the window through the window's thread.</summary>
		private static Form1 PointedAtStandIn()
		{
			Form1 form = new Form1();
			// Reading Handle creates the window on this thread, which makes this thread the one
			// that writes are checked against.
			Assert.NotEqual(IntPtr.Zero, form.Handle);
			// Points the first server of the com group at localhost, where the server started by
			// the fixture listens.
			Ui.Get<DlgServers>(form, "dlgServers").listViewServers.Groups["com"].Items[0].Text = "localhost";
			Thread window = Thread.CurrentThread;
			EventHandler written = delegate { if (Thread.CurrentThread != window) writesOffTheWindowsThread++; };
			// CellValueChanged takes a DataGridViewCellEventHandler, so the delegate's Invoke
			// method is passed and converted to that type.
			Ui.Get<DataGridView>(form, "dataGridView").CellValueChanged += written.Invoke;
			Ui.Get<ToolStripStatusLabel>(form, "toolStripStatusLabel").TextChanged += written;
			// Reset after hooking, because the counter is static and carries over from earlier
			// tests.
			writesOffTheWindowsThread = 0;
			return form;
		}

		private static int writesOffTheWindowsThread;

		/// <summary>Waits, pumping the window's messages, until the run is over.</summary>
		private static void WaitForRun(Form1 form)
		{
			ToolStripButton start = Ui.Get<ToolStripButton>(form, "toolStripButtonStart");
			Stopwatch watch = Stopwatch.StartNew();
			// Application.DoEvents lets the writes that workers post to the window run while the
			// test waits. The loop ends only when Start reads "Start" again, no worker is counted,
			// and every row of every zone has a status.
			do
			{
				Application.DoEvents();
				Thread.Sleep(20);
				Assert.True(watch.Elapsed.TotalSeconds < 30, "the run did not end");
			}
			while (start.Text != "Start" || Form1.workinThreadCount != 0 || form.mainDic.Values.Any(zone => zone.Values.Any(d => d.Row.Cells[1].Value == null)));
			// Checked only after the run has ended, so every write of the run is counted.
			Assert.Equal(0, writesOffTheWindowsThread);
		}

		[Fact]
		public void StartChecksEachNameAndFillsItsRow()
		{
			Form1 form = PointedAtStandIn();
			form.AddDomain("taken.com");
			form.AddDomain("free-name.com");

			Ui.Call(form, "OnStartClick");
			WaitForRun(form);

			DataGridViewCellCollection taken = form.mainDic["com"]["taken.com"].Row.Cells;
			Assert.Equal("Registered", taken[1].Value);
			Assert.Equal("whois.registrar.example", taken[2].Value);
			Assert.Equal(new DateTime(2001, 5, 20), taken[3].Value);
			Assert.Equal(new DateTime(2030, 5, 20), taken[4].Value);
			Assert.Equal(new DateTime(2024, 1, 10), taken[5].Value);
			// Days left and age depend on today's date, so they are compared with the form's own
			// calculation rather than with fixed numbers.
			Assert.Equal(form.CalculateDaysLeft(new DateTime(2030, 5, 20)), taken[6].Value);
			Assert.Equal(form.CalculateAge(new DateTime(2001, 5, 20)), taken[7].Value);
			Assert.Equal("Available", form.mainDic["com"]["free-name.com"].Row.Cells[1].Value);
			Assert.Equal("Done", Ui.Get<ToolStripStatusLabel>(form, "toolStripStatusLabel").Text);
		}

		[Fact]
		public void AZonePauseFromSettingsChecksItsNamesOneAtATime()
		{
			Form1 form = PointedAtStandIn();
			form.AddDomain("taken.com");
			form.AddDomain("free-name.com");
			Settings settings = Ui.Get<Settings>(form, "dlgSettings");
			Ui.Run(() => Ui.Call(form, "OnSettingsClick"), dialog =>
			{
				// ".COM" is stored as "com", and removing index 1 drops "net". That leaves the
				// single entry "com - 1 s".
				foreach (string zone in new[] { ".COM", "net" })
				{
					Ui.Get<TextBox>(dialog, "textBoxZone").Text = zone;
					Ui.Get<NumericUpDown>(dialog, "numericUpDownTimeOut").Value = 1;
					Ui.Click(dialog, "buttonAddZone");
				}
				ListBox zones = Ui.Get<ListBox>(dialog, "listBoxZones");
				zones.SelectedIndex = 1;
				Ui.Click(dialog, "buttonRemoveZone");
				Assert.Equal(new object[] { "com - 1 s" }, zones.Items.Cast<object>());
				dialog.DialogResult = DialogResult.OK;
			});
			// The pause must still be in the form's own settings object after the dialog closes.
			Assert.Equal(1, (int)settings.dictTimeOutZones["com"]);

			Stopwatch watch = Stopwatch.StartNew();
			Ui.Call(form, "OnStartClick");
			WaitForRun(form);

			// Two com names are checked one at a time with a 1-second pause between them, so the
			// run cannot take less than a second.
			Assert.True(watch.Elapsed.TotalSeconds >= 1);
			Assert.Equal("Registered", form.mainDic["com"]["taken.com"].Row.Cells[1].Value);
			Assert.Equal("Available", form.mainDic["com"]["free-name.com"].Row.Cells[1].Value);
		}

		[Fact]
		public void TheRunIsDoneOnlyOnceEveryZoneIsChecked()
		{
			Form1 form = PointedAtStandIn();
			ListView servers = Ui.Get<DlgServers>(form, "dlgServers").listViewServers;
			// Zones of twenty threads each: the dispatcher waits while more than twenty work.
			foreach (string zone in Enumerable.Range(0, 40).Select(i => "z" + (char)('a' + i / 26) + (char)('a' + i % 26)))
			{
				// The zone names run from "zaa" to "zbn"; for example, i = 27 gives 'a' + 1 and
				// 'a' + 1, which is "zbb". Each zone gets its own group, one server on localhost
				// using the .COM parser, and one free name.
				servers.Items.Add(new ListViewItem(new[] { "localhost", ".COM" }, servers.Groups.Add(zone, zone)));
				form.AddDomain("free-name." + zone);
			}
			Ui.Get<Settings>(form, "dlgSettings").numericUpDownThreadsPerZone.Value = 20;
			ToolStripButton start = Ui.Get<ToolStripButton>(form, "toolStripButtonStart");

			// The window is held a moment: the threads started meanwhile wait for it, still counted.
			Ui.Run(() => Ui.Call(form, "OnStartClick"), Ui.Answer(DialogResult.No));
			// Sleeping without pumping messages is what holds the window. Workers that write to it
			// stay blocked until the loop below calls DoEvents.
			Thread.Sleep(300);
			Stopwatch watch = Stopwatch.StartNew();
			// Pumps only until Start reads "Start", for at most 30 seconds, so the statuses are
			// sampled at the moment the program reports the run done.
			while (start.Text != "Start" && watch.Elapsed.TotalSeconds < 30)
			{
				Application.DoEvents();
				Thread.Sleep(20);
			}

			object[] statusAtDone = form.mainDic.Values.SelectMany(zone => zone.Values).Select(domain => domain.Row.Cells[1].Value).ToArray();
			// Lets any remaining work finish and checks that no write came from a thread other
			// than the window's.
			WaitForRun(form);

			// A null status here means the run was reported done while some zone was still
			// unchecked.
			Assert.DoesNotContain(null, statusAtDone);
		}

		[Fact]
		public void AShortDomainWhoseFullQueryFailsShowsTheErrorAndTheRunEnds()
		{
			// A whois server on another loopback address of this machine answers the first query
			// with a short-domain reply and then stops listening, so the "=" query is refused.
			TcpListener server = new TcpListener(IPAddress.Parse("127.0.0.2"), 43);
			server.Start();
			new Thread(() =>
			{
				using (TcpClient client = server.AcceptTcpClient())
				{
					// Stop is called before the reply is written, so the listener is already
					// closed by the time the program acts on the reply.
					server.Stop();
					NetworkStream stream = client.GetStream();
					// Reads and discards the query line before replying.
					new StreamReader(stream).ReadLine();
					byte[] reply = Encoding.ASCII.GetBytes("Look them up with \"=xxx\" to receive a full display for each record.\r\n");
					stream.Write(reply, 0, reply.Length);
				}
			}).Start();
			Form1 form = PointedAtStandIn();
			// Overrides the localhost server set by the helper, so this zone's queries go to
			// 127.0.0.2.
			Ui.Get<DlgServers>(form, "dlgServers").listViewServers.Groups["com"].Items[0].Text = "127.0.0.2";
			form.AddDomain("short.com");

			Ui.Call(form, "OnStartClick");
			WaitForRun(form);

			DataGridViewCell status = form.mainDic["com"]["short.com"].Row.Cells[1];
			// The connection error text goes into the status cell, shown in red.
			Assert.Contains("refused", (string)status.Value, StringComparison.OrdinalIgnoreCase);
			Assert.Equal(Color.Red, status.Style.ForeColor);
		}

		[Fact]
		public void AnUnregisteredCopyChecksNoRowPastIndexTwenty()
		{
			Form1 form = PointedAtStandIn();
			for (int i = 0; i < 22; i++)
				form.AddDomain("name" + i + ".com");

			Ui.Run(() => Ui.Call(form, "OnStartClick"), Ui.Answer(DialogResult.No));
			WaitForRun(form);

			// With 22 names, name20.com at index 20 is the last one checked. name21.com at index
			// 21 gets the demo status instead, and the message box shown on Start is answered No.
			Assert.Equal("Available", form.mainDic["com"]["name20.com"].Row.Cells[1].Value);
			Assert.Equal("Demo version limited", form.mainDic["com"]["name21.com"].Row.Cells[1].Value);
		}

		[Fact]
		public void ClosingTheProgramStopsItsCheckAndLeavesTheWorkersNoWindowToWriteTo()
		{
			string path = Ui.TempFile(".bwp");
			Form1 saved = new Form1 { fileName = path };
			foreach (string name in new[] { "taken.com", "mid1.com", "mid2.com", "mid3.com", "mid4.com" })
				saved.AddDomain(name);
			// The project is saved so that Program.Main can open it from its argument.
			saved.SaveFile(path);

			Domain next = null;
			Ui.Run(() => Program.Main(new[] { path }), form =>
			{
				// mid1.com is the second com name and would be reached only after the 1-second
				// pause that follows taken.com.
				next = ((Form1)form).mainDic["com"]["mid1.com"];
				Ui.Get<DlgServers>(form, "dlgServers").listViewServers.Groups["com"].Items[0].Text = "localhost";
				// A 1-second pause makes the worker sleep after its first name, so the window
				// closes while the worker is asleep.
				Ui.Get<Settings>(form, "dlgSettings").dictTimeOutZones["com"] = 1;
				Ui.Call(form, "OnStartClick");
				// Waits up to 5 seconds, pumping messages, for bChanged to turn true, and only
				// then closes the window.
				Assert.True(SpinWait.SpinUntil(() => { Application.DoEvents(); return Ui.Get<bool>(form, "bChanged"); }, 5000));
				form.Close();
			}, Ui.Answer(DialogResult.No));

			// The zone's worker wakes from its pause after the window is gone: it checks no further
			// name, and its last write to the window is skipped.
			Assert.True(SpinWait.SpinUntil(() => Form1.workinThreadCount == 0, 2500));
			// The wait above allows 2.5 seconds, more than the pause. A null status then shows
			// that mid1.com was never checked.
			Assert.Null(next.Row.Cells[1].Value);
		}
	}
}
