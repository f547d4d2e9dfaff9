/*
 * Builds an Oracle query over bill-summary rows for one firm and an inclusive transaction-date
 * range, narrows it by optional family code bounds, family name bounds and a code LIKE pattern,
 * and runs it through the inherited ExecuteQuery. The connection fields on the base class are set
 * before MethodCheck and the query, because both run on this instance. Rows are grouped so each
 * bill yields one line with its amount split into debit, credit and a signed total. Every outcome
 * is reported through the ref message, which reads "SUCCESS" only when the query ran without
 * error.
 */
using System;
using System.Web;
using System.Data;
using Oracle.ManagedDataAccess.Client;

using sydaRio.Class.Utility;

using System.Data.SqlClient;

namespace sydaRio.Class.Reports
{
    public sealed class DALDARA_BillSummaryFamilyWise : DALDARA_Connection
    {
        #region BillSummaryFamilyWise()
        /// <summary>
        /// Returns the grouped rows with TableName "SUCCESS"; a failed MethodCheck or query error
        /// gives an empty table, and an exception gives whatever quiResult held at that point.
        /// </summary>
        public DataTable BillSummaryFamilyWise(
                                        string UserName,
                                        string Password,
                                        string DataString,
                                        int FirmNumber,
                                        DateTime FromTranDate,
                                        DateTime ToTranDate,
                                        string FromFamilyCode,
                                        string ToFamilyCode,
                                        string FromFamilyName,
                                        string ToFamilyName,
                                        string USDFamilyCode,
                                        string FiredFrom,
                                        ref string BillSummaryFamilyWise_ErrorMessage)
        {
            DataTable quiResult = new DataTable();            
            try
            {
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;

                #region Fired From Validation
                // When the check fails, the message MethodCheck wrote into the ref string is kept
                // and no query is run.
                if (!this.MethodCheck(FiredFrom, FirmNumber, ref BillSummaryFamilyWise_ErrorMessage))
                {
                    return new DataTable();
                }
                #endregion

                string InnerSQL = String.Empty;
                string QUIERR = String.Empty;
                InnerSQL = string.Empty;
                InnerSQL = InnerSQL + "SELECT MAX(TRIM(TOM.CO_NAME)) AS COMPANY_NAME, ";
                InnerSQL = InnerSQL + "  MAX(SM.FAMILY_CODE) AS FAMILY_CODE, ";
                InnerSQL = InnerSQL + "  MAX(SM.FAMILY_NAME) AS FAMILY_NAME, ";
                InnerSQL = InnerSQL + "  SM.SERIES_CODE AS SCODE, ";
                InnerSQL = InnerSQL + "  SM.SERIES_TYPE AS STYPE, ";
                // LPAD pads the bill number to ten characters with zeros, e.g. 457 becomes
                // 0000000457.
                InnerSQL = InnerSQL + "  LPAD(SM.BILL_NUMBER,10,0) AS BILL_NUMBER, ";
                InnerSQL = InnerSQL + "  SM.BILL_DATE AS BILL_DATE , ";
                InnerSQL = InnerSQL + "  MAX(SM.BILL_AMOUNT) AS BILL_AMOUNT , ";
                // CR_ORG_FRM is a grouping key, so each group has one flag value: 1 puts the
                // amount in DR_AMOUNT with a positive FINAL_AMOUNT, any other value puts it in
                // CR_AMOUNT with a negative one, e.g. amount 250 with flag 0 gives CR 250 and
                // FINAL -250.
                InnerSQL = InnerSQL + "  CASE WHEN SM.CR_ORG_FRM = 1 THEN MAX(SM.BILL_AMOUNT) ELSE 0 END AS DR_AMOUNT , ";
                InnerSQL = InnerSQL + "  CASE WHEN SM.CR_ORG_FRM = 1 THEN 0 ELSE MAX(SM.BILL_AMOUNT) END AS CR_AMOUNT , ";
                InnerSQL = InnerSQL + "  CASE WHEN SM.CR_ORG_FRM = 1 THEN MAX(SM.BILL_AMOUNT) ELSE (-1*MAX(SM.BILL_AMOUNT)) END AS FINAL_AMOUNT , ";
                InnerSQL = InnerSQL + "  SM.FINALYEAR ";
                InnerSQL = InnerSQL + "  FROM TRAN_BILLSUMMARY SM , ";
                InnerSQL = InnerSQL + "   NETP_ORG.TBIL_COMPANY TOM ";
                InnerSQL = InnerSQL + "   WHERE SM.FIRM_NUMBER = " + FirmNumber.ToString();
                // CombinedText is a base-class filter written against the prefix "ALIAS."; it is
                // rewritten to "SM." and appended after the firm condition, so it has to start
                // with its own connector such as AND.
                if (!string.IsNullOrEmpty(this.CombinedText))
                {
                    InnerSQL = InnerSQL + string.Format("  {0} ", this.CombinedText.Replace("ALIAS.", "SM."));
                }
                InnerSQL = InnerSQL + "  AND SM.TRAN_DATE BETWEEN ";
                // TO_DATE gets no format mask, so this text must match the Oracle session's
                // default date format; the month abbreviation comes from the current .NET culture.
                InnerSQL = InnerSQL + string.Format("  TO_DATE('{0:dd-MMM-yyyy}') ", FromTranDate);
                InnerSQL = InnerSQL + string.Format("  AND TO_DATE('{0:dd-MMM-yyyy}') ", ToTranDate);
                // Each bound is added only when it holds non-blank text, so whitespace-only input
                // means no bound; codes compare as strings.
                if (!string.IsNullOrWhiteSpace(FromFamilyCode))
                {                    
                    InnerSQL = InnerSQL + string.Format("  AND SM.FAMILY_CODE >= '{0}' ", SqlText(FromFamilyCode));
                }
                if (!string.IsNullOrWhiteSpace(ToFamilyCode))
                {
                    InnerSQL = InnerSQL + string.Format("  AND SM.FAMILY_CODE <= '{0}' ", SqlText(ToFamilyCode));
                }
                if (!string.IsNullOrWhiteSpace(FromFamilyName))
                {
                    // The bound is upper-cased in C# and the column is trimmed and upper-cased in
                    // Oracle, so stored padding and letter case are ignored.
                    InnerSQL = InnerSQL + string.Format("  AND UPPER(TRIM(SM.FAMILY_NAME)) >= '{0}' ", SqlText(FromFamilyName).ToUpper());
                }
                if (!string.IsNullOrWhiteSpace(ToFamilyName))
                {
                    InnerSQL = InnerSQL + string.Format("  AND UPPER(TRIM(SM.FAMILY_NAME)) <= '{0}' ", SqlText(ToFamilyName).ToUpper());
                }
                if (!string.IsNullOrWhiteSpace(USDFamilyCode))
                {                    
                    // The value is used as a LIKE pattern, so the caller supplies wildcards such
                    // as %; without any it matches exactly.
                    InnerSQL = InnerSQL + string.Format("  AND SM.FAMILY_CODE LIKE '{0}' ", SqlText(USDFamilyCode));
                }

                // One row per series, type, bill number, date, flag and year; columns outside this
                // key are taken through MAX.
                InnerSQL = InnerSQL + "  GROUP BY SM.SERIES_CODE, SM.SERIES_TYPE, SM.BILL_NUMBER, SM.BILL_DATE, SM.CR_ORG_FRM, SM.FINALYEAR ";
                quiResult = this.ExecuteQuery(InnerSQL, ref QUIERR);
                // Error text counts as a failure only when it is non-empty and does not contain
                // "Success".
                if ((string.IsNullOrEmpty(QUIERR) == false) && (QUIERR.IndexOf("Success", 0) < 0))
                {
                    BillSummaryFamilyWise_ErrorMessage = Class_CatchBlock.SQLParameters + " " + QUIERR;
                    return new DataTable();
                }
                quiResult.TableName = "SUCCESS";
                BillSummaryFamilyWise_ErrorMessage = "SUCCESS";
                return quiResult;
            }
            catch (Exception ex)
            {
                // Exceptions are turned into the ref message, so the method does not throw to its
                // caller.
                BillSummaryFamilyWise_ErrorMessage = this.BuildErrorMessage(ex, 0, "BillSummaryFamilyWise", "SUCCESS");
                return quiResult;
            }
        }
        #endregion BillSummaryFamilyWise() --

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. O'NEIL
        /// becomes O''NEIL; null is returned unchanged.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }
    }
}
