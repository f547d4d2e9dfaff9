/*
 * Builds one report query for a single firm and DPID from embedded text fragments, and appends a
 * second block bounded by FromDate and ToDate only when ImpBatchNo differs from a fixed fragment.
 * It runs the text through the inherited ExecuteQuery and returns the rows as a DataTable.
 * Credentials are copied onto the inherited connection before FirmAccessChecker.Authorize, and the
 * ref error-message parameter reports the outcome with the same success marker and status check as
 * PMLAReportIncomeValueTransactions.
 */
using System;
using System.Data;
using Support;

namespace sydaRio.Class.Reports.MIS
{
    public sealed class DALDARA_PledgeStatus : sydaRio.Class.Utility.DALDARA_Connection
    {
        public DALDARA_PledgeStatus()
        {
        }

        /// <summary>
        /// FromDate and ToDate affect the result only when the ImpBatchNo block is appended. DPID
        /// is always formatted in.
        /// </summary>
        public DataTable PledgeStatus(
            string UserName,
            string Password,
            string DataString,
            int FirmNumber,
            DateTime FromDate,
            DateTime ToDate,
            string ImpBatchNo,
            string DPID,
            string FiredFrom,
            ref string PledgeStatus_ErrorMessage)
        {
            // Created up front so the catch block has a table to return if anything fails before
            // ExecuteQuery.
            DataTable functionReturnValue = new DataTable();
            try
            {
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;
                if (!FirmAccessChecker.Authorize(this, FiredFrom, FirmNumber, ref PledgeStatus_ErrorMessage))
                {
                    // Denied access returns an empty table, and the message is left to what
                    // Authorize wrote through the ref argument.
                    return new DataTable();
                }
                string SqlString = String.Empty;
                string xmlError = String.Empty;
                // Fragments are appended in the query's own order, so their sequence must be kept.
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(569502));
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(569623));
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(569769));
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(569852));
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(569955));
                // DPID is formatted in unconditionally. A null DPID renders as an empty string in
                // string.Format and does not skip the condition.
                SqlString = SharedInstanceHolder90.Append(SqlString, string.Format(EmbeddedStringReader.ReadString(570093), DPID));
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(570261));
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(570344));
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(570435));
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(570583));
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(570741));
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(33889));
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(570905));
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(571014));
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(571103));
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(71579));
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(34046));
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(571226));
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(571372));
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(571520));
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(571668));
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(571828));
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(571941));
                // Plain concatenation places the firm number straight after this fragment.
                SqlString = SqlString + EmbeddedStringReader.ReadString(58284) + FirmNumber.ToString();
                // The whole following block, including the only use of the dates, depends on
                // SingletonHolder049.IsDifferent comparing ImpBatchNo with fragment 571998.
                if (SingletonHolder049.IsDifferent(ImpBatchNo, EmbeddedStringReader.ReadString(571998)))
                {
                    SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(572005));
                    SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(572102));
                    SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(572201));
                    SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(572335));
                    // The firm number is repeated inside the optional block so that block is also
                    // limited to the same firm.
                    SqlString = SqlString + EmbeddedStringReader.ReadString(572392) + FirmNumber.ToString();
                    // Both dates go through one fragment's format items, FromDate as item 0 and
                    // ToDate as item 1.
                    SqlString = SharedInstanceHolder90.Append(SqlString, string.Format(EmbeddedStringReader.ReadString(572439), FromDate, ToDate));
                    SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(572581));
                    SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(572628));
                }
                functionReturnValue = this.ExecuteQuery(SqlString, ref xmlError);
                // The status slice of xmlError uses its own blob offsets. It is compared with
                // fragment 1692, case-insensitively when the third blob value is non-zero, and a
                // too-short xmlError throws into the catch block.
                if (string.Compare(xmlError.Substring(EmbeddedBlobReader.ReadInt(19500), EmbeddedBlobReader.ReadInt(19504)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(19508) != 0) != 0)
                {
                    // The query error plus SingletonHolder96.Current() becomes the message, and
                    // the returned rows are dropped.
                    PledgeStatus_ErrorMessage = string.Format(EmbeddedStringReader.ReadString(572643), xmlError, SingletonHolder96.Current());
                    return new DataTable();
                }
                // The table name uses the same fragment, 572680, that the catch block passes to
                // BuildErrorMessage.
                functionReturnValue.TableName = EmbeddedStringReader.ReadString(572680);
                PledgeStatus_ErrorMessage = EmbeddedStringReader.ReadString(1692);
                return functionReturnValue;
            }
            catch (Exception ex)
            {
                // The catch returns functionReturnValue, which is the initial empty table or, if
                // the exception followed ExecuteQuery, the query's rows.
                PledgeStatus_ErrorMessage = this.BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(19512), EmbeddedStringReader.ReadString(572705), EmbeddedStringReader.ReadString(572680));
                return functionReturnValue;
            }
        }
    }
}
