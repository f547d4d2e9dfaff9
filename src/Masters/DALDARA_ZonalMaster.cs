/*
 * Reads and changes zone master records for one firm through the inherited connection class. Both
 * public methods first copy the caller's database credentials and firm number into instance state,
 * then do one of two things: build an anonymous block that opens a cursor over the zone table, or
 * pass an ordered parameter list to a named parameterized call. Errors and status text come back
 * through a ref string, and a read counts as successful only when its output starts with
 * GlobalCommon.SUCCESS.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;

using sydaRio.Class.Utility;

namespace sydaRio.Class.Masters
{
    public sealed class DALDARA_ZonalMaster : DALDARA_Connection
    {
        /// <summary>
        /// Set at the start of each public call and read while building that call's query or
        /// parameter list, so each call replaces the value left by the previous one.
        /// </summary>
        private int intFirmNumber;

        public DALDARA_ZonalMaster()
        {
        }

        #region ##############  FUNCTIONS : PUBLIC ##############
        /// <summary>
        /// Returns the firm's zone rows in a table named ZonalMaster, or an empty table if the
        /// method check fails, the query fails or an exception occurs.
        /// </summary>
        public DataTable ZonalMaster(string UserName, string Password, string DataString, int FirmNumber, string FiredFrom, ref string ZonalMaster_ErrorMessage)
        {
            try
            {
                DataTable dtNew = new DataTable();
                string xmlOutputString = string.Empty;
                string sqlQuery = string.Empty;

                //GET CALLING USERNAME AND PASSWORD
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;

                //GET FIRM NO
                intFirmNumber = FirmNumber;
                //CHECK USER HEAD OFFICE NO
                if (!base.MethodCheck(FiredFrom, FirmNumber, ref ZonalMaster_ErrorMessage))
                {
                    // No database call is made here, and the error text is whatever MethodCheck
                    // wrote.
                    return dtNew;
                }

                // Prepare SQL query
                sqlQuery = "";
                // The block stores the select text in a variable and opens the bind cursor
                // :test_cursor over it, which ExecuteQuery reads into the table; firm 12, for
                // example, ends the select with "MSTRZONE_FIRMNO = 12".
                sqlQuery = sqlQuery + "declare sqlquery long;";
                sqlQuery = sqlQuery + "begin ";

                sqlQuery = sqlQuery + "sqlquery := 'select MSTRZONE_ZONECODE, MSTRZONE_ZONENAME, MSTRZONE_ADDRESS1, MSTRZONE_ADDRESS2,";
                sqlQuery = sqlQuery + "MSTRZONE_ADDRESS3, MSTRZONE_STATE, MSTRZONE_CITY, MSTRZONE_PIN, MSTRZONE_PINID,";
                sqlQuery = sqlQuery + "MSTRZONE_FIRMNO from MSTRZONE where MSTRZONE_FIRMNO = " + intFirmNumber.ToString() + "';";

                sqlQuery = sqlQuery + "open :test_cursor for ";
                sqlQuery = sqlQuery + "sqlquery;";
                sqlQuery = sqlQuery + "end;";

                // Call the Database to Execute Query
                dtNew = ExecuteQuery(sqlQuery, ref xmlOutputString);

                //Check for Failure
                if (string.Compare(xmlOutputString.Substring(0, GlobalCommon.SUCCESS.Length), GlobalCommon.SUCCESS, true) != 0)
                {
                    // The output's leading characters, as many as SUCCESS has, differ from it
                    // ignoring case; output shorter than SUCCESS makes Substring throw instead and
                    // lands in the catch.
                    ZonalMaster_ErrorMessage = GlobalCommon.FAIL + xmlOutputString + Environment.NewLine;

                    return new DataTable();
                }

                ZonalMaster_ErrorMessage = GlobalCommon.SUCCESS;
                // Only the success path names the table; failure paths return a new unnamed one.
                dtNew.TableName = "ZonalMaster";

                return dtNew;
            }
            catch (Exception ex)
            {
                ZonalMaster_ErrorMessage = BuildErrorMessage(ex, GlobalErrorLogs.ZonalMasterServices, "DALDARA_ZonalMaster", "ZonalMaster");
                return new DataTable();
            }
        }

        /// <summary>
        /// Returns the same text it writes into the ref message.
        /// </summary>
        public string AddEditDelete(
            string UserName, string Password, string DataString
            , int FirmNumber, string EntryMode
            , string ZonalCode
            , string ZonalName
            , string ZonalAddress1
            , string ZonalAddress2
            , string ZonalAddress3
            , string ZonalState
            , string ZonalCity
            , string ZonalPin
            , ref string ZonalMaster_ErrorMessage
            )
        {
            try
            {
                string xmlOutputString = string.Empty;
                string DPConfig_ErrorMessage = string.Empty;

                //GET CALLING USERNAME AND PASSWORD
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;

                //GET FIRM NO
                intFirmNumber = FirmNumber;
                ArrayList arlParam = new ArrayList();

                //INPUT PARAMETERS
                arlParam.Add("IRP");

                if (EntryMode == "ADD")
                {
                    arlParam.Add("D:PQ181");
                }
                else if (EntryMode == "DELETE")
                {
                    arlParam.Add("D:PQ191");
                }
                else if (EntryMode == "EDIT")
                {
                    arlParam.Add("D:PQ201");
                }
                else
                {
                    // Any other mode, including null or lowercase values, stops here before any
                    // database call.
                    ZonalMaster_ErrorMessage = "INVALID_OPERATION";
                    return ZonalMaster_ErrorMessage;
                }

                arlParam.Add("IRP=" + intFirmNumber.ToString());
                arlParam.Add("N:ZonalCode" + "=" + ZonalCode);
                arlParam.Add("C:ZonalName" + "=" + ZonalName);
                arlParam.Add("C:ZonalAddress1" + "=" + ZonalAddress1);
                arlParam.Add("C:ZonalAddress2" + "=" + ZonalAddress2);
                arlParam.Add("C:ZonalAddress3" + "=" + ZonalAddress3);
                arlParam.Add("C:ZonalCity" + "=" + ZonalCity);
                arlParam.Add("N:ZonalState" + "=" + ZonalState);
                arlParam.Add("C:ZonalPin" + "=" + ZonalPin);

                //Request to call Database SP to Execute Query
                xmlOutputString = ExecuteParameterizedQuery("ZONALMASTER", arlParam, ref DPConfig_ErrorMessage);

                // Only the error message from the call is passed back; its returned output string
                // is not used.
                ZonalMaster_ErrorMessage = DPConfig_ErrorMessage;
                return ZonalMaster_ErrorMessage;
            }
            catch (Exception ex)
            {
                // Exceptions are turned into text by BuildErrorMessage, tagged with class and
                // method names, and returned both ways.
                ZonalMaster_ErrorMessage = BuildErrorMessage(ex, GlobalErrorLogs.ZonalMasterServices, "DALDARA_ZonalMaster", "AddEditDelete");
                return ZonalMaster_ErrorMessage;
            }
        }
        #endregion
    }
}
