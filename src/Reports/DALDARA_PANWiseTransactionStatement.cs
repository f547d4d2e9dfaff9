/*
 * Builds one transaction statement for every client account tied to a PAN. A PAN lookup request
 * goes through ExecuteQuery, and its Client_ID rows are joined into one node list. That list is
 * passed to a ClientWiseTransaction instance that shares this object's DBConnection. Unlike the
 * holding statement, the callee writes its status straight into the caller's ref error message, so
 * a failure code reaches the caller with its prefix intact.
 */
using System;
using System.Data;
using sydaRio.Class.Utility;

namespace sydaRio.Class.Reports
{
    public sealed class DALDARA_PANWiseTransactionStatement : DALDARA_Connection
    {
        public DALDARA_PANWiseTransactionStatement()
        {

        }
        /// <summary>
        /// An empty DataSet comes back when the lookup fails or no client is found; success is
        /// signalled by the error message being exactly "00".
        /// </summary>
        public DataSet PANWiseTransactionStatement(string UserName, string Password, string DataString, DateTime FromTransactionDate, DateTime ToTransactionDate, string PANDetails, int FirmNumber, bool IsIncludeClosedAccount, string FiredFrom, string ReportOption, ref string PANWiseTransactionStatement_ErrorMessage)
        {
            DataSet ds_Message = new System.Data.DataSet();
            DALDARA_ClientWiseTransaction objClientWiseTransaction = new DALDARA_ClientWiseTransaction();
            objClientWiseTransaction.DBConnection = this.DBConnection;
            try
            {
                // Credentials go onto the inherited connection fields before the lookup query
                // runs.
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;
                string PANStr_Out = string.Empty;
                string responseXmlString = string.Empty;
                DataTable responseDataTable = new DataTable();
                string requestString = "";
                requestString = requestString + DALDARA_Utility.LoadXMLHeader();
                requestString = requestString + DALDARA_Utility.WriteVoucherNode(FirmNumber);
                requestString = requestString + DALDARA_Utility.WritePANNode(PANDetails);
                responseDataTable = ExecuteQuery(requestString, ref PANStr_Out);

                // A status such as "12..." fails this two-character check and is returned as
                // "Error Code 12..." with a trailing newline.
                if (PANStr_Out.Substring(0, 2) != "00")
                {
                    PANWiseTransactionStatement_ErrorMessage = "Error Code " + PANStr_Out + Environment.NewLine;
                    return ds_Message;
                }
                foreach (DataRow row in responseDataTable.Rows)
                {
                    // Each row contributes one node built from its Client_ID column.
                    responseXmlString = responseXmlString + DALDARA_Utility.WriteClientIDNode(row.Field<String>("Client_ID"));
                }
                if (responseXmlString.Length > 0)
                {
                    // Drops the final character of the joined nodes before they are forwarded as
                    // the client list.
                    responseXmlString = responseXmlString.Substring(0, responseXmlString.Length - 1);
                }
                else
                {
                    PANWiseTransactionStatement_ErrorMessage = "No ClientIds Associate with the PAN";
                    return ds_Message;
                }

                // The ref message is passed straight through, so whatever the callee stores
                // becomes this method's status.
                ds_Message = objClientWiseTransaction.ClientWiseTransaction(UserName, Password, DataString, FromTransactionDate, ToTransactionDate, false, string.Empty, string.Empty, string.Empty, string.Empty, responseXmlString, string.Empty, string.Empty, string.Empty, string.Empty, FirmNumber, 0, string.Empty, FiredFrom, false, false, false, false, false, ReportOption, string.Empty, IsIncludeClosedAccount, false, DateTime.MinValue, DateTime.MinValue, ref PANWiseTransactionStatement_ErrorMessage);
                // A status other than "00" is returned exactly as the callee wrote it, without
                // stripping the code.
                if (PANWiseTransactionStatement_ErrorMessage.Substring(0, 2) != "00")
                {
                    return ds_Message;
                }
                // Resets the status to the bare "00" success code.
                PANWiseTransactionStatement_ErrorMessage = "00";
            }
            catch (Exception ex)
            {
                // Exceptions, including a status too short for Substring, are turned into a
                // message by BuildErrorMessage.
                PANWiseTransactionStatement_ErrorMessage = BuildErrorMessage(ex, 30, "DALDARA_PANWiseTransactionStatement", ",Method=PANWiseTransactionStatement");
            }
            return ds_Message;
        }
    }
}
