/*
 * Saves a table to a temporary project file, starts the program with that path as its argument,
 * and checks the opened window's file name, title and "com" entries before closing it. Afterwards
 * every non-public Form field of that window must be disposed.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace BulkDomainWhois.Tests
{
	[Collection("Program")]
	public class StartTests
	{
		[Fact]
		public void ProgramOpensTheProjectGivenAsItsArgumentAndLetsItsDialogsGoWhenClosed()
		{
			string path = Ui.TempFile(".bwp");
			Form1 saved = Replies.CheckedTable();
			saved.fileName = path;
			saved.SaveFile(path);

			Form1 shown = null;
			// The single step gets the main window because Ui.Run answers visible Form1 windows as
			// well as modal dialogs.
			Ui.Run(() => Program.Main(new[] { path }), form =>
			{
				shown = (Form1)form;
				Assert.Equal(path, shown.fileName);
				Assert.Equal(Globals.AppName + " - " + path, shown.Text);
				Assert.Equal(new[] { "free.com", "taken.com" }, shown.mainDic["com"].Keys);
				form.Close();
			});

			// Closing the window lets every dialog go while the program still runs.
			Assert.All(typeof(Form1).GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(field => typeof(Form).IsAssignableFrom(field.FieldType)),
				field => Assert.True(((Form)field.GetValue(shown)).IsDisposed, field.Name));
		}
	}
}
