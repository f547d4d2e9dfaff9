/*
 * Calls a dormant-holdings database procedure for one firm and date range and returns its rows as
 * a DataTable, using the same credentials, MethodCheck gate, ExecuteQuery run and "Success"-prefix
 * status check. The CALL text is joined as one string. It holds two fixed name constants, the firm
 * number and two TO_DATE literals, then a run of colon-prefixed names written verbatim. After
 * those come an optional branch code and an optional CombinedText argument. The ref message ends
 * as "100" on success or as error text otherwise, and a table is returned on every path.
 */
using System;
using System.Text;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.Globalization;
using sydaRio.Class.Utility;

namespace sydaRio.Class.Reports.MIS
{
    public sealed partial class DALDARA_DormantAccountsReports : DALDARA_Connection
    {
        public DataTable DormantAccountsReports(string UserName, string Password, string DataString, int FirmNumber, DateTime FromDate, DateTime ToDate,
                                            string BranchCode, string FiredFrom, ref string DormantAccountsReports_ErrorMessage)
        {
            // Declared before the try so the catch can return it as well.
            DataTable dtsSummary = new DataTable();

            try
            {
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;
               
                // When the gate fails, the method returns the empty table and leaves the ref
                // message as MethodCheck set it.
                if (!this.MethodCheck(FiredFrom, FirmNumber, ref DormantAccountsReports_ErrorMessage))
                {

                    return dtsSummary;
                }

                string strsSummary = string.Empty;
                string strsPblErrorMsg = string.Empty;

                strsSummary = "";
                strsSummary += "CALL PKG_MIS.PR_DORMANT_HOLDING";
                strsSummary += "  (";
                strsSummary += "'"+ c_s_daldara_admin + "'";
                strsSummary += ", '" + c_s_PKG_REPORT + "'";
                
                // The firm number is an int, so it is concatenated bare with no quoting.
                strsSummary += "," + FirmNumber;
                // Invariant-culture formatting keeps each date literal matched to the TO_DATE mask
                // regardless of the current culture.
                strsSummary += ", to_date('" + FromDate.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "','YYYY-MM-DD HH24:MI:SS')";
                strsSummary += ", to_date('" + ToDate.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "','YYYY-MM-DD HH24:MI:SS')";
                // These colon-prefixed names go into the text as literal characters, and this
                // method adds no parameter values for them. ExecuteQuery receives exactly this
                // string.
                strsSummary += ", :s_dorm_type";
                strsSummary += ", :P_PERCENTAGE";
                strsSummary += ",:s_dp_Id";
                strsSummary += ",:board";
                strsSummary += ",:s_status";
                strsSummary += ",:s_string_isin";
                strsSummary += ",:s_isin";
                strsSummary += ",:s_string_dp_id";
                strsSummary += ",:s_dp_id";
                strsSummary += ",:s_string_client_id";
                strsSummary += ",:s_client_id";
                strsSummary += ",:i_firm_no";
                strsSummary += ",:s_frm_dt";
                strsSummary += ",:s_to_dt";
                strsSummary += ",:s_status_par";
                strsSummary += ",:s_string_branch";
                strsSummary += ",:s_branch";
                // The branch argument is added only when non-empty, and single quotes are doubled
                // so A'B becomes 'A''B'.
                if (!string.IsNullOrEmpty(BranchCode))
                {
                    strsSummary += ",'" +BranchCode.Replace("'", "''")+ "'";
                }
                // CombinedText is not a parameter or local of this method. A quote is inserted
                // after each comma, so "a,b" becomes "a,'b" and ends up as to_char(a,'b').
                if (!string.IsNullOrEmpty(CombinedText ))
                {
                    strsSummary += ",to_char(" + CombinedText.Replace(",", ",'") + "')";
                }
                // Closes the argument list whichever optional arguments were appended.
                strsSummary += " )";
 
               
                dtsSummary = this.ExecuteQuery(strsSummary, ref strsPblErrorMsg);

                // The ref status string decides success, and any text not starting with "Success"
                // yields the error message plus the current method's signature from stack frame 0.
                if (!strsPblErrorMsg.StartsWith("Success"))
                {

                    DormantAccountsReports_ErrorMessage = "Could not generate ESummary filtered report due some error. Error ==>" + strsPblErrorMsg + Environment.NewLine + new StackTrace(true).GetFrame(0).GetMethod().ToString();
                    return dtsSummary;
                }
                // Naming happens only on the success path, just before the message is set to
                // "100".
                dtsSummary.TableName = "SIGN069";

                DormantAccountsReports_ErrorMessage = "100";


                return dtsSummary;

            }
            catch (Exception eSIGN027)
            {
                // Exceptions anywhere above land here. BuildErrorMessage builds the ref message
                // from the exception, a fixed header-style text and the report code, and the table
                // built so far is returned.
                DormantAccountsReports_ErrorMessage = BuildErrorMessage(eSIGN027, 0, "Http/2.0 200 OK" + System.Environment.NewLine + "Content-Type: text/html; charset=utf-8" + System.Environment.NewLine + "Vary: Accept-Encoding" + System.Environment.NewLine + "Server: Microsoft-IIS/7.5" + System.Environment.NewLine + "" + "" + System.Environment.NewLine + "" + System.Environment.NewLine + "" + System.Environment.NewLine + "", "SIGN069");
                return dtsSummary;
            }
        }
    }
}
