/*
 * Checks how an unregistered copy behaves. Every key typed in the registration dialog is refused
 * with a message, and the Register button stays shown. A single Add takes only the first twenty
 * names.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace BulkDomainWhois.Tests
{
	[Collection("Program")]
	public class RegistrationTests
	{
		[Fact]
		public void AKeyIsRefusedAndTheCopyStaysUnregistered()
		{
			Form1 form = new Form1();
			Ui.Run(() => Ui.Call(form, "OnClickRegistration"),
				dialog =>
				{
					Assert.Equal(Protection.SystemID, Ui.Get<TextBox>(dialog, "textBoxSystemId").Text);
					foreach (string key in new[] { "", "ABC-123" })
					{
						Ui.Get<TextBox>(dialog, "textBoxKey").Text = key;
						Ui.Click(dialog, "buttonRegister");
					}
					dialog.DialogResult = DialogResult.Cancel;
				},
				Ui.Answer(DialogResult.OK), Ui.Answer(DialogResult.OK));

			Assert.Equal(new[] { "The registration key is not valid.", "The registration key is not valid." }, Ui.Messages);
			Assert.False(Protection.Registered);
			Assert.True(Ui.Get<ToolStripButton>(form, "toolStripButtonRegistration").Available);
			About about = new About();
			// The About box still shows the last key typed, ABC-123, even though it was refused.
			Assert.Equal("ABC-123", Ui.Get<Label>(about, "labelRegKey").Text);
			Assert.Equal(Globals.Version, Ui.Get<Label>(about, "labelVersion").Text);
		}

		[Fact]
		public void AnUnregisteredCopyTakesTwentyNamesFromOneAdd()
		{
			Form1 form = new Form1();
			Ui.Run(() => Ui.Call(form, "OnClickAdd"),
				dialog =>
				{
					((DlgAddDomains)dialog).textBoxAddDomains.Lines = Enumerable.Range(1, 25).Select(i => "name" + i + ".com").ToArray();
					dialog.DialogResult = DialogResult.OK;
				},
				Ui.Answer(DialogResult.No));

			Assert.StartsWith("In the demo version you can add only 20 domain names.", Ui.Messages[0]);
			// Of the 25 names, name1 to name20 are kept. The message reporting the limit is
			// answered No.
			Assert.Equal(20, form.mainDic["com"].Count);
			Assert.Equal("name20.com", form.mainDic["com"].Keys.Last());
		}
	}
}
