/*
 * Reads and maintains family master records for one firm through the inherited connection class.
 * FamilyMaster builds a SELECT against FamilyMaster from optional filters and runs it with
 * ExecuteQuery. AddEditDelete packs name=value strings for the PRO_EDIT_FAMILYMASTER procedure and
 * runs it with ExecuteParameterizedQuery. Both methods first copy the caller's credentials and
 * firm number into instance state. Each call leaves its outcome in FamilyMaster_ErrorMessage, so
 * callers should read that field after every call.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using sydaRio.Class.Utility;
namespace sydaRio.Class.Masters
{
    public sealed class DALDARA_FamilyMaster : DALDARA_Connection
    {
        /// <summary>
        /// Overwritten by each public call before use, so it always holds the firm of the most
        /// recent call on this instance.
        /// </summary>
        private int _FirmNumber;        
        /// <summary>
        /// Format applied to the activation and deactivation dates before they are sent as
        /// procedure parameters.
        /// </summary>
        private static string DBDATEFORMAT { get { throw Support.HiddenData.Missing("string", 0); } }
        #region

        /// <summary>
        /// Outcome text of the last call: cleared to empty after a read that returns rows,
        /// otherwise set to the failure or no-data message.
        /// </summary>
        public string FamilyMaster_ErrorMessage = string.Empty;

        #endregion

        #region "Constructor for FamilyMaster "
        public DALDARA_FamilyMaster() { }
        #endregion

        #region "Functions For FamilyMaster
        /// <summary>
        /// Returns null when MethodCheck rejects the call, and an empty table on a query error, on
        /// no rows or on an exception. Callers must handle both cases, and
        /// FamilyMaster_ErrorMessage says which one happened.
        /// </summary>
        public DataTable FamilyMaster(string UserName, string Password, string DataString, int FirmNumber, int CurrentRowNo, string ConditionFiled, string ConditionString, string ConditionValue, string FiredFrom, string UDSFamilyId = "", string FromFamilyName = "", string ToFamilyName = "", string FromFamilyCode = "", string ToFamilyCode = "")
        {
            try
            {
                DataTable table = new DataTable();
                string strErrorMsg = string.Empty, commandString = string.Empty;
                // These inherited properties are the credentials ExecuteQuery runs with, so they
                // must be set before the query is built and run.
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;
                _FirmNumber = FirmNumber;

                if (!MethodCheck(FiredFrom, FirmNumber, ref FamilyMaster_ErrorMessage))
                    return null;
                commandString = "";

                commandString += ("Select");
                commandString += (" FAMILYID");
                commandString += (", UDSFAMILYID");
                // Strips the 'F_' prefix and casts the rest to a number, so 'F_125' gives 125 in
                // UDSFAMILYIDN. Any other leftover text makes the server-side cast fail.
                commandString += (", CAST(REPLACE(UDSFAMILYID,'F_','') AS  NUMBER(10,0)) UDSFAMILYIDN");
                commandString += (", FAMILYCODE");
                commandString += (", FAMILYNAME");
                commandString += (", BRANCHID");
                commandString += (", FIRMNUMBER");
                commandString += (",FAMILYADDRESS1");
                commandString += ("  ,FAMILYADDRESS2");
                commandString += ("  ,FAMILYADDRESS3");
                commandString += ("  ,FAMILYCOUNTRY");
                commandString += ("  ,FAMILYSTATE");
                commandString += ("  ,FAMILYCITY");
                // A missing PIN comes back as the text '0' instead of null.
                commandString += ("  ,case when FAMILYPIN is null then '0'");
                commandString += (" else FAMILYPIN end FAMILYPIN");
                commandString += ("  ,CONTACTPERSON");
                commandString += ("  ,DESIGNATION");
                commandString += ("  ,case when ACTIVE_PERIOD= '-' then '' else ACTIVE_PERIOD end ACTIVE_PERIOD");

                // The always-true "1=1" lets every optional filter below start with " And",
                // whichever ones apply.
                commandString += (" from FamilyMaster where 1=1");
                commandString += (string.Format(" And FIRMNUMBER={0}", _FirmNumber));
                if (!string.IsNullOrWhiteSpace(UDSFamilyId))
                {
                    // Substring match on UDSFamilyId. Single quotes are doubled so the literal
                    // stays closed, for example O'Neil becomes O''Neil.
                    commandString += (" And UDSFamilyId like '%" + UDSFamilyId.Replace("'", "''") + "%'");
                }
                if (!string.IsNullOrWhiteSpace(FromFamilyName))
                {
                    // The From and To bounds are inclusive string comparisons and are applied
                    // independently, so either one alone gives an open-ended range.
                    commandString += (" And FAMILYNAME >= '" + FromFamilyName.Replace("'", "''") + "'");
                }
                if (!string.IsNullOrWhiteSpace(ToFamilyName))
                {
                    commandString += (" And FAMILYNAME <= '" + ToFamilyName.Replace("'", "''") + "'");
                }
                if (!string.IsNullOrWhiteSpace(FromFamilyCode))
                {
                    commandString += (" And FAMILYCODE >= '" + FromFamilyCode.Replace("'", "''") + "'");
                }
                if (!string.IsNullOrWhiteSpace(ToFamilyCode))
                {
                    commandString += (" And FAMILYCODE <= '" + ToFamilyCode.Replace("'", "''") + "'");
                }
                if (CurrentRowNo > 0)
                {
                    // Works as a paging cursor: only rows with FAMILYID above the last one seen
                    // are returned. A value of 0 or less starts from the beginning.
                    commandString += (" And FAMILYID>" + CurrentRowNo + " ");
                }
                if (!string.IsNullOrWhiteSpace(ConditionString))
                {
                    // Field, operator and value are inserted verbatim and only when the operator
                    // is non-blank, so the value must carry its own quotes. For example
                    // "FAMILYCODE", "=", "'A1'" gives "AND FAMILYCODE = 'A1'".
                    commandString += ("  " + string.Format("AND  {0} {1} {2}", ConditionFiled, ConditionString, ConditionValue) + "");
                }

                table = ExecuteQuery(commandString, ref strErrorMsg);
                // A failure is detected only when the returned message contains "ERROR" in any
                // letter case. Any other message text is treated as success.
                if (strErrorMsg.ToUpper().IndexOf("ERROR", 0) != -1)
                {
                    FamilyMaster_ErrorMessage = ("Error in returning Family Master From Server, Error Message=" + strErrorMsg + ErrorMessageCode.ErrorMessageCode_9_ToAppendInMessage());
                    return new DataTable();
                }
                // An empty result is reported through the message field and an empty table, the
                // same shape as a query error.
                if (table.Rows.Count < 1)
                {
                    FamilyMaster_ErrorMessage = ("No Data returned From Server," + ErrorMessageCode.ErrorMessageCode_9_ToAppendInMessage());
                    return new DataTable();
                }
                FamilyMaster_ErrorMessage = ("");
                table.TableName = "FamilyMaster";
                return table;

            }
            catch (Exception exc)
            {
                FamilyMaster_ErrorMessage = BuildErrorMessage(exc, 0, "DLL-DALDARA_FamilyMaster", "FamilyMaster");
                return new DataTable();
            }
        }

        /// <summary>
        /// Returns FamilyMaster_ErrorMessage, which holds either the message text from the
        /// procedure call or the text of a local failure.
        /// </summary>
        public string AddEditDelete(string UserName, string Password, string DataString, int FirmNumber, string EntryMode, string FamilyCode, string FamilyName, string BranchCode, string FamilyAddress1, string FamilyAddress2,
            string FamilyAddress3, string FamilyCountry, string FamilyState, string FamilyCity, string FamilyPin, string Contactperson, string Designation, DateTime? Activatedate, DateTime? Dactivatedate)
        {
            try
            {                
                string strErrorMsg = string.Empty;
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;
                _FirmNumber = FirmNumber;
                ArrayList procedureParameters = new ArrayList();
                // The list opens with "msg=" carrying no value, followed by MODE and then the data
                // fields.
                procedureParameters.Add("msg=");
                // Only the exact uppercase codes A, E and D are accepted, mapped to MODE 1, 2 and
                // 3. Any other value, including null or lowercase, returns an error without
                // calling the database.
                switch (EntryMode)
                {
                    case "A":
                        procedureParameters.Add("MODE=1");
                        break;
                    case "E":
                        procedureParameters.Add("MODE=2");
                        break;
                    case "D":
                        procedureParameters.Add("MODE=3");
                        break;
                    default:
                        FamilyMaster_ErrorMessage = "Entry Mode Is Not Proper Please Do Entry again";
                        return FamilyMaster_ErrorMessage;
                }
                procedureParameters.Add("FIRMNUMBER=" + _FirmNumber.ToString());
                procedureParameters.Add("BRANCHID=" + BranchCode);
                procedureParameters.Add("FAMILYCODE=" + FamilyCode);
                procedureParameters.Add("FAMILYNAME=" + FamilyName);
                procedureParameters.Add("FAMILYADDRESS1=" + FamilyAddress1);
                procedureParameters.Add("FAMILYADDRESS2=" + FamilyAddress2);
                procedureParameters.Add("FAMILYADDRESS3=" + FamilyAddress3);
                procedureParameters.Add("FAMILYCITY=" + FamilyCity);
                procedureParameters.Add("FAMILYSTATE=" + FamilyState);
                procedureParameters.Add("FAMILYCOUNTRY=" + FamilyCountry);
                procedureParameters.Add("FAMILYPIN=" + FamilyPin);
                procedureParameters.Add("CONTACTPERSON=" + Contactperson);
                procedureParameters.Add("DESIGNATION=" + Designation);
                // A null date is sent as an empty value, for example "ACTIVATEDATE=". Otherwise
                // the date is formatted with DBDATEFORMAT.
                string AP = (Activatedate == null) ? string.Empty : ((DateTime)Activatedate).ToString(DBDATEFORMAT);
                procedureParameters.Add("ACTIVATEDATE=" + AP);
                string DeP = (Dactivatedate == null) ? string.Empty : ((DateTime)Dactivatedate).ToString(DBDATEFORMAT);
                procedureParameters.Add("DACTIVATEPDATE=" + DeP);
                string result = ExecuteParameterizedQuery("PRO_EDIT_FAMILYMASTER", procedureParameters, ref strErrorMsg);
                // The procedure's message text becomes the method's return value through this
                // field.
                FamilyMaster_ErrorMessage = strErrorMsg;
            }
            catch (Exception exc)
            {
                // An exception is turned into a message string and returned like any other
                // outcome, never rethrown.
                FamilyMaster_ErrorMessage = BuildErrorMessage(exc, 0, "DLL-DALDARA_FamilyMaster", "AddEditDelete");
            }
            return FamilyMaster_ErrorMessage;
        }

        #endregion
    }
}
