/*
 * Resolves a PAN to its client IDs and produces one holding statement covering all of them. The
 * caller's credentials are stored on the inherited connection fields, and a request built from the
 * firm number and PAN details goes to ExecuteQuery. Each returned Client_ID row becomes one node
 * in a combined list. That list is handed to a ClientWiseHolding instance that shares this
 * object's DBConnection, and the outcome is reported through the ref error message, where "00"
 * means success.
 */
using System;
using System.Data;
using sydaRio.Class.Utility;

namespace sydaRio.Class.Reports
{
    public sealed class DALDARA_PANWiseHoldingStatement : DALDARA_Connection
    {
        public DALDARA_PANWiseHoldingStatement()
        {

        }
        /// <summary>
        /// An empty DataSet comes back on every early exit, so callers must check
        /// PANWiseHoldingStatement_ErrorMessage, which is set to "00" only after the holding report
        /// succeeds.
        /// </summary>
        public DataSet PANWiseHoldingStatement(string UserName, string Password, string DataString, DateTime HoldingDate, DateTime ClosingDate, string PANDetails, int FirmNumber, string FiredFrom, string ReportOption, bool IsIncludeClosedAccount, ref string PANWiseHoldingStatement_ErrorMessage)
        {
            DataSet ds_Message = new System.Data.DataSet();
            DALDARA_ClientWiseHolding objClientWiseHolding = new DALDARA_ClientWiseHolding();
            // Sharing the connection makes the delegated holding query run on the same
            // DBConnection this instance uses.
            objClientWiseHolding.DBConnection = this.DBConnection;
            try
            {
                // These fields are set before ExecuteQuery so the PAN lookup runs with the
                // caller's credentials.
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;
                string PANStr_Out = string.Empty;
                string responseXmlString = string.Empty;
                DataTable responseDataTable = new DataTable();
                string requestString = "";
                // The request is assembled in a fixed order: header, then firm node, then PAN
                // node.
                requestString = requestString + DALDARA_Utility.LoadXMLHeader();
                requestString = requestString + DALDARA_Utility.WriteVoucherNode(FirmNumber);
                requestString = requestString + DALDARA_Utility.WritePANNode(PANDetails);
                responseDataTable = ExecuteQuery(requestString, ref PANStr_Out);

                // Only the first two characters are compared; a status such as "07..." yields
                // "Error Code 07..." plus a newline, with an empty DataSet.
                if (PANStr_Out.Substring(0, 2) != "00")
                {
                    PANWiseHoldingStatement_ErrorMessage = "Error Code " + PANStr_Out + Environment.NewLine;
                    return ds_Message;
                }
                foreach (DataRow row in responseDataTable.Rows)
                {
                    responseXmlString = responseXmlString + DALDARA_Utility.WriteClientIDNode(row.Field<String>("Client_ID"));
                }
                if (responseXmlString.Length > 0)
                {
                    // Drops the last character of the combined list, so a 12-character list keeps
                    // its first 11.
                    responseXmlString = responseXmlString.Substring(0, responseXmlString.Length - 1);
                }
                else
                {
                    // Zero rows leave the list empty, so the holding report is never requested.
                    PANWiseHoldingStatement_ErrorMessage = "No ClientIds Associate with the PAN";
                    return ds_Message;
                }

                // Only the client list, dates, firm number, source, report option and
                // closed-account flag are forwarded; every other filter is passed as empty, false,
                // zero or DateTime.MinValue.
                ds_Message = objClientWiseHolding.ClientWiseHolding(UserName, Password, DataString, HoldingDate, ClosingDate, false, false, string.Empty, string.Empty, string.Empty, string.Empty, responseXmlString, string.Empty, string.Empty, string.Empty, string.Empty, FirmNumber, 0, string.Empty, FiredFrom, false, false, ReportOption, false, IsIncludeClosedAccount, false, DateTime.MinValue, DateTime.MinValue);
                if (objClientWiseHolding.ClientWiseHolding_ErrorMessage.Substring(0, 2) != "00")
                {
                    // The callee's status starts with a two-character code, which is stripped here
                    // so the caller receives only the message text.
                    PANWiseHoldingStatement_ErrorMessage = objClientWiseHolding.ClientWiseHolding_ErrorMessage.Substring(2);
                    return ds_Message;
                }
                else
                {
                    PANWiseHoldingStatement_ErrorMessage = "00";
                }
            }
            catch (Exception ex)
            {
                // Any exception, including Substring on a status shorter than two characters,
                // becomes a message from BuildErrorMessage, and ds_Message is returned as it
                // stands.
                PANWiseHoldingStatement_ErrorMessage = BuildErrorMessage(ex, 30, "DALDARA_PANWiseHoldingStatement", ",Method=PANWiseHoldingStatement");
            }
            return ds_Message;
        }
    }
}
