/*
 * Builds and runs an Oracle query listing cash and bank entries of one type for a firm, a
 * financial year and an inclusive date range. Optional filters narrow it by account code pattern,
 * account code and name bounds, and voucher number bounds. Lines are grouped and summed, and the
 * result is ordered newest first. The type defaults to receipts, and the payment report reuses
 * this method by changing the type before calling it. Results and errors come back the same way as
 * in the bill summary: a table named "SUCCESS" plus the ref message.
 */
using System;
using System.Web;
using System.Data;
using Oracle.ManagedDataAccess.Client;

using sydaRio.Class.Utility;

using System.Data.SqlClient;
 
namespace sydaRio.Class.Reports
{
    public sealed class DALDARA_CashBankReceipt : DALDARA_Connection
    {

        /// <summary>
        /// Compared against CB_TYPE; "R" by default and set to "P" by DALDARA_CashBankPayment.
        /// Being internal, only code in the same assembly can change it.
        /// </summary>
        internal string TransactionType = "R";
        #region CashBankReceipt()
        /// <summary>
        /// Returns the grouped rows; a failed MethodCheck or query error gives an empty table, and
        /// an exception gives whatever quiResult held.
        /// </summary>
        public DataTable CashBankReceipt(
                                        string UserName,
                                        string Password,
                                        string DataString,
                                        int FirmNumber,
                                        DateTime FromCBDate,
                                        DateTime ToCBDate,
                                        string FromAccountNumber,
                                        string ToAccountNumber,
                                        string FromAccountName,
                                        string ToAccountName,
                                        string FromVoucherNumber,
                                        string ToVoucherNumber,
                                        string UDSAccountNumber,
                                        string FinancialYear,
                                        string FiredFrom,
                                        ref string CashBankReceipt_ErrorMessage)
        {
            DataTable quiResult = new DataTable();            
            try
            {
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;

                #region Fired From Validation
                if (!this.MethodCheck(FiredFrom, FirmNumber, ref CashBankReceipt_ErrorMessage))
                {
                    return new DataTable();
                }
                #endregion

                string InnerSQL = String.Empty;
                string QUIERR = String.Empty;
                // CB_BALANCE and DC are selected bare because they are grouping keys; DC is
                // exposed under the column name AAAA.
                InnerSQL = InnerSQL + "SELECT TL.CB_BALANCE AS CB_BALANCE , ";
                InnerSQL = InnerSQL + "    TL.DC AS AAAA  , ";
                InnerSQL = InnerSQL + "  MAX(TOM.CO_NAME) AS COMPANY_NAME,  ";
                InnerSQL = InnerSQL + "  TL.CB_TYPE, ";
                InnerSQL = InnerSQL + "  MAX(TL.CB_BOOK) AS CB_BOOK, ";
                InnerSQL = InnerSQL + "  MAX(TL.CB_VOUCHERNO) AS CB_VOUCHERNO, ";
                InnerSQL = InnerSQL + "  TL.CB_DATE, ";
                InnerSQL = InnerSQL + "  MAX(TL.CB_ACCCODE) AS CB_ACCCODE, ";
                InnerSQL = InnerSQL + "  MAX(TL.CB_ACCNAME) AS CB_ACCNAME, ";
                // Lines sharing a type, date, insertion time, year, DC and balance are summed into
                // one row, e.g. 100 and 50 give 150. The other columns take MAX each on its own,
                // so account and voucher values in a row need not come from the same line.
                InnerSQL = InnerSQL + "  SUM(TL.CB_LINEAMT) AS CB_LINEAMT, ";
                InnerSQL = InnerSQL + "  MAX(TL.CB_INSTRU) AS CB_INSTRU, ";
                InnerSQL = InnerSQL + "  MAX(TL.CB_NARRATN) AS CB_NARRATN, ";
                InnerSQL = InnerSQL + "  TL.CB_YEARFIN, ";
                InnerSQL = InnerSQL + "  MAX(TR.A_DESCRIPT) AS A_DESCRIPT ";
                InnerSQL = InnerSQL + "  FROM  TRAN_CASHBANK TL , ";
                InnerSQL = InnerSQL + "  NETP_ORG.TBIL_COMPANY TOM , ";
                InnerSQL = InnerSQL + "  TSEC_AUTHENTICATION TR ";
                InnerSQL = InnerSQL + "   WHERE TL.FIRM_NUMBER = " + FirmNumber.ToString();
                // The "ALIAS." prefix in the base-class filter becomes "TL." so it applies to the
                // cash-bank table; the text must begin with a connector such as AND.
                if (!string.IsNullOrEmpty(this.CombinedText))
                {
                    InnerSQL = InnerSQL + string.Format("  {0} ", this.CombinedText.Replace("ALIAS.", "TL."));
                }
                // The type and year are always filtered; a null or empty FinancialYear yields ''
                // in the SQL, which Oracle treats as NULL, so no rows match.
                InnerSQL = InnerSQL + string.Format("  AND TL.CB_TYPE = '{0}' ", SqlText(TransactionType));
                InnerSQL = InnerSQL + string.Format("  AND TL.CB_YEARFIN = '{0}' ", SqlText(FinancialYear));
                // BETWEEN is inclusive at both ends; TO_DATE has no mask, so the text must fit the
                // session's default date format.
                InnerSQL = InnerSQL + string.Format("  AND TL.CB_DATE BETWEEN TO_DATE('{0:dd-MMM-yyyy}') ", FromCBDate);
                InnerSQL = InnerSQL + string.Format("  AND TO_DATE('{0:dd-MMM-yyyy}') ", ToCBDate);
                // IsNullOrEmpty is used here, so a value made only of spaces is still added as a
                // filter. The value is a LIKE pattern, so any wildcards come from the caller.
                if (!string.IsNullOrEmpty(UDSAccountNumber))
                {                    
                    InnerSQL = InnerSQL + string.Format("  AND TL.CB_ACCCODE LIKE '{0}' ", SqlText(UDSAccountNumber));
                }
                if (!string.IsNullOrEmpty(FromAccountNumber))
                {
                    InnerSQL = InnerSQL + string.Format("  AND TL.CB_ACCCODE >= '{0}' ", SqlText(FromAccountNumber));
                }
                if (!string.IsNullOrEmpty(ToAccountNumber))
                {
                    InnerSQL = InnerSQL + string.Format("  AND TL.CB_ACCCODE <= '{0}' ", SqlText(ToAccountNumber));
                }
                if (!string.IsNullOrEmpty(FromAccountName))
                {
                    // Both the column and the bound are trimmed and upper-cased in Oracle, so
                    // padding and case are ignored.
                    InnerSQL = InnerSQL + string.Format("  AND UPPER(TRIM(TL.CB_ACCNAME)) >= UPPER(TRIM('{0}')) ", SqlText(FromAccountName));
                }
                if (!string.IsNullOrEmpty(ToAccountName))
                {
                    InnerSQL = InnerSQL + string.Format("  AND UPPER(TRIM(TL.CB_ACCNAME)) <= UPPER(TRIM('{0}')) ", SqlText(ToAccountName));
                }
                if (!string.IsNullOrEmpty(FromVoucherNumber))
                {
                    InnerSQL = InnerSQL + string.Format("  AND TL.CB_VOUCHERNO >= '{0}' ", SqlText(FromVoucherNumber));
                }
                if (!string.IsNullOrEmpty(ToVoucherNumber))
                {
                    InnerSQL = InnerSQL + string.Format("  AND TL.CB_VOUCHERNO <= '{0}' ", SqlText(ToVoucherNumber));
                }
                // INS_DATE is grouped but not selected; it keeps entries from different insertion
                // times apart and feeds the ORDER BY.
                InnerSQL = InnerSQL + "  GROUP BY TL.CB_TYPE, ";
                InnerSQL = InnerSQL + "  TL.CB_DATE, ";
                InnerSQL = InnerSQL + "  TL.INS_DATE, ";
                InnerSQL = InnerSQL + "  TL.CB_YEARFIN, ";
                InnerSQL = InnerSQL + "    TL.DC , ";
                InnerSQL = InnerSQL + "  TL.CB_BALANCE ";
                // Entries on the same date are ordered by insertion time, latest first.
                InnerSQL = InnerSQL + "  ORDER BY TL.CB_DATE DESC, ";
                InnerSQL = InnerSQL + "  TL.INS_DATE DESC ";

                quiResult = this.ExecuteQuery(InnerSQL, ref QUIERR);
                // Failure only when the error text is non-empty and lacks "Success".
                if ((string.IsNullOrEmpty(QUIERR) == false) && (QUIERR.IndexOf("Success", 0) < 0))
                {
                    CashBankReceipt_ErrorMessage = Class_CatchBlock.SQLParameters + " " + QUIERR;
                    return new DataTable();
                }
                quiResult.TableName = "SUCCESS";
                CashBankReceipt_ErrorMessage = "SUCCESS";
                return quiResult;
            }
            catch (Exception ex)
            {
                CashBankReceipt_ErrorMessage = this.BuildErrorMessage(ex, 0, "CashBankReceipt", "SUCCESS");
                return quiResult;
            }
        }
        #endregion CashBankReceipt() --

        /// <summary>
        /// Doubles single quotes for use inside a quoted SQL literal, e.g. D'SOUZA becomes
        /// D''SOUZA; null passes through.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }
    }
}
