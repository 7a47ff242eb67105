using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace BulkDomainWhois
{
	public static class Globals
	{
		public const string AppName = "Bulk Domain Whois";

		public const string Version = "1.0.1";

		/// <summary>Folder of the executable, where the servers DB, parsers and backups live.</summary>
		public static string GetAppPath()
		{
			return Path.GetDirectoryName(Application.ExecutablePath);
		}

		/// <summary>Makes .bwp project files open with this program, for the current user.</summary>
		public static void SetBWPToRegistry()
		{
			using (RegistryKey ext = Registry.CurrentUser.CreateSubKey(@"Software\Classes\.bwp"))
				ext.SetValue("", "BulkDomainWhois.Project");
			using (RegistryKey command = Registry.CurrentUser.CreateSubKey(@"Software\Classes\BulkDomainWhois.Project\shell\open\command"))
				command.SetValue("", "\"" + Application.ExecutablePath + "\" \"%1\"");
		}
	}
}
