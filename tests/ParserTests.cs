/*
 * Checks the parsers loaded from the program's parser file. It tests reading dates in a parser's
 * own format or by a plain parse, and how ProcessResults turns a reply into a status and filled
 * cells. The theory runs four replies through the .COM parser into one row: registered, free,
 * reserved and unrecognized.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace BulkDomainWhois.Tests
{
	[Collection("Program")]
	public class ParserTests
	{
		[Fact]
		public void ADateIsReadWithTheParsersFormatOrElseByAPlainParse()
		{
			Parser com = Replies.Com;
			Parser org = Parser.LoadParsers()[".ORG"];
			const string otherLayout = "Domain Name: X.COM\r\nCreation Date: 2001-05-20\r\n";

			Assert.Equal(new DateTime(2001, 5, 20), com.GetCreationDate(Replies.Registered));
			Assert.Equal(new DateTime(2024, 1, 10), com.GetUpdatedDate(Replies.Registered));
			Assert.Equal(new DateTime(2030, 5, 20), com.GetExpirationDate(Replies.Registered));
			// The plain date 2001-05-20 gives null with the .COM parser, while the .ORG parser
			// still reads it. The .ORG parser finds no expiry date because the reply holds none.
			Assert.Null(com.GetCreationDate(otherLayout));
			Assert.Equal(new DateTime(2001, 5, 20), org.GetCreationDate(otherLayout));
			Assert.Null(org.GetExpirationDate(otherLayout));
			Assert.Null(com.GetWhoisServer(Replies.Free));
		}

		[Theory]
		[InlineData(Replies.Registered, "Registered", "whois.registrar.example")]
		[InlineData(Replies.Free, "Available", null)]
		[InlineData("Domain Name: TAKEN.COM\r\nThe domain is reserved by the Registry\r\n", "Reserved", null)]
		[InlineData("Server busy, try later\r\n", "Not recognized", null)]
		public void ProcessResultsWritesTheStatusAndWhatTheReplyHolds(string reply, string status, string server)
		{
			Form1 form = new Form1();
			form.AddDomain("taken.com");
			Domain domain = form.mainDic["com"]["taken.com"];

			form.ProcessResults(domain, reply, Replies.Com);

			DataGridViewCellCollection cells = domain.Row.Cells;
			Assert.Equal(status, cells[1].Value);
			Assert.Equal(server, cells[2].Value);
			// Only a Registered reply fills the dates, days left and age. In every other case
			// those cells stay empty.
			Assert.Equal(status == "Registered", cells[3].Value is DateTime && cells[6].Value is int && cells[7].Value is int);
			Assert.Equal(status == "Registered", cells[4].Value != null && cells[5].Value != null);
		}
	}
}
