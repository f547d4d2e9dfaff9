/*
 * Builds an opening balance report for one firm and financial year in the same way as the nominee
 * register. Query text is assembled from embedded fragments and run on the inherited connection,
 * and the rows come back as a DataTable. Credentials are copied in and FirmAccessChecker must
 * authorize first. The firm and year clauses are always added, while up to five account filters
 * are added only when they have text. The status in the ref message decides whether rows or an
 * empty table are returned.
 */
using System;
using System.Data;
using sydaRio.Class.Utility;

namespace sydaRio.Class.Reports
{
	public sealed class DALDARA_OpeningBalance : sydaRio.Class.Utility.DALDARA_Connection
	{
		/// <summary>
		/// Each exit writes OpeningBalance_ErrorMessage; denial and a failed status check both
		/// return an empty table.
		/// </summary>
		public System.Data.DataTable OpeningBalance(string UserName, string Password, string DataString, int FirmNumber, string FromAccountCode, string ToAccountCode, string FromAccountName, string ToAccountName, string UDSAccountCode, string FinancialYear, string FiredFrom, ref string OpeningBalance_ErrorMessage)
		{
			System.Data.DataTable DT = new DataTable();
			try
			{
				this.OraUserName = UserName;
				this.OraPassword = Password;
				this.OraDataString = DataString;
				if (!Support.FirmAccessChecker.Authorize(this, FiredFrom, FirmNumber, ref OpeningBalance_ErrorMessage))
				{
					return new DataTable();
				}

				string Query = string.Empty;
				string QueryMessage = string.Empty;
				// The order of these ids is the order of the fragments in the query.
				int[] SelectParts = new int[] { 318409, 318549, 318679, 318809, 35171, 52757, 129131, 318955 };
				foreach (int Part in SelectParts)
				{
					Query = Support.SharedInstanceHolder90.Append(Query, Support.EmbeddedStringReader.Get(Part));
				}
				// The firm number is concatenated directly rather than through Append.
				Query = Query + Support.EmbeddedStringReader.Get(35400) + FirmNumber.ToString();
				// The financial year clause is always added, even when FinancialYear is empty.
				Query = Support.SharedInstanceHolder90.Append(Query, string.Format(Support.EmbeddedStringReader.Get(53399), FinancialYear));
				// Null or empty account arguments skip their clause, so calling with all five
				// empty filters by firm and year only.
				if (!string.IsNullOrEmpty(UDSAccountCode))
				{
					Query = Support.SharedInstanceHolder90.Append(Query, string.Format(Support.EmbeddedStringReader.Get(286991), UDSAccountCode));
				}
				if (!string.IsNullOrEmpty(FromAccountCode))
				{
					Query = Support.SharedInstanceHolder90.Append(Query, string.Format(Support.EmbeddedStringReader.Get(287056), FromAccountCode));
				}
				if (!string.IsNullOrEmpty(ToAccountCode))
				{
					Query = Support.SharedInstanceHolder90.Append(Query, string.Format(Support.EmbeddedStringReader.Get(287121), ToAccountCode));
				}
				if (!string.IsNullOrEmpty(FromAccountName))
				{
					Query = Support.SharedInstanceHolder90.Append(Query, string.Format(Support.EmbeddedStringReader.Get(319032), FromAccountName));
				}
				if (!string.IsNullOrEmpty(ToAccountName))
				{
					Query = Support.SharedInstanceHolder90.Append(Query, string.Format(Support.EmbeddedStringReader.Get(319095), ToAccountName));
				}
				// The closing fragment goes after the filters.
				Query = Support.SharedInstanceHolder90.Append(Query, Support.EmbeddedStringReader.Get(287316));

				DT = this.ExecuteQuery(Query, ref QueryMessage);
				// This follows the nominee check, with lookups 9616, 9620 and 9624 giving the
				// start, the length and the ignoreCase flag.
				if (string.Compare(QueryMessage.Substring(Support.EmbeddedBlobReader.Lookup(9616), Support.EmbeddedBlobReader.Lookup(9620)), Support.EmbeddedStringReader.Get(1692), Support.EmbeddedBlobReader.Lookup(9624) != 0) != 0)
				{
					OpeningBalance_ErrorMessage = string.Format(Support.EmbeddedStringReader.Get(77349), QueryMessage, Support.SingletonHolder96.Current());
					return new DataTable();
				}

				DT.TableName = Support.EmbeddedStringReader.Get(66424);
				OpeningBalance_ErrorMessage = Support.EmbeddedStringReader.Get(1692);
				return DT;
			}
			catch (System.Exception e)
			{
				// DT may already hold query rows here if the status check threw.
				OpeningBalance_ErrorMessage = BuildErrorMessage(e, Support.EmbeddedBlobReader.Lookup(9628), Support.EmbeddedStringReader.Get(319158), Support.EmbeddedStringReader.Get(66424));
				return DT;
			}
		}
		public DALDARA_OpeningBalance() : base()
		{
		}
	}
}
