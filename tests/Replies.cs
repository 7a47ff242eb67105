using System.Collections.Generic;

namespace BulkDomainWhois.Tests
{
	/// <summary>Whois replies as the registries' servers give them, and a table checked with them.</summary>
	static class Replies
	{
		public const string Registered =
			"   Domain Name: TAKEN.COM\r\n" +
			"   Registrar WHOIS Server: whois.registrar.example\r\n" +
			"   Updated Date: 2024-01-10T00:00:00Z\r\n" +
			"   Creation Date: 2001-05-20T00:00:00Z\r\n" +
			"   Registry Expiry Date: 2030-05-20T00:00:00Z\r\n";

		public const string Free = "No match for \"FREE.COM\".\r\n";

		public static Parser Com
		{
			get { return Parser.LoadParsers()[".COM"]; }
		}

		/// <summary>A main window whose table holds free.com, checked Available, and taken.com,
		/// checked Registered with its dates.</summary>
		public static Form1 CheckedTable()
		{
			Form1 form = new Form1();
			form.AddDomain("free.com");
			form.AddDomain("taken.com");
			Dictionary<string, Domain> com = form.mainDic["com"];
			form.ProcessResults(com["free.com"], Free, Com);
			form.ProcessResults(com["taken.com"], Registered, Com);
			return form;
		}
	}
}
