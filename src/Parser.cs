using System;
using System.IO;
using System.Globalization;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using System.Windows.Forms;

namespace BulkDomainWhois
{
	/// <summary>Single whois server parser</summary>
	public class Parser
	{
		#region Private fields
		/// <summary>Name of the whois server (for example, whois.nic.it)</summary>
		private string name = null;

		/// <summary>Domain registered response regual expression</summary>
		private Regex rRegistrated = null;

		/// <summary>Domain available response regual expression</summary>
		private Regex rAvailable = null;

		/// <summary>Whois server regual expression</summary>
		private Regex rWhoisServer = null;

		/// <summary>Whois server regexp group index</summary>
		private int iWhoisServerGroup = 0;

		/// <summary>Domain creation date regual expression</summary>
		private Regex rCreationDate = null;

		/// <summary>Domain creation date regexp group index</summary>
		private int iCreationDateGroup = 0;

		/// <summary>Creation date format</summary>
		private string fCreationDate = null;

		/// <summary>Domain updated date regual expression</summary>
		private Regex rUpdatedDate = null;

		/// <summary>Domain updated date regexp group index</summary>
		private int iUpdatedDateGroup = 0;

		/// <summary>Update date format</summary>
		private string fUpdatedDate = null;

		/// <summary>Domain expiration date regual expression</summary>
		private Regex rExpirationDate = null;

		/// <summary>Domain expiration date regexp group index</summary>
		private int iExpirationDateGroup = 0;

		/// <summary>Expiration date format</summary>
		private string fExpirationDate = null;
		#endregion // Private fields

		/// <summary>Load parsers descriptions</summary>
		/// <returns>Returns dictionary of parsers. Key is a whois server name, value is a parser for this server.</returns>
    public static Dictionary<string, Parser> LoadParsers()
		{
			Dictionary<string, Parser> parsers = null;

			FileStream fs = null;
			BinaryReader br = null;

			Parser curParser = null;
			string tempStr = null;

			parsers = new Dictionary<string, Parser>();

			// The file must sit beside the executable; FileMode.Open throws if it is absent, and
			// no parser is loaded.
			fs = new FileStream(Path.GetDirectoryName(Application.ExecutablePath) + @"\parsers.bdwp", FileMode.Open);
			br = new BinaryReader(fs);

			// File layout: an Int32 record count, then per record the server name and fields read
			// in this exact order; reordering any read desynchronises every later record.
			int parsersCount = br.ReadInt32();
			for (int i = 0; i < parsersCount; i++)
			{
				curParser = new Parser();
				// BinaryReader.ReadString expects a length-prefixed string, so the file must be
				// written with the matching BinaryWriter format.
				curParser.name = br.ReadString();

				tempStr = br.ReadString();
				// The literal "0" marks an absent pattern and leaves the field null, so a real
				// pattern consisting of just "0" cannot be stored.
				if (tempStr != "0") curParser.rRegistrated = new Regex(tempStr, RegexOptions.IgnoreCase);
				tempStr = br.ReadString();
				if (tempStr != "0") curParser.rAvailable = new Regex(tempStr, RegexOptions.IgnoreCase);

				tempStr = br.ReadString();
				if (tempStr != "0") curParser.rWhoisServer = new Regex(tempStr, RegexOptions.IgnoreCase);
				// The group index is always read, even when the pattern was "0", because each
				// record keeps a fixed shape.
				curParser.iWhoisServerGroup = br.ReadInt32();

				tempStr = br.ReadString();
				if (tempStr != "0") curParser.rCreationDate = new Regex(tempStr, RegexOptions.IgnoreCase);
				curParser.iCreationDateGroup = br.ReadInt32();
				tempStr = br.ReadString();
				if (tempStr != "0") curParser.fCreationDate = tempStr;

				tempStr = br.ReadString();
				if (tempStr != "0") curParser.rUpdatedDate = new Regex(tempStr, RegexOptions.IgnoreCase);
				curParser.iUpdatedDateGroup = br.ReadInt32();
				tempStr = br.ReadString();
				if (tempStr != "0") curParser.fUpdatedDate = tempStr;

				tempStr = br.ReadString();
				if (tempStr != "0") curParser.rExpirationDate = new Regex(tempStr, RegexOptions.IgnoreCase);
				curParser.iExpirationDateGroup = br.ReadInt32();
				tempStr = br.ReadString();
				if (tempStr != "0") curParser.fExpirationDate = tempStr;

				// Dictionary.Add throws on a duplicate server name, so each name must appear only
				// once in the file.
				parsers.Add(curParser.name, curParser);
			}

			// Only the stream is closed; an exception while reading skips this line and leaves the
			// file open.
			fs.Close();

			return parsers;
		}

