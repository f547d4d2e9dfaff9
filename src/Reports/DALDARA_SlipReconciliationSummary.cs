/*
 * Builds and runs a slip reconciliation summary query over a date range, choosing event filters
 * and query segments from the instruction type. SlipReconciliationSummary sets the inherited
 * credentials, checks the caller with MethodCheck, then concatenates one Build_Slip_Query result
 * per matching instruction category, separated by Cond_Receipts, and runs the combined text with
 * ExecuteQuery. Build_Slip_Query assembles each segment from the three part-index arrays in head,
 * column, mid, filter, tail order. Errors come back through the ref message, with null returned on
 * validation or query failure.
 */
using System.Data;
using System;
using Support;
using sydaRio.Class.Utility;
namespace sydaRio.Class.Reports
{
	
	public sealed class DALDARA_SlipReconciliationSummary : sydaRio.Class.Utility.DALDARA_Connection
	{
		/// <summary>
		/// Indexes of stored text pieces read in array order to form the start of every segment,
		/// before the caller's column piece.
		/// </summary>
		private static readonly int[] Query_Head_Parts = { 347454, 347662, 347858, 348022, 348081, 348227, 348292, 104577, 348446, 348545, 348614, 348713, 348784, 348883, 348966, 349065, 349140, 349239, 349312, 104577, 349381, 349482, 349557, 349658, 349737, 349838, 349907, 104577, 350059, 350180, 350293, 350423, 104784, 350524, 350573 };

		/// <summary>
		/// Pieces read after the column piece and before the date, firm and event filters.
		/// </summary>
		private static readonly int[] Query_Mid_Parts = { 350834, 350935, 351028 };

		/// <summary>
		/// Pieces appended last to every segment, after any optional filters.
		/// </summary>
		private static readonly int[] Query_Tail_Parts = { 351505, 351608, 351711, 351814, 351937, 352079 };
		
		/// <summary>
		/// It Will Return Table Containing Slip Reconciliation Details Based On Date Range.
		/// </summary>
		/// <param name="UserName">
		/// UserName For Authentication
		/// </param>
		/// <param name="Password">
		/// Password For Authentication
		/// </param>
		/// <param name="DataString">
		/// Key String For Authentication
		/// </param>
		/// <param name="FirmNumber">
		/// Firm Number For Verification
		/// </param>
		/// <param name="FromDate">
		/// From Date Of The Range For Which Records Are Returned
		/// </param>
		/// <param name="ToDate">
		/// To Date Of The Range For Which Records Are Returned
		/// </param>
		/// <param name="InstructionType">
		/// Type Of Instruction Which Determines Which Type Of Slips Reconciliation Summary Will Be Returned
		/// </param>
		/// <param name="BranchCode">
		/// DP Branch Code For Which To Search the Instruction Slips
		/// </param>
		/// <param name="FiredFrom">
		/// Firing Application Information(Not Mandatory)
		/// </param>
		/// <param name="SlipReconciliationSummary_ErrorMessage">
		/// Error Message If Error Is Raised During Function Execution
		/// </param>
		/// <returns>
		/// Datatable Containing The Slip Reconciliation Summary
		/// </returns>
		public DataTable SlipReconciliationSummary(string UserName, string Password, string DataString, int FirmNumber, DateTime FromDate, DateTime ToDate, int InstructionType, string BranchCode, string FiredFrom, ref string SlipReconciliationSummary_ErrorMessage)
		{
			DataTable reDt = new DataTable();
			
			try
			{
				// Credentials must be set on the base connection before MethodCheck and
				// ExecuteQuery run on this instance.
				this.OraUserName = UserName;
				this.OraPassword = Password;
				this.OraDataString = DataString;
				// A failed check leaves its own message in the ref parameter and the method
				// returns null, not the empty table.
				if (!this.MethodCheck(FiredFrom, FirmNumber, ref SlipReconciliationSummary_ErrorMessage))
				{
					return null;
				}

				string query_final = string.Empty, Query_ErrorMessage = string.Empty;
				string Cond_Receipts = string.Empty, Whr_Det = string.Empty, Whr_Det_Pledge = string.Empty;
				string Whr_Det_Hypo = string.Empty, Whr_Det_PledgeAndHypo = string.Empty;

				// Default event filter; only two instruction types replace it, and only the first
				// segment uses it.
				Whr_Det = "ap.Event_Type=18";
				if (InstructionType == EmbeddedBlobReader.ReadInt(10208))
				{
					Whr_Det = "ap.Event_Type=3";
				}
				else if (InstructionType == EmbeddedBlobReader.ReadInt(10212))
				{
					Whr_Det = "ap.Event_Type=4";
				}
				Whr_Det_Pledge = EmbeddedStringReader.ReadString(290845);
				Whr_Det_Hypo = EmbeddedStringReader.ReadString(290889);
				Whr_Det_PledgeAndHypo = EmbeddedStringReader.ReadString(290896);
				// Cond_Receipts stays empty unless this instruction type matches, so the joins
				// below add nothing in other cases.
				if (InstructionType == EmbeddedBlobReader.ReadInt(10216))
				{
					Cond_Receipts = EmbeddedStringReader.ReadString(47160);
				}

				// Each block appends a segment only for its own instruction types; a type matching
				// several blocks yields several segments, and Cond_Receipts is appended between
				// blocks whether or not a segment was added.
				if (InstructionType == EmbeddedBlobReader.ReadInt(10220) || InstructionType == EmbeddedBlobReader.ReadInt(10224) || InstructionType == EmbeddedBlobReader.ReadInt(10228))
				{
					query_final = query_final + Build_Slip_Query(350700, Whr_Det, FromDate, ToDate, FirmNumber, BranchCode);
				}
				query_final = query_final + Cond_Receipts;
				if (InstructionType == EmbeddedBlobReader.ReadInt(10232) || InstructionType == EmbeddedBlobReader.ReadInt(10236))
				{
					query_final = query_final + Build_Slip_Query(352233, Whr_Det_Pledge, FromDate, ToDate, FirmNumber, BranchCode);
				}
				query_final = query_final + Cond_Receipts;
				if (InstructionType == EmbeddedBlobReader.ReadInt(10240) || InstructionType == EmbeddedBlobReader.ReadInt(10244))
				{
					query_final = query_final + Build_Slip_Query(352369, Whr_Det_Hypo, FromDate, ToDate, FirmNumber, BranchCode);
				}
				query_final = query_final + Cond_Receipts;
				if (InstructionType == EmbeddedBlobReader.ReadInt(10248) || InstructionType == EmbeddedBlobReader.ReadInt(10252))
				{
					query_final = query_final + Build_Slip_Query(352517, Whr_Det_PledgeAndHypo, FromDate, ToDate, FirmNumber, BranchCode);
				}

				// An instruction type matching no block leaves the query empty, and the message
				// then ends with that type's number.
				if (string.IsNullOrEmpty(query_final))
				{
					SlipReconciliationSummary_ErrorMessage = EmbeddedStringReader.ReadString(311500) + InstructionType.ToString();
					return null;
				}

				// ExecuteQuery reports failure through Query_ErrorMessage rather than by throwing,
				// so the message is inspected before the table is used.
				reDt = ExecuteQuery(query_final, ref Query_ErrorMessage);
				// A non-empty slice of the message counts as failure, and the caller gets null
				// plus the message and the current time.
				if (string.Compare(Query_ErrorMessage.Substring(EmbeddedBlobReader.ReadInt(10256), EmbeddedBlobReader.ReadInt(10260)), "", EmbeddedBlobReader.ReadInt(10264) != 0) != 0)
				{
					SlipReconciliationSummary_ErrorMessage = "Some Internal Error Occurred Please Contact Service Provider---" + Query_ErrorMessage + DateTime.Now;
					return null;
				}

				reDt.TableName = EmbeddedStringReader.ReadString(311641);
				SlipReconciliationSummary_ErrorMessage = "";
				return reDt;
			}
			catch (Exception ex)
			{
				// BuildErrorMessage turns the exception into a message, and reDt is returned,
				// which is the fresh empty table unless ExecuteQuery had already replaced it.
				SlipReconciliationSummary_ErrorMessage = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(10268), EmbeddedStringReader.ReadString(352665), EmbeddedStringReader.ReadString(352823));
				return reDt;
			}
		}

