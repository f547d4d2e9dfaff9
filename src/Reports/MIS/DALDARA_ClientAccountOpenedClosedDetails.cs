/*
 * Lists client accounts from the view V_PEC_ACCOUNTOPENEDCLOSED for one firm, selecting either
 * accounts opened in a date range or accounts closed in it. Both branches build the same column
 * list as one ad hoc SQL string. They differ in the date column they filter on and the
 * ACTIVEDEACTIVE codes they accept, and then share the branch filter, the ordering, the execution
 * and the error reporting.
 */
using System;
using System.Data;
using System.Globalization;
using sydaRio.Class.Utility;

namespace sydaRio.Class.Reports.MIS
{
    /// <summary>
    /// Inherits the credentials, MethodCheck, ExecuteQuery and BuildErrorMessage from its base, so
    /// each call sets the connection state on this instance first.
    /// </summary>
    public sealed class DALDARA_ClientAccountOpenedClosedDetails : DALDARA_Connection
    {
        public DALDARA_ClientAccountOpenedClosedDetails()
        { }
        /// <summary>
        /// Chooses which of the two WHERE clauses the query uses.
        /// </summary>
        public enum AccountType
        {
            Opened,
            Closed
        }
        /// <summary>
        /// OnlyActiveClients only affects the Opened branch. Errors are returned through the ref
        /// message, and success sets it to CommonData.SuccessStatus with the table named
        /// CommonData.TableName.
        /// </summary>
        public DataTable ClientAccountOpenedClosedDetails(string UserName, string Password, string DataString, int FirmNumber, DateTime FromDate, DateTime ToDate, string BranchCode, bool OnlyActiveClients, AccountType ClientAccountType, string FiredFrom, ref string ClientAccountOpenedClosedDetails_ErrorMessage)
        {
            DataTable result = new DataTable();
            string Query = string.Empty;
            string Error = string.Empty;
            try
            {
                OraUserName = UserName;
                OraPassword = Password;
                OraDataString = DataString;

                // On a failed check the caller gets an empty table and whatever MethodCheck left
                // in the message it received by reference.
                if (!MethodCheck(FiredFrom, FirmNumber, ref ClientAccountOpenedClosedDetails_ErrorMessage)) return new DataTable();

                // Reads without waiting on other transactions' locks, so uncommitted rows can
                // appear in the result.
                Query = Query + "SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED" + System.Environment.NewLine;


                // Opened accounts are filtered on TRANSDATE, while closed accounts are filtered on
                // ACCOUNTCLOSINGDATE.
                if (ClientAccountType == AccountType.Opened)
                {
                    Query = Query + "\n SELECT DISTINCT" + System.Environment.NewLine;
                    Query = Query + "\n ACCEPTSTATUS 'ACCT.STATUS'," + System.Environment.NewLine;
                    Query = Query + "\n CDSLSTATUS 'CDSL.STATUS'," + System.Environment.NewLine;
                    Query = Query + "\n CDSLOPENDATE 'CDSL.OPEN.DATE'," + System.Environment.NewLine;
                    Query = Query + "\n ACCOUNTCLOSINGDATE 'CDSL.CLOSED.DATE'," + System.Environment.NewLine;
                    Query = Query + "\n CLIENTCATEGORY 'ACCT.CATEGORY'," + System.Environment.NewLine;
                    // A quoted name placed directly after a column, as in BRANCHCODE'BRANCH CODE',
                    // is a column alias in T-SQL, just like AS.
                    Query = Query + "\n BRANCHCODE'BRANCH CODE',GROUPCODE AS 'FMLY.CODE'" + System.Environment.NewLine;
                    Query = Query + "\n ,CLIENTCODE'CLIENT CODE',CLIENTTYPE 'ACCT.TYPE'," + System.Environment.NewLine;
                    // Under SQL Server's default null concatenation setting, a NULL TITLE or
                    // CLIENTNAME1 makes the whole first-name column NULL.
                    Query = Query + "\n TITLE + ' ' + CLIENTNAME1 'ACCT.HOLDER.FIRST.NAME'," + System.Environment.NewLine;
                    Query = Query + "\n CLIENTNAME2'ACCT.HOLDER.SECOND.NAME'," + System.Environment.NewLine;
                    Query = Query + "\n CLIENTNAME3 'ACCT.HOLDER.THIRD.NAME'" + System.Environment.NewLine;
                    Query = Query + "\n FROM V_PEC_ACCOUNTOPENEDCLOSED" + System.Environment.NewLine;
                    // Query is used as the format string, which works only while the text before
                    // it holds no braces.
                    Query = String.Format(Query + "\n WHERE FIRMNUMBER = {0}", FirmNumber);
                    // BETWEEN includes both ends, and the full timestamp is sent. A ToDate at
                    // midnight therefore matches only rows stamped exactly at that instant on its
                    // last day, not the rest of that day.
                    Query = Query + String.Format(CultureInfo.InvariantCulture, "\n AND TRANSDATE BETWEEN  '{0:yyyy-MM-ddTHH:mm:ss}' AND '{1:yyyy-MM-ddTHH:mm:ss}' ", FromDate, ToDate);
                    if (!StringOperation.IsBlankString(BranchCode))
                    {
                        Query = Query + string.Format("\n AND ISNULL(BRANCHCODE,'') = '{0}'", BranchCode.Replace("'", "''"));
                    }
                    // The active-only option keeps two of the four ACTIVEDEACTIVE codes that the
                    // Opened branch accepts, and ISNULL turns a NULL code into '' so it matches
                    // none of them.
                    if (OnlyActiveClients)
                    {
                        Query = Query + "\n AND ISNULL(ACTIVEDEACTIVE,'') IN ('5', '99')" + System.Environment.NewLine;
                    }
                    else
                    {
                        Query = Query + "\n AND ISNULL(ACTIVEDEACTIVE,'') IN ('5', '99', '1','97')" + System.Environment.NewLine;
                    }
                }
                else
                {
                    // The closed branch accepts only codes '1' and '97', whatever
                    // OnlyActiveClients says.
                    Query = Query + "\n SELECT DISTINCT" + System.Environment.NewLine;
                    Query = Query + "\n ACCEPTSTATUS 'ACCT.STATUS'," + System.Environment.NewLine;
                    Query = Query + "\n CDSLSTATUS 'CDSL.STATUS'," + System.Environment.NewLine;
                    Query = Query + "\n CDSLOPENDATE 'CDSL.OPEN.DATE'," + System.Environment.NewLine;
                    Query = Query + "\n ACCOUNTCLOSINGDATE 'CDSL.CLOSED.DATE'," + System.Environment.NewLine;
                    Query = Query + "\n CLIENTCATEGORY 'ACCT.CATEGORY'," + System.Environment.NewLine;
                    Query = Query + "\n BRANCHCODE'BRANCH CODE',GROUPCODE AS 'FMLY.CODE'" + System.Environment.NewLine;
                    Query = Query + "\n ,CLIENTCODE'CLIENT CODE',CLIENTTYPE 'ACCT.TYPE'," + System.Environment.NewLine;
                    Query = Query + "\n TITLE + ' ' + CLIENTNAME1 'ACCT.HOLDER.FIRST.NAME'," + System.Environment.NewLine;
                    Query = Query + "\n CLIENTNAME2'ACCT.HOLDER.SECOND.NAME'," + System.Environment.NewLine;
                    Query = Query + "\n CLIENTNAME3 'ACCT.HOLDER.THIRD.NAME'" + System.Environment.NewLine;
                    Query = Query + "\n FROM V_PEC_ACCOUNTOPENEDCLOSED" + System.Environment.NewLine;
                    Query = String.Format(Query + "\n WHERE FIRMNUMBER = {0}", FirmNumber);
                    Query = Query + String.Format(CultureInfo.InvariantCulture, "\n AND ACCOUNTCLOSINGDATE BETWEEN  '{0:yyyy-MM-ddTHH:mm:ss}' AND '{1:yyyy-MM-ddTHH:mm:ss}' ", FromDate, ToDate);
                    Query = Query + "\n AND ISNULL(ACTIVEDEACTIVE,'') IN ('1','97')" + System.Environment.NewLine;
                }

                // This comparison runs for both branches. A row with a NULL BRANCHCODE never
                // equals the supplied code, so it drops out whenever a branch is given.
                if (!StringOperation.IsBlankString(BranchCode))
                { 
                    Query = Query + String.Format("\n AND BRANCHCODE = '{0}'", BranchCode.Replace("'", "''")) + Environment.NewLine;
                }

                // Sorts by the first selected column, the account status.
                Query = Query + "\n ORDER BY 1";

                result = ExecuteQuery(Query, ref Error);
                // ExecuteQuery signals failure through Error rather than by throwing, and here the
                // result is returned as ExecuteQuery left it.
                if (StringOperation.IsBlankString(Error) == false)
                {
                    ClientAccountOpenedClosedDetails_ErrorMessage = StringOperation.FormatString(CommonData.ErrorOccurred, "", Error);
                    return result;
                }
                result.TableName = CommonData.TableName;
                ClientAccountOpenedClosedDetails_ErrorMessage = CommonData.SuccessStatus;
                return result;
            }
            catch (Exception ex)
            {
                // Returns result as it stands, which is the empty table created at the start
                // unless ExecuteQuery had already returned.
                ClientAccountOpenedClosedDetails_ErrorMessage = BuildErrorMessage(ex, ModuleNumber.MIS, CommonData.ErrorOccurred, CommonData.TableName);
                return result;
            }
        }
    }
}
