/*
 * Filters a client-wise bill summary from Oracle and returns the rows as a DataSet, reporting
 * failure through a ref string in which a single NUL character means success. The public method
 * copies the credentials into the base connection, checks the call, then turns each optional
 * filter into an " and ..." clause with quotes doubled. A ClientList request runs one query and
 * returns one table. A Report request builds one shared filter, runs two queries at the same time,
 * and reads their tables and error texts back from instance fields once both tasks have finished.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;


using Oracle.ManagedDataAccess.Client;
using ommo = Oracle.ManagedDataAccess.Client;


 

namespace sydaRio.Class.Reports
{
    /// <summary>
    /// Builds the client-wise bill summary queries on top of the connection details held by
    /// DALDARA_Connection. Results land in instance fields, so a single instance should not serve
    /// overlapping calls.
    /// </summary>
    public sealed partial class DALDARA_ClientWiseBillSummary : sydaRio.Class.Utility.DALDARA_Connection
    {
        
        /// <summary>
        /// Error text set only by the bill-list worker; it is cleared before the workers start and
        /// checked after WaitAll, so empty means that worker succeeded.
        /// </summary>
        private string sClientWiseBillReport_ErrorMessage = string.Empty;
        private string sClientWiseBillListing_ErrorMessage = string.Empty;
        /// <summary>
        /// Replaced, not filled, by the bill-list worker. It is added to the result only when
        /// neither worker reported an error.
        /// </summary>
        DataTable dtClientWiseReportDataTable = new DataTable();
        DataTable dtClientListDataTable = new DataTable();

        /// <summary>
        /// Selects the branch taken by ClientWiseBillSummary: ClientList runs one query, and Report
        /// runs two queries at once and returns both tables.
        /// </summary>
        public enum BillSummaryReportType
        {
            ClientList,
            Report
        }

        /// <summary>
        /// Returns null when the call check or a query fails. Returns the DataSet, possibly partly
        /// filled, when an exception is caught. On success the ref message is set to a
        /// one-character NUL string, so callers test for that value rather than for an empty
        /// string.
        /// </summary>
        public DataSet ClientWiseBillSummary(

            //base parameters
            string UserName,
            string Password,
            string DataString,
            int FirmNumber,
            //parameters below can be passed empty strings
            DateTime FromDate,
            DateTime ToDate,
            string BranchCode,
            string FromFamilyCode,
            string ToFamilyCode,
            string UDSClientId,
            string FromClientName,
            string ToClientName,
            string FromClientCode,
            string ToClientCode,
            BillSummaryReportType ReportType,

            string FiredFrom,
            ref string ClientWiseBillSummary_ErrorMessage)
        {
            //Begin of Mandatory paramaters
            DataSet dsSecurity = null;
            // Created before the try block so that the catch block has a DataSet to return.
            dsSecurity = new DataSet();

            try
            {
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;
                // The OraUserName, OraPassword and OraDataString properties are assigned first so
                // that the check, and later queries, run against this caller's connection details.
                if (!MethodCheck(FiredFrom, FirmNumber, ref ClientWiseBillSummary_ErrorMessage))
                {
                    return null;
                }
                // End of mandatory parameters

                string sFinalSQLWhereCondition = string.Empty;
                string sQryException = string.Empty;
                DataTable dtDataTableToReturn = new DataTable();
                // it will enter here if request is "Client List"
                if (ReportType == BillSummaryReportType.ClientList)
                {
                    // Each clause starts with " and ", so the text is meant to follow a condition
                    // already in the query it is appended to.
                    sFinalSQLWhereCondition = sFinalSQLWhereCondition + " and a.c_tran_cd is not null " + "\n";
                    sFinalSQLWhereCondition = sFinalSQLWhereCondition + " and a.n_firmno is not null " + "\n";
                    sFinalSQLWhereCondition = sFinalSQLWhereCondition + " and a.d_vdt is not null " + "\n";
                    sFinalSQLWhereCondition = sFinalSQLWhereCondition + " and a.bl_desc is not null " + "\n";
                    // The firm number is concatenated as an integer, so it needs no quoting,
                    // unlike the string filters below.
                    sFinalSQLWhereCondition = string.Concat(sFinalSQLWhereCondition, " and a.n_firmno = " , FirmNumber);
                    // The Oracle mask expects month/day/year with 12-hour time and AM/PM, so the
                    // dates are written in that layout whatever the thread culture.
                    sFinalSQLWhereCondition = sFinalSQLWhereCondition + " and a.d_vdt >= to_date('" + FromDate.ToString("MM/dd/yyyy hh:mm:ss tt", System.Globalization.CultureInfo.InvariantCulture) + "','" + "MM/DD/YYYY HH:MI:SS AM" + "')";
                    sFinalSQLWhereCondition = sFinalSQLWhereCondition + " and a.d_vdt <= to_date('" + ToDate.ToString("MM/dd/yyyy hh:mm:ss tt", System.Globalization.CultureInfo.InvariantCulture) + "','" + "MM/DD/YYYY HH:MI:SS AM" + "')";
                    if (!IsEmptyString(CombinedText))
                    {
                        sFinalSQLWhereCondition = sFinalSQLWhereCondition + string.Format("", CombinedText.Replace("", ""));
                    }
                    
                    if (!IsEmptyString(BranchCode))
                    {
                        sFinalSQLWhereCondition = sFinalSQLWhereCondition + " and a.c_branch_cd = '" + QuoteSqlValue(BranchCode) + "'";
                    }
                    if (!IsEmptyString(BranchCode))
                    {
                        sFinalSQLWhereCondition = sFinalSQLWhereCondition + " and a.c_branch_cd = '" + QuoteSqlValue(BranchCode) + "'";
                    }
                    if (!IsEmptyString(FromFamilyCode))
                    {
                        // Family codes are matched as an inclusive string range. Either end may be
                        // left empty to leave that side open; for example, From "F10" alone keeps
                        // every code at or above "F10" in Oracle string order.
                        sFinalSQLWhereCondition = sFinalSQLWhereCondition + " and c_fm_code >= '" + QuoteSqlValue(FromFamilyCode) + "'";
                    }
                    if (!IsEmptyString(ToFamilyCode))
                    {
                        sFinalSQLWhereCondition = sFinalSQLWhereCondition + " and c_fm_code <= '" + QuoteSqlValue(ToFamilyCode) + "'";
                    }
                    if (!IsEmptyString(UDSClientId))
                    {
                        sFinalSQLWhereCondition = sFinalSQLWhereCondition + " and c_uds_clientid = '" + QuoteSqlValue(UDSClientId) + "'";
                    }
                    if (!IsEmptyString(FromClientName))
                    {
                        // Both sides are upper-cased, so the name range ignores case: From "smith"
                        // is compared as "SMITH" against upper(c_first_hldr).
                        sFinalSQLWhereCondition = string.Concat(sFinalSQLWhereCondition, " and upper(c_first_hldr) >= '", QuoteSqlValue(FromClientName.ToUpper()), "'");
                    }
                    if (!IsEmptyString(ToClientName))
                    {
                        sFinalSQLWhereCondition = string.Concat(sFinalSQLWhereCondition, " and upper(c_first_hldr) <= '", QuoteSqlValue(ToClientName.ToUpper()), "'");
                    }
                    if (!IsEmptyString(FromClientCode))
                    {
                        sFinalSQLWhereCondition = sFinalSQLWhereCondition + " and c_cd >= '" + QuoteSqlValue(FromClientCode) + "'";
                    }
                    if (!IsEmptyString(ToClientCode))
                    {
                        sFinalSQLWhereCondition = sFinalSQLWhereCondition + " and c_cd <= '" + QuoteSqlValue(ToClientCode) + "'";
                    }


                    // Only the clause text built above is passed in, and ExecuteQuery signals
                    // failure through sQryException rather than by throwing.
                    dtDataTableToReturn = ExecuteQuery(sFinalSQLWhereCondition, ref sQryException);
                    // The code treats a first character of NUL as the success marker. Any other
                    // text is returned to the caller prefixed with the name of the ErrorOccured
                    // code, and the method returns null without building a DataSet.
                    if (sQryException.Substring(0, 1) != Convert.ToString(Convert.ToChar(0x0)))
                    {
                        ClientWiseBillSummary_ErrorMessage = string.Concat(Convert.ToString(ClientWiseBillSummary_errorno.ErrorOccured), sQryException, Environment.NewLine);
                        return null;
                    }
                    // Callers can find the table by this name as well as by index 0.
                    dtDataTableToReturn.TableName = "ClientListinTable";

                    dsSecurity.Tables.Add(dtDataTableToReturn);
                }
                else if (ReportType == BillSummaryReportType.Report)
                {
                    string sFirstQuery = string.Empty;
                    string sSecondQuery = string.Empty;
                    string sFirstQueryFooter = string.Empty;
                    // Clearing both worker messages here prevents an error left from an earlier
                    // call on this instance from failing the current one.
                    sClientWiseBillReport_ErrorMessage = string.Empty;
                    sClientWiseBillListing_ErrorMessage = string.Empty;
                    sSecondQuery = sSecondQuery + "";
                    sSecondQuery = sSecondQuery + "";
                    sFirstQuery = sFirstQuery + "";
                    sFirstQuery = sFirstQuery + "";
                    sFirstQuery = sFirstQuery + "";
                    sFirstQuery = sFirstQuery + "";
                    sFirstQuery = sFirstQuery + "";
                    sFirstQuery = sFirstQuery + "";
                    sFirstQuery = sFirstQuery + "";
                    sFirstQuery = sFirstQuery + "";
                    sFirstQuery = sFirstQuery + "";
                    sFirstQuery = sFirstQuery + "";
                    sFirstQuery = sFirstQuery + "";
                    sFirstQuery = sFirstQuery + "";
                    sFirstQuery = sFirstQuery + "";
                    sFirstQuery = sFirstQuery + "";
                    sFirstQuery = sFirstQuery + "";
                    sFirstQuery = sFirstQuery + "";
                    sFirstQuery = sFirstQuery + "";
                    sFirstQuery = sFirstQuery + "";
                    sFirstQuery = sFirstQuery + "";
                    sFirstQuery = sFirstQuery + "";
                    sFirstQuery = sFirstQuery + "";
                    sFirstQuery = sFirstQuery + "";
                    sFirstQuery = sFirstQuery + "";
                    sFirstQuery = sFirstQuery + "";
                    sFirstQuery = sFirstQuery + "";
                    sFirstQuery = sFirstQuery + "";
                    sFirstQuery = sFirstQuery + "";
                    sFirstQuery = sFirstQuery + "";
                    sFirstQuery = sFirstQuery + "";
                    sFirstQueryFooter = sFirstQueryFooter + "";
                    sFirstQueryFooter = sFirstQueryFooter + "";
                    sFirstQueryFooter = sFirstQueryFooter + "";

                    // Built once and appended to both report queries, so the two result tables
                    // cover the same firm, dates and client ranges.
                    string sFirmwiseWhereCondition = string.Empty;
                    sFirmwiseWhereCondition = sFirmwiseWhereCondition + " and a.c_tran_cd is not null " + "\n";
                    sFirmwiseWhereCondition = string.Concat(sFirmwiseWhereCondition, " and a.n_firmno = ", FirmNumber);
                    if (!IsEmptyString(CombinedText))
                    {
                        sFirmwiseWhereCondition = sFirmwiseWhereCondition + string.Format("", CombinedText.Replace("", ""));
                    }
                    sFirmwiseWhereCondition = sFirmwiseWhereCondition + " and a.d_vdt >= to_date('" + FromDate.ToString("MM/dd/yyyy hh:mm:ss tt", System.Globalization.CultureInfo.InvariantCulture) + "','" + "MM/DD/YYYY HH:MI:SS AM" + "')";
                    sFirmwiseWhereCondition = sFirmwiseWhereCondition + " and a.d_vdt <= to_date('" + ToDate.ToString("MM/dd/yyyy hh:mm:ss tt", System.Globalization.CultureInfo.InvariantCulture) + "','" + "MM/DD/YYYY HH:MI:SS AM" + "')";
                    if (!IsEmptyString(BranchCode))
                    {
                        sFirmwiseWhereCondition = sFirmwiseWhereCondition + " and a.c_branch_cd = '" + QuoteSqlValue(BranchCode) + "'";
                    }
                    if (!IsEmptyString(BranchCode))
                    {
                        sFirmwiseWhereCondition = sFirmwiseWhereCondition + " and a.c_branch_cd = '" + QuoteSqlValue(BranchCode) + "'";
                    }
                    if (!IsEmptyString(FromFamilyCode))
                    {
                        sFirmwiseWhereCondition = sFirmwiseWhereCondition + " and c_fm_code >= '" + QuoteSqlValue(FromFamilyCode) + "'";
                    }
                    if (!IsEmptyString(ToFamilyCode))
                    {
                        sFirmwiseWhereCondition = sFirmwiseWhereCondition + " and c_fm_code <= '" + QuoteSqlValue(ToFamilyCode) + "'";
                    }
                    if (!IsEmptyString(UDSClientId))
                    {
                        sFirmwiseWhereCondition = sFirmwiseWhereCondition + " and c_uds_clientid = '" + QuoteSqlValue(UDSClientId) + "'";
                    }
                    if (!IsEmptyString(FromClientName))
                    {
                        // The whole fragment, SQL keywords included, is upper-cased after quoting.
                        // Oracle keywords and unquoted names ignore case, and doubling quotes does
                        // not depend on case, so the result matches the ToClientName form below.
                        sFirmwiseWhereCondition = string.Concat(sFirmwiseWhereCondition, (" and upper(c_first_hldr) >= '" + QuoteSqlValue(FromClientName) + "'").ToUpper());
                    }
                    if (!IsEmptyString(ToClientName))
                    {
                        sFirmwiseWhereCondition = string.Concat(sFirmwiseWhereCondition, " and upper(c_first_hldr) <= '", QuoteSqlValue(ToClientName.ToUpper()), "'");
                    }
                    if (!IsEmptyString(FromClientCode))
                    {
                        sFirmwiseWhereCondition = sFirmwiseWhereCondition + " and c_cd >= '" + QuoteSqlValue(FromClientCode) + "'";
                    }
                    if (!IsEmptyString(ToClientCode))
                    { 
                        sFirmwiseWhereCondition = sFirmwiseWhereCondition + " and c_cd <= '" + QuoteSqlValue(ToClientCode) + "'";

                    }
                    // The two queries run in parallel. Each lambda writes only its own table field
                    // and its own error field, so the workers share no state with each other.
                    System.Threading.Tasks.Task[] tasksForClientWiseBillSummary = new System.Threading.Tasks.Task[2];
                    tasksForClientWiseBillSummary[0] = System.Threading.Tasks.Task.Factory.StartNew(() => ClientWiseBillSummary_GetDetails_ClientWiseBillList(string.Concat(sFirstQuery, sFirmwiseWhereCondition, sFirstQueryFooter)));
                    tasksForClientWiseBillSummary[1] = System.Threading.Tasks.Task.Factory.StartNew(() => ClientWiseBillSummary_GetDetails_ForClientList(sSecondQuery + sFirmwiseWhereCondition));
                    // The caller's thread blocks here until both queries finish. The fields read
                    // below are only valid after this point.
                    System.Threading.Tasks.Task.WaitAll(tasksForClientWiseBillSummary);
                    // Worker messages are appended to whatever text the ref argument already held,
                    // so a report failure can list both query errors one after the other.
                    if (!IsEmptyString(sClientWiseBillReport_ErrorMessage))
                    {
                        ClientWiseBillSummary_ErrorMessage = ClientWiseBillSummary_ErrorMessage + sClientWiseBillReport_ErrorMessage;
                    }
                    if (!IsEmptyString(sClientWiseBillListing_ErrorMessage))
                    {
                        ClientWiseBillSummary_ErrorMessage = ClientWiseBillSummary_ErrorMessage + sClientWiseBillListing_ErrorMessage;
                    }
                    // Any non-empty text, including text the caller passed in, makes the method
                    // return null instead of a partial DataSet.
                    if (!IsEmptyString(ClientWiseBillSummary_ErrorMessage))
                    {
                        return null;
                    }
                    // Order matters for callers that read by index: the client listing goes at
                    // index 0 and the bill report at index 1.
                    dsSecurity.Tables.Add(dtClientListDataTable);
                    dsSecurity.Tables.Add(dtClientWiseReportDataTable);
                }
                // A one-character NUL string tells callers that the call succeeded; it is the same
                // marker the query checks compare against.
                ClientWiseBillSummary_ErrorMessage = Convert.ToString(Convert.ToChar(0x0));
                return dsSecurity;
            }
            catch (Exception ex)
            {
                // A caught exception still returns the DataSet created earlier. In the Report path
                // no tables have been added by then, but a caller may get an empty DataSet
                // together with this message.
                ClientWiseBillSummary_ErrorMessage = BuildErrorMessage(ex, (int)ClientWiseBillSummary_errorno.ErrorOccured, Convert.ToString(ClientWiseBillSummary_errorno.noerror), "ClientListinTable");
                return dsSecurity;
            }
        }

        /// <summary>
        /// Runs on a worker task. It reports only through dtClientWiseReportDataTable and
        /// sClientWiseBillReport_ErrorMessage, because the task result is not used.
        /// </summary>
        private void ClientWiseBillSummary_GetDetails_ClientWiseBillList(String sFinalSQLWhereCondition)
        {
            try
            {
                string sQryException = string.Empty;
                // The field is overwritten with the new table, so a DataTable from an earlier call
                // is not reused.
                dtClientWiseReportDataTable = ExecuteQuery(sFinalSQLWhereCondition, ref sQryException);
                if (sQryException.Substring(0, 1) != Convert.ToString(Convert.ToChar(0x0)))
                {
                    // The query error is stored with a fixed prefix. The caller sees it appended
                    // to its ref message after WaitAll.
                    sClientWiseBillReport_ErrorMessage = string.Concat("Unable to get Firm Wise Bill Report", sQryException, Environment.NewLine);
                    return;
                }
                // Named so that the report table can be found by name in the returned DataSet.
                dtClientWiseReportDataTable.TableName = "ClientWiseBillReportInTable";
            }
            catch (Exception ex)
            {
                sClientWiseBillReport_ErrorMessage = BuildErrorMessage(ex, (int)ClientWiseBillSummary_errorno.ErrorOccured, Convert.ToString(ClientWiseBillSummary_errorno.noerror), "ClientWiseBillReportInTable");
            }
        }

        /// <summary>
        /// Mirrors the bill-list worker but writes dtClientListDataTable and
        /// sClientWiseBillListing_ErrorMessage, so the two tasks never write the same field.
        /// </summary>
        private void ClientWiseBillSummary_GetDetails_ForClientList(String sFinalSQLWhereCondition)
        {
            try
            {
                string sQryException = string.Empty;
                dtClientListDataTable = ExecuteQuery(sFinalSQLWhereCondition, ref sQryException);
                if (sQryException.Substring(0, 1) != Convert.ToString(Convert.ToChar(0x0)))
                {
                    sClientWiseBillListing_ErrorMessage = string.Concat("Unable to get Firm Wise Bill Report", sQryException, Environment.NewLine);
                    return;
                }
                dtClientListDataTable.TableName = "ClientWiseBillListingInTable";
            }
            catch (Exception ex)
            {
                sClientWiseBillListing_ErrorMessage = BuildErrorMessage(ex, (int)ClientWiseBillSummary_errorno.ErrorOccured, Convert.ToString(ClientWiseBillSummary_errorno.noerror), "ClientWiseBillListingInTable");
            }
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside its quoted SQL string: O'Neil
        /// becomes O''Neil. Null is returned unchanged.
        /// </summary>
        private static string QuoteSqlValue(string sValue)
        {
            return sValue == null ? sValue : sValue.Replace("'", "''");
        }
    }
}
