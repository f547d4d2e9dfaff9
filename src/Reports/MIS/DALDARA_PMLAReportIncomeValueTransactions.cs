/*
 * Builds one report query for a single firm by joining embedded text fragments in a fixed order.
 * It splices in the firm number, the date range and any non-empty branch, group, family-code or
 * CombinedText filters, runs the text through the inherited ExecuteQuery and returns the rows as a
 * DataTable. The caller's credentials are copied onto the inherited connection fields before
 * FirmAccessChecker.Authorize is handed this object, so authorization and the query share one
 * login. The ref error-message parameter carries the outcome: the success marker string on
 * success, and otherwise the authorizer's text, the formatted query error or BuildErrorMessage's
 * result.
 */
using System;
using System.Data;
using Support;

namespace sydaRio.Class.Reports.MIS
{
    /// <summary>
    /// Sealed and stateless apart from the connection fields and helpers it inherits from
    /// DALDARA_Connection.
    /// </summary>
    public sealed class DALDARA_PMLAReportIncomeValueTransactions : sydaRio.Class.Utility.DALDARA_Connection
    {
        public DALDARA_PMLAReportIncomeValueTransactions()
        {
        }

        /// <summary>
        /// Returns an empty DataTable when access is denied or the query status is not the success
        /// marker. FromDate, ToDate and the filter codes are placed into the query as text, not as
        /// bound parameters.
        /// </summary>
        public DataTable PMLAReportIncomeValueTransactions(
            string UserName,
            string Password,
            string DataString,
            int FirmNumber,
            DateTime FromDate,
            DateTime ToDate,
            string BranchCode,
            string GroupCode,
            string FromFamilyCode,
            string ToFamilyCode,
            string FiredFrom,
            ref string PMLAReportIncomeValueTransactions_ErrorMessage)
        {
            // Created up front so the catch block has a table to return even when the failure
            // comes before ExecuteQuery.
            DataTable functionReturnValue = new DataTable();
            try
            {
                // These must be set before Authorize, which receives this object and may use its
                // connection.
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;
                if (!FirmAccessChecker.Authorize(this, FiredFrom, FirmNumber, ref PMLAReportIncomeValueTransactions_ErrorMessage))
                {
                    // A fresh empty table is returned, and the error message is left to whatever
                    // Authorize wrote through the ref argument.
                    return new DataTable();
                }
                string SqlString = String.Empty;
                string xmlError = String.Empty;
                // Fragment order is the query's order. Keys 362093, 573101, 362284 and 362331 are
                // each appended twice on purpose, so reordering or removing a repeated line
                // changes the query text.
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(572835));
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(572868));
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(572977));
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(362093));
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(573020));
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(573101));
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(362284));
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(362331));
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(573160));
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(362093));
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(573229));
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(573101));
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(362284));
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(362331));
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(573310));
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(573377));
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(573470));
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(573626));
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(573725));
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(440989));
                // Plain concatenation rather than Append, so the firm number follows this fragment
                // directly with nothing Append might add in between.
                SqlString = SqlString + EmbeddedStringReader.ReadString(74057) + FirmNumber.ToString();
                // Each date is rendered through the format item inside its fragment. FromDate goes
                // into this fragment and ToDate into the next, so the range is applied as two
                // separate conditions.
                SqlString = SharedInstanceHolder90.Append(SqlString, string.Format(EmbeddedStringReader.ReadString(573824), FromDate));
                SqlString = SharedInstanceHolder90.Append(SqlString, string.Format(EmbeddedStringReader.ReadString(573921), ToDate));
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(574018));
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(574083));
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(574198));
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(574247));
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(574427));
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(574552));
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(574728));
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(574922));
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(575064));
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(575236));
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(575428));
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(575594));
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(575772));
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(575992));
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(35171));
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(35248));
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(576073));
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(576148));
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(576215));
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(576330));
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(576417));
                // The firm number is inserted a second time, again by plain concatenation, for a
                // later part of the query.
                SqlString = SqlString + EmbeddedStringReader.ReadString(35400) + FirmNumber.ToString();
                // CombinedText is inherited state, so its value depends on what was set on this
                // instance beforehand. It is added only when non-empty, and one fragment inside it
                // is replaced by another before the text is formatted in.
                if (!string.IsNullOrEmpty(this.CombinedText))
                {
                    SqlString = SharedInstanceHolder90.Append(SqlString, string.Format(EmbeddedStringReader.ReadString(72369), this.CombinedText.Replace(EmbeddedStringReader.ReadString(72392), EmbeddedStringReader.ReadString(72453))));
                }
                // Each optional filter is appended only for a non-null, non-empty code, so null
                // and "" both mean no restriction. The family-code bounds are independent, so
                // either one can be given alone.
                if (!string.IsNullOrEmpty(BranchCode))
                {
                    SqlString = SharedInstanceHolder90.Append(SqlString, string.Format(EmbeddedStringReader.ReadString(101711), BranchCode));
                }
                if (!string.IsNullOrEmpty(GroupCode))
                {
                    SqlString = SharedInstanceHolder90.Append(SqlString, string.Format(EmbeddedStringReader.ReadString(576504), GroupCode));
                }
                if (!string.IsNullOrEmpty(FromFamilyCode))
                {
                    SqlString = SharedInstanceHolder90.Append(SqlString, string.Format(EmbeddedStringReader.ReadString(101772), FromFamilyCode));
                }
                if (!string.IsNullOrEmpty(ToFamilyCode))
                {
                    SqlString = SharedInstanceHolder90.Append(SqlString, string.Format(EmbeddedStringReader.ReadString(101835), ToFamilyCode));
                }
                // These closing fragments follow the optional filters, so they end the query
                // whichever filters were added.
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(576563));
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(576707));
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(576839));
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(576960));
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(577098));
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(577240));
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(577347));
                SqlString = SharedInstanceHolder90.Append(SqlString, EmbeddedStringReader.ReadString(577460));
                // ExecuteQuery returns the rows and writes its status text into xmlError, which
                // the next check reads.
                functionReturnValue = this.ExecuteQuery(SqlString, ref xmlError);
                // The status is a slice of xmlError, with start and length read from the blob,
                // compared with fragment 1692. The third argument turns on case-insensitive
                // comparison when the blob value is non-zero. An xmlError shorter than the slice
                // makes Substring throw, and the catch block handles that.
                if (string.Compare(xmlError.Substring(EmbeddedBlobReader.ReadInt(19516), EmbeddedBlobReader.ReadInt(19520)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(19524) != 0) != 0)
                {
                    // The message combines the raw xmlError with SingletonHolder96.Current(). Any
                    // rows ExecuteQuery returned are discarded in favour of an empty table.
                    PMLAReportIncomeValueTransactions_ErrorMessage = string.Format(EmbeddedStringReader.ReadString(577531), xmlError, SingletonHolder96.Current());
                    return new DataTable();
                }
                // The table name uses the same fragment, 577610, that the catch block passes to
                // BuildErrorMessage.
                functionReturnValue.TableName = EmbeddedStringReader.ReadString(577610);
                // Success is reported with the same fragment the status was compared against, so
                // callers can test the message the same way.
                PMLAReportIncomeValueTransactions_ErrorMessage = EmbeddedStringReader.ReadString(1692);
                return functionReturnValue;
            }
            catch (Exception ex)
            {
                // This returns functionReturnValue rather than a new table. It is still the empty
                // table from the start if the exception came before ExecuteQuery, or the query's
                // rows if it came after, for example from Substring.
                PMLAReportIncomeValueTransactions_ErrorMessage = this.BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(19528), EmbeddedStringReader.ReadString(577677), EmbeddedStringReader.ReadString(577610));
                return functionReturnValue;
            }
        }
    }
}
