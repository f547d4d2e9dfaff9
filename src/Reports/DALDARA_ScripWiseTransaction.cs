/*
 * Builds and runs filtered report queries over a transaction date range and returns the rows as a
 * DataTable, using the connection handling, query execution and error formatting inherited from
 * DALDARA_Connection. Each public call first stores the connection credentials on the instance and
 * checks firm access through FirmAccessChecker.Authorize. It then assembles the query text from
 * stored fragments with SharedInstanceHolder90.Append and runs it with ExecuteQuery. After each
 * query the shared ref error message is inspected, and any failure or exception yields a new empty
 * DataTable instead of null. The longer overload runs two queries in sequence, and the first
 * supplies a holding date that the second embeds; the shorter overload runs one query with no
 * scrip filters.
 */
using System;
using System.Data;
using sydaRio.Class.Utility;
using Support;
#pragma warning disable CS1591
namespace sydaRio.Class.Reports
{
	/// <summary>
	/// Sealed, so the two overloads below are all this class adds on top of the inherited
	/// connection members. The constructor does no setup, so credentials arrive with each call.
	/// </summary>
	public sealed class DALDARA_ScripWiseTransaction : DALDARA_Connection
	{
		public DALDARA_ScripWiseTransaction()
		{
		}

		/// <summary>
		/// Returns rows for the date range, narrowed by the optional branch, family, group and
		/// scrip arguments, and AllHolding decides whether an extra restricting block is added. It
		/// needs two round trips because the main query can only be built once the first query has
		/// produced the date formatted into its holding section. Null and empty filter strings are
		/// treated alike and leave their condition out. An empty table is returned on every
		/// failure, so callers must read the error message rather than rely on the row count.
		/// </summary>
		public DataTable ScripWiseTransaction(string UserName, string Password, string DataString, DateTime FromTransactionDate, DateTime ToTransactionDate, string BranchCode, string FromFamilyCode, string ToFamilyCode, string GroupCode, string UDSISINCode, string FromISINName, string ToISINName, string FromISINCode, string ToISINCode, bool AllHolding, int FirmNumber, string FiredFrom, ref string ScripWiseTransaction_ErrorMessage)
		{
			try
			{
				// Credentials are stored on the instance before authorization, so both the access
				// check and the queries below run after this call's settings are in place.
				this.OraUserName = UserName;
				this.OraPassword = Password;
				this.OraDataString = DataString;
				DataTable result = new DataTable();
				string query = string.Empty;
				// Authorize receives the error message by ref and may fill it; on refusal an empty
				// table is returned before any query text is built.
				if (!FirmAccessChecker.Authorize(this, FiredFrom, FirmNumber, ref ScripWiseTransaction_ErrorMessage))
				{
					return new DataTable();
				}
				query = "";
				// The first query is short: one fixed fragment, the firm number and a clause built
				// from FromTransactionDate.
				query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(329549));
				// The firm number is joined by plain concatenation rather than through Append; for
				// example, firm 7 puts the character 7 directly after the stored fragment.
				query = query + EmbeddedStringReader.ReadString(43976) + FirmNumber.ToString();
				// string.Format without a provider renders the date in the current culture, so the
				// date text depends on both the stored template's specifier and the machine's
				// culture settings.
				query = SharedInstanceHolder90.Append(query, string.Format(EmbeddedStringReader.ReadString(329672), (object)FromTransactionDate));
				result = ExecuteQuery(query, ref ScripWiseTransaction_ErrorMessage);
				// Success is read from the error message: a slice of it, with start and length
				// taken from stored integers, is compared with a stored marker, ignoring case when
				// the third stored integer is nonzero. Any difference aborts with an empty table,
				// and a message shorter than the slice makes Substring throw, which the catch
				// below handles.
				if (string.Compare(ScripWiseTransaction_ErrorMessage.Substring(EmbeddedBlobReader.ReadInt(10016), EmbeddedBlobReader.ReadInt(10020)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(10024) != 0) != 0)
				{
					return new DataTable();
				}
				DateTime holdingDate;
				// A database null in this column falls back to FromTransactionDate; otherwise the
				// stored DateTime is used. A result with too few rows throws here and ends in the
				// catch.
				if (result.Rows[EmbeddedBlobReader.ReadInt(10028)][EmbeddedStringReader.ReadString(329755)] == DBNull.Value)
				{
					holdingDate = FromTransactionDate;
				}
				else
				{
					holdingDate = result.Rows[EmbeddedBlobReader.ReadInt(10036)].Field<DateTime>(EmbeddedStringReader.ReadString(329755));
				}
				// The main query is rebuilt from empty, and the fragments below are appended in a
				// fixed order, so moving any of them changes the resulting text.
				query = "";
				query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(329772));
				query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(329960));
				query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(330055));
				query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(330367));
				query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(330611));
				query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(330632));
				query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(330751));
				query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(330921));
				query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(331014));
				query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(331222));
				query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(331315));
				query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(331426));
				query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(331535));
				query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(331713));
				query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(331891));
				query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(332069));
				query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(332247));
				query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(332433));
				query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(332619));
				query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(332833));
				// The firm number is again joined by concatenation, followed by the clauses for
				// FromTransactionDate and ToTransactionDate.
				query = query + EmbeddedStringReader.ReadString(43976) + FirmNumber.ToString();
				query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(332900));
				query = SharedInstanceHolder90.Append(query, string.Format(EmbeddedStringReader.ReadString(150896), (object)FromTransactionDate));
				query = SharedInstanceHolder90.Append(query, string.Format(EmbeddedStringReader.ReadString(150989), (object)ToTransactionDate));
				query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(82088));
				query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(328913));
				query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(329008));
				query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(329101));
				// A different stored fragment comes before this firm number than before the two
				// earlier ones.
				query = query + EmbeddedStringReader.ReadString(332961) + FirmNumber.ToString();
				// CombinedText is an inherited member, not a parameter. When it has text, one
				// stored substring in it is replaced with another before it is formatted in, and
				// this filter appears only in this section, not in the holding section.
				if (!string.IsNullOrEmpty(CombinedText))
				{
					query = SharedInstanceHolder90.Append(query, string.Format(EmbeddedStringReader.ReadString(72369), CombinedText.Replace(EmbeddedStringReader.ReadString(72392), EmbeddedStringReader.ReadString(83910))));
				}
				// Each optional filter is added only when its argument has text. The From and To
				// family codes are checked independently, so either can be given alone.
				if (!string.IsNullOrEmpty(BranchCode))
				{
					query = SharedInstanceHolder90.Append(query, string.Format(EmbeddedStringReader.ReadString(329194), BranchCode));
				}
				if (!string.IsNullOrEmpty(FromFamilyCode))
				{
					query = SharedInstanceHolder90.Append(query, string.Format(EmbeddedStringReader.ReadString(329271), FromFamilyCode));
				}
				if (!string.IsNullOrEmpty(ToFamilyCode))
				{
					query = SharedInstanceHolder90.Append(query, string.Format(EmbeddedStringReader.ReadString(329350), ToFamilyCode));
				}
				if (!string.IsNullOrEmpty(GroupCode))
				{
					query = SharedInstanceHolder90.Append(query, string.Format(EmbeddedStringReader.ReadString(329429), GroupCode));
				}
				// This fragment follows the branch, family and group filters in each section that
				// has them.
				query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(83009));
				if (!string.IsNullOrEmpty(UDSISINCode))
				{
					query = SharedInstanceHolder90.Append(query, string.Format(EmbeddedStringReader.ReadString(327991), UDSISINCode));
				}
				if (!string.IsNullOrEmpty(FromISINCode))
				{
					query = SharedInstanceHolder90.Append(query, string.Format(EmbeddedStringReader.ReadString(328066), FromISINCode));
				}
				if (!string.IsNullOrEmpty(ToISINCode))
				{
					query = SharedInstanceHolder90.Append(query, string.Format(EmbeddedStringReader.ReadString(328141), ToISINCode));
				}
				// Scrip names pass through a stored replacement and then
				// InstanceHolder006.Normalize before formatting, while scrip codes are inserted
				// exactly as given.
				if (!string.IsNullOrEmpty(FromISINName))
				{
					query = SharedInstanceHolder90.Append(query, string.Format(EmbeddedStringReader.ReadString(333026), InstanceHolder006.Normalize(FromISINName.Replace(EmbeddedStringReader.ReadString(23720), EmbeddedStringReader.ReadString(1980)))));
				}
				if (!string.IsNullOrEmpty(ToISINName))
				{
					query = SharedInstanceHolder90.Append(query, string.Format(EmbeddedStringReader.ReadString(333190), InstanceHolder006.Normalize(ToISINName.Replace(EmbeddedStringReader.ReadString(23720), EmbeddedStringReader.ReadString(1980)))));
				}
				// The holding section starts here. It reuses the run of fragments from the
				// transaction section, but its only date argument is holdingDate instead of the
				// range.
				query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(47160));
				query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(333354));
				query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(333465));
				query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(333623));
				query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(333765));
				query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(331535));
				query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(331713));
				query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(331891));
				query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(332069));
				query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(332247));
				query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(332433));
				query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(333945));
				query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(81683));
				query = query + EmbeddedStringReader.ReadString(43976) + FirmNumber.ToString();
				// holdingDate comes from the first query; when that column was null it equals
				// FromTransactionDate, so both sections then start from the same date.
				query = SharedInstanceHolder90.Append(query, string.Format(EmbeddedStringReader.ReadString(82011), (object)holdingDate));
				query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(82088));
				query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(328913));
				query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(329008));
				query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(329101));
				query = query + EmbeddedStringReader.ReadString(332961) + FirmNumber.ToString();
				// The branch, family and group filters are repeated with the same templates, so
				// the holding section is narrowed by the same values as the transaction section.
				if (!string.IsNullOrEmpty(BranchCode))
				{
					query = SharedInstanceHolder90.Append(query, string.Format(EmbeddedStringReader.ReadString(329194), BranchCode));
				}
				if (!string.IsNullOrEmpty(FromFamilyCode))
				{
					query = SharedInstanceHolder90.Append(query, string.Format(EmbeddedStringReader.ReadString(329271), FromFamilyCode));
				}
				if (!string.IsNullOrEmpty(ToFamilyCode))
				{
					query = SharedInstanceHolder90.Append(query, string.Format(EmbeddedStringReader.ReadString(329350), ToFamilyCode));
				}
				if (!string.IsNullOrEmpty(GroupCode))
				{
					query = SharedInstanceHolder90.Append(query, string.Format(EmbeddedStringReader.ReadString(329429), GroupCode));
				}
				query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(83009));
				// When AllHolding is false, a block is appended that further restricts the holding
				// section by the transaction date range and the scrip filters. When it is true the
				// block is skipped, and holdingDate is the only date argument in that section.
				if (!AllHolding)
				{
					query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(82088));
					query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(334151));
					query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(329008));
					query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(329101));
					query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(334256));
					query = query + EmbeddedStringReader.ReadString(332961) + FirmNumber.ToString();
					query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(334341));
					// This block formats the same FromTransactionDate and ToTransactionDate values
					// through its own templates, distinct from those in the transaction section.
					query = SharedInstanceHolder90.Append(query, string.Format(EmbeddedStringReader.ReadString(334422), (object)FromTransactionDate));
					query = SharedInstanceHolder90.Append(query, string.Format(EmbeddedStringReader.ReadString(334535), (object)ToTransactionDate));
					// The code filters here use separate templates, while the name filters reuse
					// the transaction section's templates.
					if (!string.IsNullOrEmpty(UDSISINCode))
					{
						query = SharedInstanceHolder90.Append(query, string.Format(EmbeddedStringReader.ReadString(334648), UDSISINCode));
					}
					if (!string.IsNullOrEmpty(FromISINCode))
					{
						query = SharedInstanceHolder90.Append(query, string.Format(EmbeddedStringReader.ReadString(334723), FromISINCode));
					}
					if (!string.IsNullOrEmpty(ToISINCode))
					{
						query = SharedInstanceHolder90.Append(query, string.Format(EmbeddedStringReader.ReadString(334798), ToISINCode));
					}
					if (!string.IsNullOrEmpty(FromISINName))
					{
						query = SharedInstanceHolder90.Append(query, string.Format(EmbeddedStringReader.ReadString(333026), InstanceHolder006.Normalize(FromISINName.Replace(EmbeddedStringReader.ReadString(23720), EmbeddedStringReader.ReadString(1980)))));
					}
					if (!string.IsNullOrEmpty(ToISINName))
					{
						query = SharedInstanceHolder90.Append(query, string.Format(EmbeddedStringReader.ReadString(333190), InstanceHolder006.Normalize(ToISINName.Replace(EmbeddedStringReader.ReadString(23720), EmbeddedStringReader.ReadString(1980)))));
					}
					query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(83009));
				}
				// These scrip filters are appended whatever AllHolding is; their code templates
				// match the transaction section, but the name templates differ.
				if (!string.IsNullOrEmpty(UDSISINCode))
				{
					query = SharedInstanceHolder90.Append(query, string.Format(EmbeddedStringReader.ReadString(327991), UDSISINCode));
				}
				if (!string.IsNullOrEmpty(FromISINCode))
				{
					query = SharedInstanceHolder90.Append(query, string.Format(EmbeddedStringReader.ReadString(328066), FromISINCode));
				}
				if (!string.IsNullOrEmpty(ToISINCode))
				{
					query = SharedInstanceHolder90.Append(query, string.Format(EmbeddedStringReader.ReadString(328141), ToISINCode));
				}
				if (!string.IsNullOrEmpty(FromISINName))
				{
					query = SharedInstanceHolder90.Append(query, string.Format(EmbeddedStringReader.ReadString(334873), InstanceHolder006.Normalize(FromISINName.Replace(EmbeddedStringReader.ReadString(23720), EmbeddedStringReader.ReadString(1980)))));
				}
				if (!string.IsNullOrEmpty(ToISINName))
				{
					query = SharedInstanceHolder90.Append(query, string.Format(EmbeddedStringReader.ReadString(335041), InstanceHolder006.Normalize(ToISINName.Replace(EmbeddedStringReader.ReadString(23720), EmbeddedStringReader.ReadString(1980)))));
				}
				// A final fragment ends the combined text before it is run.
				query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(335209));
				result = ExecuteQuery(query, ref ScripWiseTransaction_ErrorMessage);
				// This is the same success check as after the first query, but with its own stored
				// slice offsets and case flag.
				if (string.Compare(ScripWiseTransaction_ErrorMessage.Substring(EmbeddedBlobReader.ReadInt(10040), EmbeddedBlobReader.ReadInt(10044)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(10048) != 0) != 0)
				{
					return new DataTable();
				}
				// The table is named from a stored string only on success; every failure path
				// returns an unnamed empty table.
				result.TableName = EmbeddedStringReader.ReadString(335365);
				return result;
			}
			catch (Exception ex)
			{
				// Any exception, including errors from building the query, indexing rows or
				// slicing the message, becomes the error message through BuildErrorMessage, and
				// the caller gets an empty table.
				ScripWiseTransaction_ErrorMessage = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(10052), EmbeddedStringReader.ReadString(335406), EmbeddedStringReader.ReadString(335365));
				return new DataTable();
			}
		}

		/// <summary>
		/// A simpler variant with no scrip filters and no holding lookup: one query over the
		/// transaction date range for the firm, narrowed by the optional branch, family and group
		/// codes. It authorizes, builds, runs and checks in the same order of steps as the longer
		/// overload.
		/// </summary>
		public DataTable ScripWiseTransaction(string UserName, string Password, string DataString, DateTime FromTransactionDate, DateTime ToTransactionDate, string BranchCode, string FromFamilyCode, string ToFamilyCode, string GroupCode, int FirmNumber, string FiredFrom, ref string ScripWiseTransaction_ErrorMessage)
		{
			try
			{
				this.OraUserName = UserName;
				this.OraPassword = Password;
				this.OraDataString = DataString;
				DataTable result = new DataTable();
				string query = string.Empty;
				if (!FirmAccessChecker.Authorize(this, FiredFrom, FirmNumber, ref ScripWiseTransaction_ErrorMessage))
				{
					return new DataTable();
				}
				query = "";
				query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(335554));
				query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(335756));
				// A different stored fragment precedes the firm number here than in the longer
				// overload.
				query = query + EmbeddedStringReader.ReadString(11341) + FirmNumber.ToString();
				query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(332900));
				query = SharedInstanceHolder90.Append(query, string.Format(EmbeddedStringReader.ReadString(150896), (object)FromTransactionDate));
				query = SharedInstanceHolder90.Append(query, string.Format(EmbeddedStringReader.ReadString(150989), (object)ToTransactionDate));
				query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(82088));
				query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(328913));
				query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(329008));
				query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(329101));
				// CombinedText is applied before the branch, family and group filters, as in the
				// longer overload's transaction section.
				if (!string.IsNullOrEmpty(CombinedText))
				{
					query = SharedInstanceHolder90.Append(query, string.Format(EmbeddedStringReader.ReadString(72369), CombinedText.Replace(EmbeddedStringReader.ReadString(72392), EmbeddedStringReader.ReadString(83910))));
				}
				if (!string.IsNullOrEmpty(BranchCode))
				{
					query = SharedInstanceHolder90.Append(query, string.Format(EmbeddedStringReader.ReadString(329194), BranchCode));
				}
				if (!string.IsNullOrEmpty(FromFamilyCode))
				{
					query = SharedInstanceHolder90.Append(query, string.Format(EmbeddedStringReader.ReadString(329271), FromFamilyCode));
				}
				if (!string.IsNullOrEmpty(ToFamilyCode))
				{
					query = SharedInstanceHolder90.Append(query, string.Format(EmbeddedStringReader.ReadString(329350), ToFamilyCode));
				}
				if (!string.IsNullOrEmpty(GroupCode))
				{
					query = SharedInstanceHolder90.Append(query, string.Format(EmbeddedStringReader.ReadString(329429), GroupCode));
				}
				query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(83009));
				// A closing fragment specific to this overload follows the shared fragment that
				// ends the filters.
				query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(335819));
				result = ExecuteQuery(query, ref ScripWiseTransaction_ErrorMessage);
				// This success check uses this overload's own slice offsets and case flag; a
				// mismatch discards the result.
				if (string.Compare(ScripWiseTransaction_ErrorMessage.Substring(EmbeddedBlobReader.ReadInt(10056), EmbeddedBlobReader.ReadInt(10060)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(10064) != 0) != 0)
				{
					return new DataTable();
				}
				// The table gets a stored name different from the one the longer overload sets on
				// success.
				result.TableName = EmbeddedStringReader.ReadString(335868);
				return result;
			}
			catch (Exception ex)
			{
				// Exceptions go through BuildErrorMessage with this overload's own stored integer
				// but the same two stored labels as the longer overload's handler.
				ScripWiseTransaction_ErrorMessage = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(10068), EmbeddedStringReader.ReadString(335406), EmbeddedStringReader.ReadString(335365));
				return new DataTable();
			}
		}
	}
}
#pragma warning restore CS1591
