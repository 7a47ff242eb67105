using System;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;

namespace BulkDomainWhois
{
	/// <summary>The program's view of its licence, as the licensing library reports it.</summary>
	public static class Protection
	{
		private const string KeyPath = @"Software\BulkDomainWhois";

		/// <summary>True only when the licensing library reports a valid state.</summary>
		public static unsafe bool Registered
		{
			get { return LicenseCore.IsStateValid(LicenseCore.GetState()); }
		}

		/// <summary>An ID of this machine, the same on every start.</summary>
		public static string SystemID
		{
			get
			{
				using (MD5 md5 = MD5.Create())
				{
					byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName + Environment.OSVersion.Platform));
					return BitConverter.ToString(hash, 0, 8);
				}
			}
		}

		/// <summary>The key last entered, "" when none.</summary>
		public static string RegKey
		{
			get
			{
				using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KeyPath))
					return (string)key.GetValue("RegKey", "");
			}
			set
			{
				using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KeyPath))
					key.SetValue("RegKey", value);
			}
		}
	}
}