		#region Read a whois reply

		/// <summary>Status of a whois reply: "Reserved", "Available", "Registered", or
		/// "Not recognized" when none of them fits.</summary>
		public string GetStatus(string result)
		{
			if (IsReserved(result))
				return "Reserved";
			if (IsAvailable(result))
				return "Available";
			if (IsRegistered(result))
				return "Registered";
			return "Not recognized";
		}

		public bool IsAvailable(string result)
		{
			return rAvailable != null && rAvailable.IsMatch(result);
		}

		public bool IsRegistered(string result)
		{
			return rRegistrated != null && rRegistrated.IsMatch(result);
		}

		/// <summary>The whois server named in the reply, or null.</summary>
		public string GetWhoisServer(string result)
		{
			return GetGroup(rWhoisServer, iWhoisServerGroup, result);
		}

		public DateTime? GetCreationDate(string result)
		{
			return GetDate(rCreationDate, iCreationDateGroup, fCreationDate, result);
		}

		public DateTime? GetUpdatedDate(string result)
		{
			return GetDate(rUpdatedDate, iUpdatedDateGroup, fUpdatedDate, result);
		}

		public DateTime? GetExpirationDate(string result)
		{
			return GetDate(rExpirationDate, iExpirationDateGroup, fExpirationDate, result);
		}

		/// <summary>The pattern's group in the reply, or null when the pattern is absent or does
		/// not match.</summary>
		private static string GetGroup(Regex regex, int group, string result)
		{
			if (regex == null)
				return null;
			Match match = regex.Match(result);
			return match.Success ? match.Groups[group].Value.Trim() : null;
		}

		/// <summary>The date in the pattern's group, read with the stored format when there is
		/// one, else by a plain parse; null when there is none or it does not read.</summary>
		private static DateTime? GetDate(Regex regex, int group, string format, string result)
		{
			string text = GetGroup(regex, group, result);
			DateTime date;
			if (text == null)
				return null;
			if (format != null
				? DateTime.TryParseExact(text, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out date)
				: DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
				return date;
			return null;
		}
		#endregion // Read a whois reply

		#region Identify the reserved names

		/// <summary>Does domain match the "short domain" condition</summary>
		/// <param name="result">Whois result</param>
		/// <returns>True, if whois result match the "short domain" condition.</returns>
    public static bool IsShortDomain(string result)
		{
			if (string.IsNullOrEmpty(result))
        return false;

			// Matching is an ordinal, case-sensitive substring test, so the wording must match the
			// server's reply exactly.
			if (result.Contains("to receive a full display for each record"))
        return true;
		else return false;
		}

		/// <summary>Does domain match the "reserved to registry" condition</summary>
		/// <param name="result">Whois result</param>
		/// <returns>True, if whois result match the "reserved to registry" condition.</returns>
    public static bool IsReserved(string result)
		{
			if (string.IsNullOrEmpty(result))
        return false;

			// Each phrase is a case-sensitive substring; any one match is enough, so their order
			// only affects which check returns first.
			if (result.Contains("Name Collision Reservation From ICANN"))
        return true;
			if (result.Contains("The domain is reserved by the Registry"))
				return true;
			if (result.Contains("This name is reserved by the"))
				return true;
			if (result.Contains("This domain is not available for registration. It has been reserved"))
				return true;
			if (result.Contains("This name is not available for registration"))
				return true;
			if (result.Contains("ICANN Reserved Name and is not available for registration"))
				return true;
			if (result.Contains("refused or reserved at the Dot TK Registry"))
				return true;
			// The trailing space is part of the phrase being matched.
			if (result.Contains("has been reserved by "))
				return true;
			
			return false;
		}
		#endregion // Identify the reserved names
	}
}
