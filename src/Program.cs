using System;
using System.Windows.Forms;

namespace BulkDomainWhois
{
	public static class Program
	{
		/// <summary>
		/// Starts the main window. A first argument is a project file, which the window opens
		/// when it loads.
		/// </summary>
		[STAThread]
		public static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			if (args.Length > 0)
				Form1.ShellOpenFileName = args[0];
			Application.Run(new Form1());
		}
	}
}
