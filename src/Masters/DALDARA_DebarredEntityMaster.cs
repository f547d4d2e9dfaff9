/*
 * Reads and writes one firm's debarred-entity records through the inherited connection layer. Both
 * public methods first store the caller's user name, password and data string on the instance and
 * copy the firm number into FirmNo, then build a request for the base class. The read path joins a
 * single query string for ExecuteQuery, while the write path sends an ArrayList of Name=value
 * entries to ExecuteParameterizedQuery. The outcome comes back through a ref message string, and
 * on the read path a message starting with "Successful." marks success.
 */
using System;
using System.Collections;
using System.Data;
using sydaRio.Class.Utility;

namespace sydaRio.Class.Masters
{
    public sealed class DALDARA_DebarredEntityMaster : DALDARA_Connection
    {
        /// <summary>
        /// Set at the start of every public call and read only while that call builds its request,
        /// so it holds the firm number of the most recent call.
        /// </summary>
        private int FirmNo;

        public DALDARA_DebarredEntityMaster()
        {
        }

        /// <summary>
        /// Returns the firm's rows as a table named DebarredEntityMaster_Table, or an empty table
        /// on failure, and writes the outcome text to the ref parameter on every path.
        /// </summary>
        public DataTable DebarredEntityMaster(string UserName, string Password, string DataString, int FirmNumber,
            string FiredFrom, ref string DebarredEntityMaster_ErrorMessage)
        {
            try
            {
                DataTable dt = new DataTable();
                string ErrorMessage = string.Empty;
                string QueryInput = string.Empty;

                // The credentials are stored on the instance before MethodCheck runs, so even a
                // rejected call leaves them replaced.
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;
                FirmNo = FirmNumber;

                //Validation from Launch Selvotec
                if (!MethodCheck(FiredFrom, FirmNumber, ref DebarredEntityMaster_ErrorMessage))
                    return DatatableUtils.BadDataTable;

                QueryInput = "";
                QueryInput = QueryInput + "S12214";
                QueryInput = QueryInput + "F";
                QueryInput = QueryInput + "";
                // The pieces are joined with no separator, so for FirmNo 5 the string becomes
                // S12214F5105, and the number of digits in the firm number decides where the
                // trailing 105 starts.
                QueryInput = QueryInput + string.Format("{0}", FirmNo);
                QueryInput = QueryInput + "105";

                dt = ExecuteQuery(QueryInput, ref ErrorMessage);

                // Only the first eleven characters are compared, ignoring case, so any message
                // beginning with Successful. counts as success; a message shorter than eleven
                // characters makes Substring throw, and the catch block answers instead.
                if (string.Compare(ErrorMessage.Substring(0, 11), "Successful.", true) != 0)
                {
                    // On a failed query the raw message goes to GetErrorMessage with the prefix
                    // 31, and the caller gets a new empty table rather than whatever ExecuteQuery
                    // returned.
                    DebarredEntityMaster_ErrorMessage = GetErrorMessage("31", ErrorMessage, ErrorFile.Instance);
                    return new DataTable();
                }

                DebarredEntityMaster_ErrorMessage = "Successful.";
                dt.TableName = "DebarredEntityMaster_Table";

                return dt;
            }
            catch (Exception ex_3)
            {
                // Any exception raised by the steps above is turned into a message by
                // BuildErrorMessage, using this method's number and default code.
                DebarredEntityMaster_ErrorMessage = BuildErrorMessage(ex_3, 21780, "31999999^", "DebarredEntityMaster_Table");
                return new DataTable();
            }
        }

        /// <summary>
        /// Adds, edits or deletes one record depending on EntryMode, and returns the same text it
        /// writes to the ref parameter.
        /// </summary>
        public string AddEditDelete(string UserName, string Password, string DataString, int FirmNumber, string EntryMode,
           int Code, string Accountname, string Address1, string Address2, string Address3, string City,
           int Pincode, string Pannumber, string Telephone1, string Telephone2, DateTime Startdate, DateTime Enddate, string Remark, ref string DebarredEntityMaster_ErrorMessage)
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
                // EntryMode must be exactly A, E or D, compared case-sensitively, and maps to 1, 2
                // or 3; anything else, including null, returns 31111111^ before any query is sent.
                if (EntryMode == "A") { QueryInput_Array.Add("1"); }
                else if (EntryMode == "E") { QueryInput_Array.Add("2"); }
                else if (EntryMode == "D") { QueryInput_Array.Add("3"); }
                else { DebarredEntityMaster_ErrorMessage = "31111111^"; return DebarredEntityMaster_ErrorMessage; }
                // Each parameter is sent as a "Name=value" pair in a fixed order after the mode
                // flag. A null string field becomes "Name=" with an empty value.
                QueryInput_Array.Add("FirmNo=" + FirmNo.ToString());
                QueryInput_Array.Add("Code=" + Code.ToString());
                QueryInput_Array.Add("AccountName=" + Accountname);
                QueryInput_Array.Add("Address1=" + Address1);
                QueryInput_Array.Add("Address2=" + Address2);
                QueryInput_Array.Add("Address3=" + Address3);
                QueryInput_Array.Add("City=" + City);
                QueryInput_Array.Add("Pincode=" + Pincode.ToString());
                QueryInput_Array.Add("PanNumber=" + Pannumber);
                QueryInput_Array.Add("Telephone1=" + Telephone1);
                QueryInput_Array.Add("Telephone2=" + Telephone2);
                // Dates are sent as two-digit day, two-digit month and four-digit year joined by
                // hyphens, and the time of day is dropped.
                QueryInput_Array.Add("StartDate=" + Startdate.ToString("dd-MM-yyyy"));
                QueryInput_Array.Add("EndDate=" + Enddate.ToString("dd-MM-yyyy"));
                QueryInput_Array.Add("Remark=" + Remark);

                // The ErrorMessage filled in by this call becomes both the ref message and the
                // return value, whether it reports success or failure.
                string ReturnMessage = ExecuteParameterizedQuery("105", QueryInput_Array, ref ErrorMessage);
                DebarredEntityMaster_ErrorMessage = ErrorMessage;

                return DebarredEntityMaster_ErrorMessage;
            }
            catch (Exception ex_4)
            {
                DebarredEntityMaster_ErrorMessage = BuildErrorMessage(ex_4, 21796, "31999999^", "31999999^");
                return DebarredEntityMaster_ErrorMessage;
            }
        }
    }
}
