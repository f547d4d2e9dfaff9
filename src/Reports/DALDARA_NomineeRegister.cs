/*
 * Builds a nominee register report by assembling query text from numbered embedded string
 * fragments, running it on the inherited connection and returning the rows as a DataTable. The
 * caller's credentials are copied onto the base connection, then FirmAccessChecker.Authorize gates
 * the rest. The fixed fragments, the firm number, both date bounds and any non-empty filters are
 * appended in a set order, followed by a closing fragment. The result is accepted only when the
 * start of the returned query message matches the success text. Every exit path writes a status
 * into the ref message.
 */
using System;
using System.Data;
using sydaRio.Class.Utility;

namespace sydaRio.Class.Reports
{
	public sealed class DALDARA_NomineeRegister : sydaRio.Class.Utility.DALDARA_Connection
	{
		/// <summary>
		/// Returns an empty table on denial or a failed status check; NomineeRegister_ErrorMessage
		/// carries the outcome in every case.
		/// </summary>
		public System.Data.DataTable NomineeRegister(string UserName, string Password, string DataString, int FirmNumber, System.DateTime FromDate, System.DateTime ToDate, string BranchCode, string FromClientCode, string ToClientCode, string FromClientName, string ToClientName, string UDSClientCode, string FiredFrom, ref string NomineeRegister_ErrorMessage)
		{
			System.Data.DataTable DT = new DataTable();
			try
			{
				// These are assigned before the access check, because Authorize receives this
				// instance.
				this.OraUserName = UserName;
				this.OraPassword = Password;
				this.OraDataString = DataString;
				// On denial Authorize writes the message through the ref argument, so it is not
				// overwritten here.
				if (!Support.FirmAccessChecker.Authorize(this, FiredFrom, FirmNumber, ref NomineeRegister_ErrorMessage))
				{
					return new DataTable();
				}

				string Query = string.Empty;
				string QueryMessage = string.Empty;
				// The fragments are appended in array order, so that order is the order of the
				// query text; 33889, 293613, 34046 and 293648 each appear twice on purpose of
				// position.
				int[] SelectParts = new int[] { 314625, 314809, 315003, 315197, 315365, 315571, 315773, 315890, 316007, 316124, 316237, 316354, 316471, 316588, 316705, 33889, 316903, 293613, 34046, 293648, 317035, 33889, 317102, 293613, 34046, 293648, 317234, 317299 };
				foreach (int Part in SelectParts)
				{
					Query = Support.SharedInstanceHolder90.Append(Query, Support.EmbeddedStringReader.Get(Part));
				}
				// The firm number is joined with plain concatenation rather than Append.
				Query = Query + Support.EmbeddedStringReader.Get(43976) + FirmNumber.ToString();
				// This clause is added only when CombinedText has text, and a Replace is applied
				// to that text before formatting.
				if (!string.IsNullOrEmpty(CombinedText))
				{
					Query = Support.SharedInstanceHolder90.Append(Query, string.Format(Support.EmbeddedStringReader.Get(72369), CombinedText.Replace(Support.EmbeddedStringReader.Get(72392), Support.EmbeddedStringReader.Get(212779))));
				}
				Query = Support.SharedInstanceHolder90.Append(Query, Support.EmbeddedStringReader.Get(317338));
				Query = Support.SharedInstanceHolder90.Append(Query, Support.EmbeddedStringReader.Get(317435));
				Query = Support.SharedInstanceHolder90.Append(Query, Support.EmbeddedStringReader.Get(317536));
				// Both date bounds are always applied, while every later filter is added only when
				// its argument is not empty.
				Query = Support.SharedInstanceHolder90.Append(Query, string.Format(Support.EmbeddedStringReader.Get(317633), FromDate));
				Query = Support.SharedInstanceHolder90.Append(Query, string.Format(Support.EmbeddedStringReader.Get(317732), ToDate));
				// A null or empty argument skips its filter; for example, BranchCode "" adds no
				// branch clause.
				if (!string.IsNullOrEmpty(BranchCode))
				{
					Query = Support.SharedInstanceHolder90.Append(Query, string.Format(Support.EmbeddedStringReader.Get(120966), BranchCode));
				}
				if (!string.IsNullOrEmpty(UDSClientCode))
				{
					Query = Support.SharedInstanceHolder90.Append(Query, string.Format(Support.EmbeddedStringReader.Get(317831), UDSClientCode));
				}
				if (!string.IsNullOrEmpty(FromClientCode))
				{
					Query = Support.SharedInstanceHolder90.Append(Query, string.Format(Support.EmbeddedStringReader.Get(317890), FromClientCode));
				}
				if (!string.IsNullOrEmpty(ToClientCode))
				{
					Query = Support.SharedInstanceHolder90.Append(Query, string.Format(Support.EmbeddedStringReader.Get(317949), ToClientCode));
				}
				if (!string.IsNullOrEmpty(FromClientName))
				{
					Query = Support.SharedInstanceHolder90.Append(Query, string.Format(Support.EmbeddedStringReader.Get(318008), FromClientName));
				}
				if (!string.IsNullOrEmpty(ToClientName))
				{
					Query = Support.SharedInstanceHolder90.Append(Query, string.Format(Support.EmbeddedStringReader.Get(318079), ToClientName));
				}
				// The closing fragment must come after every optional filter.
				Query = Support.SharedInstanceHolder90.Append(Query, Support.EmbeddedStringReader.Get(318150));

				DT = this.ExecuteQuery(Query, ref QueryMessage);
				// The start and length of the substring and the ignoreCase flag come from blob
				// lookups; the text is compared with the same string later stored as the success
				// message. A QueryMessage shorter than that range makes Substring throw, which the
				// catch below handles.
				if (string.Compare(QueryMessage.Substring(Support.EmbeddedBlobReader.Lookup(9600), Support.EmbeddedBlobReader.Lookup(9604)), Support.EmbeddedStringReader.Get(1692), Support.EmbeddedBlobReader.Lookup(9608) != 0) != 0)
				{
					NomineeRegister_ErrorMessage = string.Format(Support.EmbeddedStringReader.Get(318197), QueryMessage, Support.SingletonHolder96.Current());
					return new DataTable();
				}

				// The table name is set only on success.
				DT.TableName = Support.EmbeddedStringReader.Get(318240);
				NomineeRegister_ErrorMessage = Support.EmbeddedStringReader.Get(1692);
				return DT;
			}
			catch (System.Exception e)
			{
				// If the throw came after ExecuteQuery, DT still holds the rows returned by the
				// query rather than an empty table.
				NomineeRegister_ErrorMessage = BuildErrorMessage(e, Support.EmbeddedBlobReader.Lookup(9612), Support.EmbeddedStringReader.Get(318271), Support.EmbeddedStringReader.Get(318240));
				return DT;
			}
		}
		public DALDARA_NomineeRegister() : base()
		{
		}
	}
}