		/// <summary>
		/// Builds one query segment: Column_Part picks the piece placed between head and mid parts,
		/// and Whr_Event is inserted into the event filter.
		/// </summary>
		private string Build_Slip_Query(int Column_Part, string Whr_Event, DateTime FromDate, DateTime ToDate, int FirmNumber, string BranchCode)
		{
			string query = string.Empty;
			foreach (int part in Query_Head_Parts)
			{
				query = query + EmbeddedStringReader.ReadString(part);
			}
			query = query + EmbeddedStringReader.ReadString(Column_Part);
			foreach (int part in Query_Mid_Parts)
			{
				query = query + EmbeddedStringReader.ReadString(part);
			}
			// No format provider is passed, so the two dates are formatted with the current
			// culture through the stored format strings.
			query = query + string.Format(EmbeddedStringReader.ReadString(351135), FromDate);
			query = query + string.Format(EmbeddedStringReader.ReadString(351242), ToDate);
			query = query + EmbeddedStringReader.ReadString(152590) + FirmNumber.ToString();
			query = query + string.Format(EmbeddedStringReader.ReadString(351349), Whr_Event);
			// CombinedText comes from the base connection; when set it adds one more filter after
			// one stored piece is replaced with another.
			if (!string.IsNullOrEmpty(CombinedText))
			{
				query = query + string.Format(EmbeddedStringReader.ReadString(72369), CombinedText.Replace(EmbeddedStringReader.ReadString(72392), EmbeddedStringReader.ReadString(72453)));
			}
			if (!string.IsNullOrEmpty(BranchCode))
			{
				// Single quotes are doubled, so a code such as A'B becomes A''B inside the SQL
				// literal.
				query = query + string.Format(EmbeddedStringReader.ReadString(351426), BranchCode.Replace("'", "''"));
			}
			// Tail pieces always come last, after any optional filters.
			foreach (int part in Query_Tail_Parts)
			{
				query = query + EmbeddedStringReader.ReadString(part);
			}
			return query;
		}
	}
}
