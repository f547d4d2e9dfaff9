/*
 * Builds and runs an Oracle query for a client-wise bill summary of one firm, and returns the rows
 * as a DataTable named for its Excel export template. The caller's credentials are stored on the
 * inherited connection before MethodCheck gates the call. Billed clients get one query. For
 * unbilled clients the date range is resolved first, sometimes by a separate lookup query. The
 * outcome is reported through the ref error-message string: the COMPLETE resource text on success,
 * or an aborted or built error message alongside an empty table.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using Oracle.ManagedDataAccess.Client;
using sydaRio.Class.Utility;
using sydaRio.Properties;

namespace sydaRio.Class.Reports
{
    public sealed partial class DALDARA_BillSummaryClientWise : DALDARA_Connection
    {
        /// <summary>
        /// Returns blankDataTable whenever MethodCheck fails or the query's status text does not
        /// start with COMPLETE. If an exception is caught, it returns whatever dtResult holds at
        /// that moment.
        /// </summary>
        public DataTable BillSummaryClientWise(string UserName,string Password,string DataString, Int32 FirmNumber, bool IsBillDate, DateTime BillDate, DateTime FromTranDate, DateTime ToTranDate, string BranchCode, bool UnBilledClients, string FiredFrom, ref string BillSummaryClientWise_ErrorMessage)
        {
            DataTable dtResult = new DataTable();
            try
            {
                // These must be set before MethodCheck and ExecuteQuery, since both run on the
                // inherited connection.
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;
                // MethodCheck writes its own message into the ref parameter, so the method just
                // returns the blank table.
                if (!MethodCheck(FiredFrom, FirmNumber, ref BillSummaryClientWise_ErrorMessage))
                {
                    return blankDataTable;
                }

                string strQuery = string.Empty;
                string strErrorMessage = string.Empty;

                strQuery = string.Empty;

                // The billed and unbilled paths each build their own query text, and both end at
                // the same ExecuteQuery call below.
                if (!UnBilledClients)
                {
                    // Convert.ToChar(39) is the single-quote character, so each token is appended
                    // wrapped in quotes and followed by a comma.
                    strQuery = string.Concat(strQuery, Convert.ToChar(39), "B2B", Convert.ToChar(39), ",");
                    strQuery = string.Concat(strQuery, Convert.ToChar(39), "IBIDIS", Convert.ToChar(39), ",");
                    strQuery = string.Concat(strQuery, Convert.ToChar(39), "BOID", Convert.ToChar(39), ",");
                    strQuery = string.Concat(strQuery, Convert.ToChar(39), "FF", Convert.ToChar(39), ",");
                    strQuery = string.Concat(strQuery, Convert.ToChar(39), "CHGIDATOM", Convert.ToChar(39), ",");
                    strQuery = string.Concat(strQuery, Convert.ToChar(39), "BDPMST", Convert.ToChar(39), ",");
                    // After the six quoted tokens comes a single quote and the firm number; for
                    // firm 5 the text ends in ...,'BDPMST','5.
                    strQuery = string.Format("{0}{1}{2}", strQuery, Convert.ToChar(39), FirmNumber);
                    // CombinedText is filled in the base class; its °BO_ID° placeholder is swapped
                    // for a resource snippet, then inserted into the
                    // CONDITION_Only_Specific_DP_Users format string.
                    if (!string.IsNullOrEmpty(CombinedText))
                    {
                        strQuery = string.Concat(strQuery, string.Format(
                            Resources.ResourceManager.GetString("CONDITION_Only_Specific_DP_Users"),
                            CombinedText.Replace("°BO_ID°", Resources.ResourceManager.GetString("CONDITION_Only_Specific_DP_Users_Fetch"))));
                    }
                    // A bill date filters on BILLDATE alone. Otherwise TTDATE must fall within the
                    // inclusive From/To range, with the DateTime values formatted by the current
                    // culture.
                    if (IsBillDate)
                    {
                        strQuery = string.Concat(strQuery, string.Format("AND BILLDATE = '{0}' ", BillDate));
                    }
                    else
                    {
                        strQuery = string.Concat(strQuery, string.Format("AND TTDATE >= '{0}' ", FromTranDate));
                        strQuery = string.Concat(strQuery, string.Format("AND TTDATE <= '{0}' ", ToTranDate));
                    }
                    // Single quotes in BranchCode are doubled before it is compared with the first
                    // eight characters of CLIENT.
                    if (!string.IsNullOrEmpty(BranchCode))
                    {
                        strQuery = string.Concat(strQuery, string.Format("AND LEFT(CLIENT,8) = '{0}' ", BranchCode.Replace("'", "''")));
                    }
                }
                else
                {
                    // Both strings stay empty unless a date range is found, and both must be
                    // non-empty before the main unbilled query is built.
                    string strBillDate1 = string.Empty;
                    string strBillDate2 = string.Empty;

                    if (IsBillDate)
                    {
                        strQuery = string.Empty;
                        // Start_Date is each transaction date and End_Date is the same date plus
                        // 30 days; a transaction on 01-Mar-2020 gives 31-Mar-2020.
                        strQuery = string.Concat(strQuery, "SELECT DISTINCT TO_CHAR(T.TRANSACTION_DATE, 'DD-Mon-YYYY') AS 'Start_Date', TO_CHAR(T.TRANSACTION_DATE + 30, 'DD-Mon-YYYY') AS 'End_Date' ");
                        strQuery = string.Concat(strQuery, "FROM MIS_VIEW_BO_BILLINGACC_GENLEDGER T ");
                        strQuery = string.Concat(strQuery, "WHERE 1 = 1 ");
                        strQuery = string.Concat(strQuery, string.Format("AND TRANSACTION_DATE >= '{0}'", BillDate));

                        if (!string.IsNullOrEmpty(CombinedText))
                        {
                            strQuery = string.Concat(strQuery, string.Format(
                                Resources.ResourceManager.GetString("CONDITION_Only_Specific_DP_Users"),
                                CombinedText.Replace("°BO_ID°", Resources.ResourceManager.GetString("CONDITION_Only_Specific_DP_Users_Fetch"))));
                        }

                        // Only the first returned row is used, and the DISTINCT rows are not
                        // ordered, so which date pair is picked depends on the database.
                        dtResult = ExecuteQuery(strQuery, ref strErrorMessage);
                        if (dtResult.Rows.Count > 0)
                        {
                            if (!string.IsNullOrEmpty(dtResult.Rows[0].Field<string>("Start_Date")))
                            {
                                strBillDate1 = dtResult.Rows[0].Field<string>("Start_Date");
                            }
                            if (!string.IsNullOrEmpty(dtResult.Rows[0].Field<string>("End_Date")))
                            {
                                strBillDate2 = dtResult.Rows[0].Field<string>("End_Date");
                            }
                        }
                        // The lookup rows are replaced with blankDataTable so that they are never
                        // returned as the report, for example from the catch block.
                        dtResult = blankDataTable;
                    }
                    else
                    {
                        // Without a bill date, the range comes straight from the caller's
                        // transaction dates, formatted by Utils.ValidateDate as yyyy-MM-dd.
                        strBillDate1 = Utils.ValidateDate(ref FromTranDate, "yyyy-MM-dd");
                        strBillDate2 = Utils.ValidateDate(ref ToTranDate, "yyyy-MM-dd");
                    }

                    // If either bound is empty, the main unbilled query is not built here.
                    if (!string.IsNullOrEmpty(strBillDate1) && !string.IsNullOrEmpty(strBillDate2))
                    {
                        strQuery = string.Empty;
                        strQuery = string.Concat(strQuery, "SELECT ");
                        // Start_Date is the bill date as an Oracle date when IsBillDate is set;
                        // otherwise it is a fixed literal string.
                        strQuery = string.Concat(strQuery, string.Format(
                            "{0} AS 'Start_Date', ",
                            IsBillDate ? 
                                string.Format("To_Date('{0}', 'YYYY-MM-DD')", BillDate.ToString("yyyy-MM-dd")) :
                                "'1-Aug-2013'"));
                        strQuery = string.Concat(strQuery, string.Format("To_Date('{0}', 'YYYY-MM-DD') AS 'End_Date', ", strBillDate1));
                        strQuery = string.Concat(strQuery, string.Format("To_Date('{0}', 'YYYY-MM-DD') AS 'End_Date', ", strBillDate2));
                        // This puts the raw °BO_ID° placeholder into the select list; only the
                        // CombinedText conditions further down have the placeholder replaced.
                        strQuery = string.Concat(strQuery, "°BO_ID° AS 'BO ID' ");
                        strQuery = string.Concat(strQuery, "FROM DUAL ");
                        strQuery = string.Concat(strQuery, "LEFT JOIN MIS_REPORTING_BRANCH B ON left(d.bo_id,8) = B.CLIENT_BRANCH_ID ");
                        strQuery = string.Concat(strQuery, "LEFT JOIN mis_firm e ");
                        strQuery = string.Concat(strQuery, "ON cast(b.firm_id as int)  = e.firm_number ");
                        strQuery = string.Format("{0}{1}{2}", strQuery, Convert.ToChar(39), FirmNumber);
                        if (!string.IsNullOrEmpty(CombinedText))
                        {
                            strQuery = string.Concat(strQuery, string.Format(
                                Resources.ResourceManager.GetString("CONDITION_Only_Specific_DP_Users"),
                                CombinedText.Replace("°BO_ID°", "d.BO_ID")));
                        }
                        // The range filters use the resolved bounds and are inclusive at both
                        // ends.
                        strQuery = string.Concat(strQuery, string.Format("AND TRANSACTION_DATE >= To_Date('{0}', 'YYYY-MM-DD') ", strBillDate1));
                        strQuery = string.Concat(strQuery, string.Format("AND TRANSACTION_DATE <= To_Date('{0}', 'YYYY-MM-DD') ", strBillDate2));
                        strQuery = string.Concat(strQuery, "UNION ALL ");
                        strQuery = string.Concat(strQuery, "SELECT distinct d.*, b.branch_name, e.name ");
                        // A client is left out when its BO_ID is in the category 1404007, or when
                        // its BO_STATUS is not '0', or when BO_ACTIVE_DEACTIVE is not '1'.
                        strQuery = string.Concat(strQuery, "WHERE CLIENT NOT IN (SELECT BO_ID FROM V_BO_MASTER WHERE BO_CATEGORY = '1404007' OR (BO_STATUS <> '0' OR BO_ACTIVE_DEACTIVE <> '1')) ");
                        strQuery = string.Concat(strQuery, "AND cast(b.firm_id as int) = ", FirmNumber.ToString());
                        if (!string.IsNullOrEmpty(CombinedText))
                        {
                            strQuery = string.Concat(strQuery, string.Format(
                                Resources.ResourceManager.GetString("CONDITION_Only_Specific_DP_Users"),
                                CombinedText.Replace("°BO_ID°", Resources.ResourceManager.GetString("CONDITION_Only_Specific_DP_Users_Fetch"))));
                        }
                        strQuery = string.Concat(strQuery, string.Format("AND TTDATE >= To_Date('{0}', 'YYYY-MM-DD') ", strBillDate1));
                        strQuery = string.Concat(strQuery, string.Format("AND TTDATE <= To_Date('{0}', 'YYYY-MM-DD') ", strBillDate2));
                        // This applies the same branch-prefix filter as the billed path, with
                        // quotes escaped the same way.
                        if (!string.IsNullOrEmpty(BranchCode))
                        {
                            strQuery = string.Concat(strQuery, string.Format("AND LEFT(CLIENT,8) = '{0}' ", BranchCode.Replace("'", "''")));
                        }
                    }
                }

                // ExecuteQuery reports its outcome through strErrorMessage, which is checked next
                // rather than the row count.
                dtResult = ExecuteQuery(strQuery, ref strErrorMessage);

                // Only the first eight characters are compared, ignoring case. A status shorter
                // than eight characters makes Substring throw, and the catch block then handles
                // it.
                if (string.Compare(strErrorMessage.Substring(0, 8), Resources.ResourceManager.GetString("COMPLETE"), true) != 0)
                {
                    // The abort text is followed by the query's own message and a newline.
                    BillSummaryClientWise_ErrorMessage = string.Concat(Resources.ResourceManager.GetString("PROCEDURE_ABORTED"), strErrorMessage, Environment.NewLine);
                    return blankDataTable;
                }

                // The table name ties the result to its export template, so it is set only on
                // success.
                dtResult.TableName = ExportToExcelTemplates.eDALDARA_BillSummaryClientWise;
                BillSummaryClientWise_ErrorMessage = Resources.ResourceManager.GetString("COMPLETE");
                return dtResult;

            }
            catch (Exception ex)
            {
                // The exception is turned into an information-type message tagged with this
                // report's template name.
                BillSummaryClientWise_ErrorMessage = BuildErrorMessage(ex, Convert.ToInt32(GlobalVariables.enumTypeOfErrors.ET_INFORMATION_MESSAGE), Resources.ResourceManager.GetString("ERRORMESSAGE"), ExportToExcelTemplates.eDALDARA_BillSummaryClientWise);
                // This may be the table built so far rather than blankDataTable, depending on
                // which step threw.
                return dtResult;
            }
        }
    }
}
