using System.Windows.Forms;
using Xunit;

namespace BulkDomainWhois.Tests
{
	[Collection("Program")]
	public class StartTests
	{
		[Fact]
		public void ProgramOpensTheProjectGivenAsItsArgument()
		{
			string path = Ui.TempFile(".bwp");
			Form1 saved = Replies.CheckedTable();
			saved.fileName = path;
			saved.SaveFile(path);

			Ui.Run(() => Program.Main(new[] { path }), form =>
			{
				Form1 shown = (Form1)form;
				Assert.Equal(path, shown.fileName);
				Assert.Equal(Globals.AppName + " - " + path, shown.Text);
				Assert.Equal(new[] { "free.com", "taken.com" }, shown.mainDic["com"].Keys);
				form.Close();
			});
		}
	}
}
