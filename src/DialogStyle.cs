using System.Drawing;
using System.Windows.Forms;

namespace BulkDomainWhois
{
	/// <summary>The look that the program's dialogs share, and the buttons that close them.</summary>
	internal static class DialogStyle
	{
		/// <summary>A button at the bottom right that closes the dialog with the result.</summary>
		public static Button Button(string text, DialogResult result, int x, int y)
		{
			Button button = new Button();
			button.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			button.DialogResult = result;
			button.Location = new Point(x, y);
			button.Size = new Size(83, 25);
			button.Text = text;
			button.UseVisualStyleBackColor = true;
			return button;
		}

		/// <summary>An Azure dialog, centred on its parent and kept out of the taskbar, whose
		/// Enter and Escape keys press the given buttons.</summary>
		public static void Apply(Form form, IButtonControl accept, IButtonControl cancel)
		{
			form.AcceptButton = accept;
			form.BackColor = Color.Azure;
			form.CancelButton = cancel;
			form.MinimizeBox = false;
			form.ShowInTaskbar = false;
			form.StartPosition = FormStartPosition.CenterParent;
		}
	}
}
