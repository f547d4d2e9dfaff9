/*
 * Builds a single query text for an AUM report from a firm number, holding and closing dates and
 * optional branch, group and family-code filters, and runs it through the inherited connection
 * class. The connection credentials are set first, then MethodCheck gates the call, then the text
 * is assembled and executed. Callers get a DataTable plus a message through the ref parameter, and
 * an empty table when the check, the query or the result test fails.
 */
using System;
using System.Data;
using System.Text;
using Support;

namespace sydaRio.Class.Reports.MIS
{
    public sealed class DALDARA_AUMReport : sydaRio.Class.Utility.DALDARA_Connection
    {
        public DALDARA_AUMReport()
        {

        }

        /// <summary>
        /// Returns an empty table when MethodCheck fails or the returned message fails the prefix
        /// test; otherwise returns the named result table.
        /// </summary>
        public System.Data.DataTable AUMReport(string UserName, string Password, string DataString, int FirmNumber, DateTime HoldingDate, DateTime ClosingDate, string GroupCode, string BranchCode, string FromFamilyCode, string ToFamilyCode, string FiredFrom, ref string AUMReport_ErrorMessage)
        {
            DataTable dt = new DataTable();

            try
            {
                // Credentials go onto the base connection before MethodCheck and ExecuteQuery,
                // which are both reached through it.
                base.OraUserName = UserName;
                base.OraPassword = Password;
                base.OraDataString = DataString;

                if (!MethodCheck(FiredFrom, FirmNumber, ref AUMReport_ErrorMessage))
                {
                    return new DataTable();
                }

                // Appends run in a fixed order, so moving one changes where its text falls in the
                // final query.
                StringBuilder sbControlParameter = new StringBuilder();

                sbControlParameter.AppendFormat(EmbeddedStringReader.Get(366862), new object[EmbeddedBlobReader.Lookup(10388)]);
                // The current time and ClosingDate are formatted into the text alongside the fixed
                // fragments.
                sbControlParameter.AppendFormat(EmbeddedStringReader.Get(274693), DateTime.Now);
                sbControlParameter.AppendFormat(EmbeddedStringReader.Get(366897), new object[EmbeddedBlobReader.Lookup(10392)]);
                sbControlParameter.AppendFormat(EmbeddedStringReader.Get(366920), ClosingDate);

                sbControlParameter.AppendFormat(EmbeddedStringReader.Get(367128), new object[EmbeddedBlobReader.Lookup(10396)]);
                sbControlParameter.AppendFormat(EmbeddedStringReader.Get(367324), new object[EmbeddedBlobReader.Lookup(10400)]);
                sbControlParameter.AppendFormat(EmbeddedStringReader.Get(367516), new object[EmbeddedBlobReader.Lookup(10404)]);
                sbControlParameter.AppendFormat(EmbeddedStringReader.Get(367760), new object[EmbeddedBlobReader.Lookup(10408)]);
                sbControlParameter.AppendFormat(EmbeddedStringReader.Get(365632), new object[EmbeddedBlobReader.Lookup(10412)]);
                sbControlParameter.AppendFormat(EmbeddedStringReader.Get(365709), new object[EmbeddedBlobReader.Lookup(10416)]);
                sbControlParameter.AppendFormat(EmbeddedStringReader.Get(365786), new object[EmbeddedBlobReader.Lookup(10420)]);
                sbControlParameter.AppendFormat(EmbeddedStringReader.Get(367896), new object[EmbeddedBlobReader.Lookup(10424)]);

                // The firm number and holding date are always included, unlike the filters below.
                sbControlParameter.AppendFormat(EmbeddedStringReader.Get(367971), FirmNumber);
                sbControlParameter.AppendFormat(EmbeddedStringReader.Get(368028), HoldingDate);

                // Each optional filter is skipped for both null and empty input.
                if (!string.IsNullOrEmpty(CombinedText))
                {
                    sbControlParameter.AppendFormat(EmbeddedStringReader.Get(80157), CombinedText.Replace(EmbeddedStringReader.Get(72392), EmbeddedStringReader.Get(80186)));
                }

                if (!string.IsNullOrEmpty(BranchCode))
                {
                    // Each single quote is doubled before the value is formatted in.
                    sbControlParameter.AppendFormat(EmbeddedStringReader.Get(129364), BranchCode.Replace("'", "''"));
                }

                if (!string.IsNullOrEmpty(FromFamilyCode))
                {
                    sbControlParameter.AppendFormat(EmbeddedStringReader.Get(368111), FromFamilyCode.Replace("'", "''"));
                }

                if (!string.IsNullOrEmpty(ToFamilyCode))
                {
                    sbControlParameter.AppendFormat(EmbeddedStringReader.Get(368174), ToFamilyCode.Replace("'", "''"));
                }

                if (!string.IsNullOrEmpty(GroupCode))
                {
                    sbControlParameter.AppendFormat(EmbeddedStringReader.Get(368237), GroupCode.Replace("'", "''"));
                }

                dt = ExecuteQuery(sbControlParameter.ToString(), ref AUMReport_ErrorMessage);

                // Only a prefix of the message is compared with the stored text; any mismatch
                // discards the result.
                if (string.Compare(AUMReport_ErrorMessage.Substring(EmbeddedBlobReader.Lookup(10428), EmbeddedBlobReader.Lookup(10432)), EmbeddedStringReader.Get(1692), EmbeddedBlobReader.Lookup(10436) != 0) != 0)
                {
                    return new DataTable();
                }

                dt.TableName = EmbeddedStringReader.Get(368296);

                // On success the message is reset to the same stored text the prefix test checked
                // against.
                AUMReport_ErrorMessage = EmbeddedStringReader.Get(1692);

                return dt;
            }

            catch (Exception exc)
            {
                // The table name passed here is the same one assigned to the result on success.
                AUMReport_ErrorMessage = BuildErrorMessage(exc, EmbeddedBlobReader.Lookup(10440), EmbeddedStringReader.Get(368315), EmbeddedStringReader.Get(368296));
                // dt still holds the query result if the exception came after ExecuteQuery;
                // otherwise it is the empty table created at the start.
                return dt;
            }
        }
    }
}
