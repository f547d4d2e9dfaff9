/*
 * Reads and writes one firm's group records through the inherited connection layer, following the
 * same pattern as the debarred-entity class. Each public method stores the caller's credentials
 * and firm number on the instance, builds a request, passes it to the base class and reports the
 * outcome through a ref message. The read path joins a query string for ExecuteQuery and names the
 * result GroupMaster_Table. The write path sends Name=value entries in a fixed order to
 * ExecuteParameterizedQuery.
 */
using System;
using System.Collections;
using System.Data;
using sydaRio.Class.Utility;

namespace sydaRio.Class.Masters
{
    public sealed class DALDARA_GroupMaster : DALDARA_Connection
    {
        /// <summary>
        /// Overwritten at the start of each public call and used only to build that call's request.
        /// </summary>
        private int FirmNo;

        public DALDARA_GroupMaster()
        {
        }

        public DataTable GroupMaster(string UserName, string Password, string DataString, int FirmNumber,
            string FiredFrom, ref string GroupMaster_ErrorMessage)
        {
            try
            {
                DataTable dt = new DataTable();
                string ErrorMessage = string.Empty;
                string QueryInput = string.Empty;

                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;
                FirmNo = FirmNumber;

                //Validation from Launch Selvotec
                if (!MethodCheck(FiredFrom, FirmNumber, ref GroupMaster_ErrorMessage))
                    return DatatableUtils.BadDataTable;

                QueryInput = "";
                QueryInput = QueryInput + "S12214";
                QueryInput = QueryInput + "7";
                // Here the firm number follows a tilde separator, so for FirmNo 5 the string
                // becomes S122147~5.
                QueryInput = QueryInput + "~" + FirmNo.ToString();

                dt = ExecuteQuery(QueryInput, ref ErrorMessage);

                // Success means the message begins with Successful., ignoring case; otherwise
                // GetErrorMessage turns it into the reported text, and a new empty table is
                // returned.
                if (string.Compare(ErrorMessage.Substring(0, 11), "Successful.", true) != 0)
                {
                    GroupMaster_ErrorMessage = GetErrorMessage("31", ErrorMessage, ErrorFile.Instance);
                    return new DataTable();
                }

                GroupMaster_ErrorMessage = "Successful.";
                dt.TableName = "GroupMaster_Table";

                return dt;
            }
            catch (Exception ex_3)
            {
                GroupMaster_ErrorMessage = BuildErrorMessage(ex_3, 21800, "31999999^", "GroupMaster_Table");
                return new DataTable();
            }
        }

        /// <summary>
        /// Returns the same text it writes to GroupMaster_ErrorMessage.
        /// </summary>
        public string AddEditDelete(string UserName, string Password, string DataString, int FirmNumber, string EntryMode,
            string GroupCode, string GroupName, string GroupRemarks, ref string GroupMaster_ErrorMessage)
        {
            try
            {
                string QueryInput = string.Empty;
                string ErrorMessage = string.Empty;

                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;
                FirmNo = FirmNumber;

                ArrayList QueryInput_Array = new ArrayList();

                QueryInput_Array.Add("S12214");
                // Only A, E and D are accepted, mapping to 1, 2 and 3; any other mode returns
                // 31111111^ before any query is sent.
                if (EntryMode == "A") { QueryInput_Array.Add("1"); }
                else if (EntryMode == "E") { QueryInput_Array.Add("2"); }
                else if (EntryMode == "D") { QueryInput_Array.Add("3"); }
                else { GroupMaster_ErrorMessage = "31111111^"; return GroupMaster_ErrorMessage; }
                QueryInput_Array.Add("FirmNo=" + FirmNo.ToString());
                // GroupCode is a string and is sent as given, so a null value yields GroupCode=
                // with nothing after the equals sign.
                QueryInput_Array.Add("GroupCode=" + GroupCode);
                QueryInput_Array.Add("GroupName=" + GroupName);
                QueryInput_Array.Add("GroupRemarks=" + GroupRemarks);

                string ReturnMessage = ExecuteParameterizedQuery("106", QueryInput_Array, ref ErrorMessage);
                GroupMaster_ErrorMessage = ErrorMessage;

                return GroupMaster_ErrorMessage;
            }
            catch (Exception ex_4)
            {
                // Exceptions are converted by BuildErrorMessage, and the result is both stored in
                // the ref parameter and returned.
                GroupMaster_ErrorMessage = BuildErrorMessage(ex_4, 21816, "31999999^", "31999999^");
                return GroupMaster_ErrorMessage;
            }
        }
    }
}
